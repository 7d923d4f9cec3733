/*
 * Makes the camera follow target in two modes. With Switch off, the camera sits on the target and
 * eases 10% of the way to the target's rotation each physics step. With Switch on, it smooth-damps
 * pitch and yaw toward the target, then places itself behind a point haight above the target. It
 * moves closer when a lineOfSightMask raycast hits something within distance.
 */
using UnityEngine;

public class Cam : MonoBehaviour {

	public Transform target;
	public LayerMask lineOfSightMask;
	public float smooth = 0.3f;
	public float distance = 5.0f;
	public float haight = 5.0f;
	float yVelocity;
	float xVelocity;
	public bool Switch;
	void FixedUpdate() {
		if(!Switch)transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, 0.1f);
	}
	void Update () {
		if (Switch) {
			

			float yAngle = Mathf.SmoothDampAngle (transform.eulerAngles.y, target.eulerAngles.y, ref yVelocity, smooth);
			float xAngle = Mathf.SmoothDampAngle (transform.eulerAngles.x, target.eulerAngles.x, ref xVelocity, smooth);

			Vector3 position = target.position;
			position += Quaternion.Euler (xAngle, yAngle, 0) * new Vector3 (0, 0, -distance);

			transform.eulerAngles = new Vector3 (xAngle, yAngle, 0);
			Vector3 direction = transform.rotation * -Vector3.forward;
			float distanceFromTarget = AdjustLineOfSight (target.position + new Vector3 (0, haight, 0), direction);
			transform.position = target.position + new Vector3 (0, haight, 0) + direction * distanceFromTarget;
		} else {
			transform.position = target.position;
		}
    }
	
	/// <summary>
	/// Returns the hit distance, or the full distance; with a wall 2 units back and distance 5, the
	/// camera sits 2 units back.
	/// </summary>
	float AdjustLineOfSight(Vector3 target, Vector3 direction) {
		RaycastHit hit;
		
		if (Physics.Raycast(target, direction, out hit, distance, lineOfSightMask.value)) {
			return hit.distance;
		}
		
		return distance;
	}
}
