/*
 * Streams ground tiles and obstacles around a moving target: each physics step spawns children
 * ahead of it and destroys those left behind, tracking progress with step counters instead of
 * scanning children. Children are named by step index and removal finds them by that name, so both
 * sides must share the naming scheme.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelGenerator : MonoBehaviour {
	public Transform target;
	public GameObject spritePrefab;
	public GameObject debugObstaclesPrefab;
	public GameObject[] obstaclesPrefabs;
	public GameObject[] beginningObstaclesPrefabs;
	public int beginEasyCount;
	private int currentStep;
	private int currentRemovalStep;
	/// <summary>
	/// Shuffle bag: each prefab is drawn once and removed, and the list refills only when it is
	/// empty.
	/// </summary>
	private List<GameObject> poolObstaclesPrefabs = new List<GameObject>();
	public float stepX;
	public float obstacleStepX;
	public float obstacleOffsetPercentage = 0.8f;
	public float forwardDistance;
	public float removalDistance;
	public float forwardObstacleDistance;
	public float removalObstacleDistance;
	public float obstacleGenerationHeight;

	/// <summary>
	/// Obstacle counters start at 1, so no obstacle is placed at step 0.
	/// </summary>
	private int currentObstacleStep = 1;
	private int currentObstacleRemovalStep = 1;

	// Use this for initialization
	void Start () {
		GenerateMissing();
		if (obstaclesPrefabs.Length > 0)
		{
			GenerateMissingObstacles();
		}
	}
	
	void FixedUpdate () {
		GenerateMissing();
		
		RemoveBacks ();
		
		if (obstaclesPrefabs.Length > 0)
		{
			GenerateMissingObstacles();
			RemoveBackObstacles();
		}
	}
	
	private void GenerateMissing()
	{
		float forwardX = target.position.x + forwardDistance;
		float currentX = stepX*currentStep;

		// The test uses the previous position, so one tile past forwardX is spawned: with stepX 10
		// and forwardX 25 from step 0, tiles go to 0, 10, 20 and 30.
		while (currentX < forwardX)
		{
			currentX = stepX*currentStep;
			GameObject currentSprite = (GameObject)Instantiate(spritePrefab, new Vector2(currentX,0), Quaternion.identity);
			currentSprite.name = "Ground_Sprite_" + currentStep;
			currentSprite.transform.parent = transform;
			currentStep++;
		}
	}
	
	private void RemoveBacks()
	{
		float backDistanceX = target.position.x - removalDistance;
		float currentX = stepX*currentRemovalStep;

		while (currentX < backDistanceX)
		{
			currentX = stepX*currentRemovalStep;
			// Must match the name given in GenerateMissing for FindChild to locate the tile.
			string name = "Ground_Sprite_" + currentRemovalStep;
			Destroy(transform.FindChild(name).gameObject);
			currentRemovalStep++;
		}
	}
	
	private void GenerateMissingObstacles()
	{
		float forwardX = target.position.x + forwardObstacleDistance;
		float currentX = obstacleStepX*currentObstacleStep;
		
		while (currentX < forwardX)
		{
			currentX = obstacleStepX*currentObstacleStep;
			GameObject prefab;
			// With beginEasyCount 3, steps 1 and 2 use the beginning prefabs.
			if (beginEasyCount > currentObstacleStep)
			{
				prefab = debugObstaclesPrefab != null ? debugObstaclesPrefab : beginningObstaclesPrefabs[Random.Range(0, beginningObstaclesPrefabs.Length)];
			}
			else
			{
				if (poolObstaclesPrefabs.Count == 0)
				{
					poolObstaclesPrefabs.AddRange(obstaclesPrefabs);
				}
				int index = Random.Range(0, poolObstaclesPrefabs.Count);
				// A debug prefab overrides the choice, but the pooled entry is still consumed.
				prefab = debugObstaclesPrefab != null ? debugObstaclesPrefab : poolObstaclesPrefabs[index];
				poolObstaclesPrefabs.RemoveAt(index);
			}
			// Example: obstacleStepX 10, step 2 and offset 0.8 place the obstacle at x = 20 - 8 =
			// 12.
			GameObject currentObstacle = (GameObject)Instantiate(
				prefab, 
				new Vector2(currentX - obstacleOffsetPercentage * obstacleStepX, obstacleGenerationHeight), 
				Quaternion.identity);
			currentObstacle.name = "Obstacle_" + currentObstacleStep;
			currentObstacle.transform.parent = transform;
			currentObstacleStep++;
		}
	}

	private void RemoveBackObstacles()
	{
		float backX = target.position.x - removalObstacleDistance;
		float currentX = obstacleStepX*currentObstacleRemovalStep;
		
		while (currentX < backX)
		{
			currentX = obstacleStepX*currentObstacleRemovalStep;
			string name = "Obstacle_" + currentObstacleRemovalStep;
			Destroy(transform.FindChild(name).gameObject);
			currentObstacleRemovalStep++;
		}
	}
}
