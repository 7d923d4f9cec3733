/*
 * Animates one car in a showroom. The selected car spins about its z axis and grows toward
 * selectScale. The others snap to a fixed rotation and shrink toward unselectScale, changing by
 * speedScale units per second.
 */
using UnityEngine;

public class MagCar : MonoBehaviour {

	public int numberOfCar;
	public bool selected;
	public bool isUnlocked;
	public float speed = 10f;
	public float selectScale = 0.5f;
	public float unselectScale = 0.2f;
	public float speedScale = 1f;

	// Use this for initialization
	void Start () {
		// Each car starts at the opposite size, so its first frames animate toward its target
		// size.
		if (selected){
			transform.localScale = new Vector3( unselectScale,unselectScale,unselectScale);
		} else {transform.localScale = new Vector3( selectScale,selectScale,selectScale);}
		
	}
	
	// Update is called once per frame
	void Update () {
		if (selected){
			transform.Rotate(0,0,speed*Time.deltaTime);
			// Growth stops once x reaches selectScale, but the last step can go past it by up to
			// one frame's change.
			if (transform.localScale.x<selectScale){
				transform.localScale += new Vector3(speedScale*Time.deltaTime,
				                                    speedScale*Time.deltaTime,speedScale*Time.deltaTime);
			}
		}else {transform.rotation=Quaternion.Euler(-90,45,0);
			if (transform.localScale.x>unselectScale){
				transform.localScale -= new Vector3(speedScale*Time.deltaTime,
				                                    speedScale*Time.deltaTime,speedScale*Time.deltaTime);
			}
		}


	}
}
