using UnityEngine;

/// <summary>
/// The marker stays in the scene for its position but is invisible during play.
/// </summary>
public class Point : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<Renderer>().enabled = false;
	}
}
