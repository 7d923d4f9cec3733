/*
 * While active with a kinematic rigidbody, sweeps the turret back and forth about y at 0.2 degrees
 * per frame, reversing when the quaternion's y passes ±0.3, about ±35 degrees of pure yaw.
 */
using UnityEngine;

public class rotateTurrel : MonoBehaviour {
    private Vector3 rotator;
    private float speed;
    private int i;
    private Rigidbody rigidbodyL;
    public bool isActive;

    // Use this for initialization
    void Start () {
        rotator = new Vector3(0, 1, 0);
        speed = 0.2f;
        rigidbodyL = GetComponent<Rigidbody>();
    }
	
	// Update is called once per frame
	void Update ()
	{
		if(isActive)
		{
			if (rigidbodyL.isKinematic)
			{
				if (transform.localRotation.y < -0.3f || transform.localRotation.y > 0.3f)
				{
					speed = -speed;
				}
				transform.Rotate(rotator * speed);
			}
		} 
	}


}
