using UnityEngine;

public class pShadow : MonoBehaviour {

	public Transform player;
	
	// Update is called once per frame
	void Update () {
		// Follows the player at fixed ground height. Yaw only, so the shadow stays flat when the
		// car tilts.
		transform.position = new Vector3(player.position.x, -0.13f, player.position.z);
		transform.rotation = Quaternion.Euler (0f, player.rotation.eulerAngles.y, 0f);
	}
}
