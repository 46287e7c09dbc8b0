using UnityEngine;
using System.Collections;
using PathologicalGames;

/// <summary>
/// A really simple example of spawning an AudioSource prefab. The prefab
/// contains an AudioSource with your sound as well as a script that despawns
/// after a time interval.
/// </summary>
public class ReallySimpleAudioSpawner : MonoBehaviour {
	public AudioSource prefab;
	public float spawnInterval = 2;
	private SpawnPool pool;


	private void Start() {
		// The SpawnPool must be on this same GameObject.
		this.pool = GetComponent<SpawnPool>();
		StartCoroutine(Spawner());
	}


	private IEnumerator Spawner() {
		while (true) {
			AudioSource instance = pool.Spawn(this.prefab, transform.position,
											  transform.rotation);
			// A random pitch from 0.7 to 1.4 is set on each spawn, so a reused source never keeps
			// its previous pitch.
			instance.pitch = Random.Range(0.7f, 1.4f);
			yield return new WaitForSeconds(spawnInterval);
		}
	}

}
