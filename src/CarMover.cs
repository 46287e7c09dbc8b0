/*
 * Pushes the vehicle forward along its right axis every fixed step, adding a boost along
 * engineDirection while charging. Boost strength fades with raycast height above ground and with
 * overheating from accumulated working time, which cools at coolingMult speed when idle.
 * FakeSpeedUp charges, then finishes after speedUpTime.
 */
using UnityEngine;
using System.Collections;

public class CarMover : MonoBehaviour {
	public Transform engineDirection;
	public float power;
	public float speedUpPower;
	public float speedUpTime;
	public float speedUpCalmTime;
	public float workingBeforeOverheating;
	public ParticleSystem fire;
	public ParticleSystem fire2;
	public AudioSource jumpJets;
	
	private bool speedingUpCharge = false;
	private float currentWorkingTime = 0;
	
	public float maxHeight = 3f;
	public float workingMult = 3;
	public float coolingMult = 2;
	
	void FixedUpdate () {
		rigidbody2D.AddForce (transform.right * power);
		if (speedingUpCharge) {
			currentWorkingTime += Time.deltaTime;
			if (currentWorkingTime > workingBeforeOverheating*workingMult) {
				// Capping working time at workingMult times the threshold also bounds how long
				// cooling takes.
				currentWorkingTime = workingBeforeOverheating*workingMult;
			}
			
			float minHeight = maxHeight/2f;
		
			RaycastHit2D[] hitInfo = Physics2D.RaycastAll (engineDirection.position, -engineDirection.right, maxHeight);
		
			float currentH = maxHeight;
		
			if (hitInfo != null) {
				foreach (RaycastHit2D hit in hitInfo) {
					if (hit.transform.gameObject.tag == "Ground" || hit.transform.gameObject.tag == "Obstacle_Static") {
						// Only the first Ground or Obstacle_Static hit in the returned array sets
						// the height.
						currentH = (new Vector2(engineDirection.position.x, engineDirection.position.y) - hit.point).magnitude;
						break;
					}
				}
			}
			
			// Full force at or below half of maxHeight, fading to zero at maxHeight. With
			// maxHeight 3, height 2.25 gives forceMult 0.5; Lerp clamps, so heights under 1.5
			// still give 1.
			float forceMult = Mathf.Lerp(1, 0, (currentH-minHeight)/(maxHeight-minHeight));
			
			if (currentWorkingTime > workingBeforeOverheating) {
				// Past the threshold, force divides by the squared ratio: twice the threshold cuts
				// it to a quarter.
				forceMult /= Mathf.Pow(currentWorkingTime/workingBeforeOverheating, 2);
			}
			
			rigidbody2D.AddForce (engineDirection.right * (speedUpPower * forceMult));
			
		}
		else {
			currentWorkingTime -= Time.deltaTime * coolingMult;
			if (currentWorkingTime < 0) {
				currentWorkingTime = 0;
			}
			
		}
	}
	
	public void FakeSpeedUp () {
		StartCoroutine (FakeChargeSpeedUpCouroutine());
	}
	
	public void ChargeSpeedUp () {
		if (!speedingUpCharge) {
			speedingUpCharge = true;
			fire.Play();
			fire2.Play();
			jumpJets.mute = false;
		}
	}
	
	public void ChargeSpeedUpFinish() {
		speedingUpCharge = false;
		fire.Stop();
		fire2.Stop();
		jumpJets.mute = true;
		
	}
	
	IEnumerator FakeChargeSpeedUpCouroutine () {
		ChargeSpeedUp();
		yield return new WaitForSeconds(speedUpTime);
		ChargeSpeedUpFinish();
	}
	
}
