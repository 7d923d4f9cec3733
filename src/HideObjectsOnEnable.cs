/*
 * Deactivates every GameObject in gos each time this component is enabled.
 */
using UnityEngine;

public class HideObjectsOnEnable : MonoBehaviour {

	public GameObject[] gos;

	void OnEnable () {
		foreach(GameObject go in gos)
			go.SetActive(false);
	}
}
