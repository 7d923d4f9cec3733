using UnityEngine;


public class rotateHelic : MonoBehaviour
{
	public float speed;
	// Use this for initialization
	void Start()
	{
		speed = 12;
	}

	// Update is called once per frame
	void Update()
	{

		// Rotates 12 degrees per frame, set in Start regardless of the inspector value.
		transform.Rotate(0, speed, 0);
	}
}
