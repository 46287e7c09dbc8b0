/*
 * Plays a one-shot sound whenever a trigger with a listed tag enters. It also counts overlapping
 * tagged objects so the optional loop runs from the first entry until the last exit.
 */
using UnityEngine;

public class CollisionAudioPlayer2D : MonoBehaviour {
	public string[] tags;
	public AudioSource source;
	public AudioSource sourceLoop;
	
	public int collidedObjects;
	
	void OnTriggerEnter2D (Collider2D coll) {
		Check(coll);
	}
	
	void OnTriggerExit2D (Collider2D coll) {
		if (System.Array.IndexOf(tags, coll.gameObject.tag) >= 0) {
			FinishCollision();
		}
	}
	
	private void FinishCollision () {
		collidedObjects--;
		if (collidedObjects == 0 && sourceLoop != null) {
			sourceLoop.Stop();
		}
		
		// An exit with no counted entry would make the count negative, so it is reset to 0 after
		// the loop check.
		if (collidedObjects < 0) {
			collidedObjects = 0;
		}
	}
	
	private void Check (Collider2D coll) {
		bool found = false;
		foreach (string scriptTag in tags) {
			if (coll.gameObject.tag == scriptTag) {
				found = true;
				break;
			}
		}
		
		if (found) {
			collidedObjects++;
			source.Play();
			
			if (collidedObjects == 1 && sourceLoop != null) {
				sourceLoop.Play();
			}
		}
	}
}
