using UnityEngine;

/// <summary>
/// The bandit's health, from 100 down; lookat draws it as a bar.
/// </summary>
public class Bandit : MonoBehaviour {
	public float health = 100f;
}
