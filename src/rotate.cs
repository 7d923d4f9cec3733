using UnityEngine;

public class rotate : MonoBehaviour
{
	float a;
	int i;
	// Use this for initialization
	void Start()
	{
		transform.Rotate(0, 1, 0);
		a = 1;
	}

	// Update is called once per frame
	void Update()
	{
		// Spins 1 degree per frame, so the speed depends on the frame rate.
		transform.Rotate(1, 0, 0);
	}
}
