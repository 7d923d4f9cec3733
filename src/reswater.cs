/*
 * When an object named point_car enters, a 1-in-50 roll spawns prefab at its height, within ±0.5
 * of its x and z.
 */
using UnityEngine;

public class reswater : MonoBehaviour
{
	public GameObject prefab;
	// Use this for initialization
	void Start()
	{

	}

	void OnTriggerEnter(Collider col)
	{
		if (col.name == "point_car" && Random.Range(0, 50) == 2)
		{
			GameObject g = GameObject.Instantiate(prefab) as GameObject;
			g.transform.position = new Vector3(Random.Range(col.transform.position.x - 0.5f, col.transform.position.x + 0.5f),
				col.transform.position.y,
				Random.Range(col.transform.position.z - 0.5f, col.transform.position.z + 0.5f));
		}
	}
}
