using UnityEngine;

/// <summary>
/// Eases this object toward the target plus offset with SmoothDamp, on x and y separately, keeping
/// its own z.
/// </summary>
public class SmoothFollow2D : MonoBehaviour {
	
	public Transform target;
	public Vector2 offset;
	public float smoothTime = .3f;
	
	private Transform thisTransform;
	/// <summary>
	/// Holds SmoothDamp's per-axis velocity, which must carry over between frames for the smoothing
	/// to work.
	/// </summary>
	private Vector2 velocity;
	
	void Start() {
		thisTransform = transform;
	}

	void Update() {
		thisTransform.position = new Vector3(
			Mathf.SmoothDamp(thisTransform.position.x, target.position.x + offset.x, ref velocity.x, smoothTime),
			Mathf.SmoothDamp(thisTransform.position.y, target.position.y + offset.y, ref velocity.y, smoothTime), 
			thisTransform.position.z);
	}
}
