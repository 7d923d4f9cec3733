using UnityEngine;

public class RotAnim : MonoBehaviour {

    public float sp;
	// Update is called once per frame
	void Update () {
            // sp is in degrees per second around the Y axis.
            transform.Rotate(0, sp * Time.deltaTime, 0);	
	}
}
