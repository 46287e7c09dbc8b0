using UnityEngine;

/// <summary>
/// Each physics step, applies torque that turns the body back toward upright, damped by its angular
/// velocity.
/// </summary>
public class ToprqueStabilizer : MonoBehaviour {
	public float stability = 0.3f;
	public float speed = 2;

	void FixedUpdate () {
		float targetAngle = Mathf.Atan2(transform.up.x, transform.up.y);
		float currentAngle =  targetAngle - rigidbody2D.angularVelocity * stability / speed;
		
		rigidbody2D.AddTorque(Mathf.Sin(currentAngle) * speed);
	}
}
