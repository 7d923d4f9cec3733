using UnityEngine;

/// <summary>
/// Empty component with no state or per-frame work.
/// </summary>
public class slidercolor : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
