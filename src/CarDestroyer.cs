/*
 * Handles the player vehicle striking ground or static obstacles. In HARDCORE the first hit
 * destroys it; otherwise the first hit only starts smoke, and a second hit while damaged destroys
 * it. Invoke-scheduled callbacks end the brief immunity and the damaged state. Destroying swaps
 * materials, stops thrusters and movement scripts, raises the camera, stops scoring and opens the
 * results window after resultsDelay.
 */
using UnityEngine;

public class CarDestroyer : MonoBehaviour {
	public SmoothFollow2D camera;
	public float cameraHeightOffset;
	public GameObject playerVehicle;
	public GameObject[] bodyParts;
	public GameObject[] disableParts;
	public ParticleSystem smoke;
	public ParticleSystem explosion;
	public PointsCalculator calculator;
	public Material destroyedVehicleMaterial;
	public ParticleSystem[] thrustersToDisable;
	public bool destroyed = false;
	public bool canBeHit = true;
	public float hitTimeout = 5f;
	public float canHitTimeout = 1f;
	public bool wasHit = false;
	public float resultsDelay = 2f;
	public GameObject resultsWindow;
	public GameObject scoreLabel;
	public GameObject pauseButton;
	public AudioSource engineJets;
	public AudioSource explosionSound;
	public ParticleSystem hitSmoke;
	
	void OnCollisionEnter2D (Collision2D coll) {
		if (canBeHit) {
			if ((coll.gameObject.tag == "Obstacle_Static" 
			 || coll.gameObject.tag == "Ground")
			 && !destroyed) {
				if (ApplicationState.Instance.gameMode == ApplicationState.GameMode.HARDCORE) {
					Destroy();
				}
				else if(!wasHit) {
					explosionSound.Play();
					hitSmoke.Play();
					wasHit = true;
					canBeHit = false;
					// With the defaults, canBeHit stays false for 1s so the same impact cannot
					// count twice, and wasHit clears after 5s. So a second hit between 1s and 5s
					// destroys the vehicle.
					Invoke("CanHitAgain", canHitTimeout);
					Invoke("RestoreHealth", hitTimeout);
				}
				else {
					wasHit = false;
					hitSmoke.Stop();
					Destroy();
				}
			}
		}
	}
	
	private void CanHitAgain() {
		canBeHit = true;
	}
	
	private void RestoreHealth() {
		// RestoreHealth can still fire after the vehicle was destroyed; this check leaves that
		// state alone.
		if (!destroyed) {
			wasHit = false;
			hitSmoke.Stop();
		}
	}
	
	private void Destroy() {
		smoke.Play(true);
		explosion.Play(true);
		
		foreach (ParticleSystem thruster in thrustersToDisable) {
			thruster.Stop(true);
		}
		
		foreach (GameObject part in bodyParts) {
			part.renderer.material = destroyedVehicleMaterial;
		}
		
		foreach (GameObject part in disableParts) {
			part.SetActive(false);
		}
		
		playerVehicle.GetComponent<CarMover>().enabled = false;
		playerVehicle.GetComponent<VehicleController>().enabled = false;
		playerVehicle.GetComponent<ToprqueStabilizer>().enabled = false;
		
		camera.offset = new Vector2(0, camera.offset.y + cameraHeightOffset);
		
		Invoke("ShowResults", resultsDelay);
		
		engineJets.mute = true;
		explosionSound.Play();
		pauseButton.SetActive(false);
		
		calculator.enabled = false;
		// Setting destroyed blocks all later collision handling in OnCollisionEnter2D.
		destroyed = true;
	}
	
	private void ShowResults() {
		resultsWindow.SetActive(true);
		scoreLabel.SetActive(false);
	}
}
