/*
 * Each frame, turns on every district within 100 units of this object and turns off the rest. The
 * activeSelf checks skip calls that would change nothing.
 */
using UnityEngine;

public class City_district : MonoBehaviour {

	
	public GameObject[] 	district;

	
	
	void Update() {
		for (int i = 0; i < district.Length; i++) {
			Vector3 offset = district[i].transform.position - this.transform.position;
			float dist = offset.magnitude;
			if (dist < 100) {
				if (!district[i].activeSelf)
				{
					district[i].SetActive(true);
				}
			}
			else {
				if (district[i].activeSelf)
				{
					district[i].SetActive(false);
				}
			}
		}
	}
}
