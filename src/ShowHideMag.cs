/*
 * Shows or hides the mag object, as Mag's argument says.
 */
using UnityEngine;

public class ShowHideMag : MonoBehaviour {
	public GameObject mag;
	public void Mag (bool b) {
		mag.SetActive(b);
		
	}
}
