/*
 * Spawns one copy of prefab when this object awakes.
 */
using UnityEngine;

public class init : MonoBehaviour
{

	public GameObject prefab;

	void Awake()
	{
		Instantiate(prefab);
	}
}
