/*
 * Waypoint for AI cars; next lists the points a car may head to.
 */
using UnityEngine;

public class Point_car : MonoBehaviour {
	public GameObject[] next;
}
