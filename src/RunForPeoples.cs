using UnityEngine;

public class RunForPeoples : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Forces the Animator into the "MoveMove" state every frame.
		GetComponent<Animator>().Play("MoveMove");
	}
}
