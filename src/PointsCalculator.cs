using UnityEngine;

/// <summary>
/// Counts points from trigger contacts, 1 for the Checkpoint tag and 3 for CheckpointX3, and copies
/// the total into the label every frame.
/// </summary>
public class PointsCalculator : MonoBehaviour {
	public UILabel pointsLabel;
	public int points;
	// Update is called once per frame
	void Update () {
		pointsLabel.text = "" + points;
	}

	void OnTriggerEnter2D(Collider2D coll) {
		if (coll.gameObject.tag == "Checkpoint")
		{
			points++;
		}
		else if (coll.gameObject.tag == "CheckpointX3")
		{
			points+=3;
		}
	}
}
