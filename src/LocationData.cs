using System;
using UnityEngine;

/// <summary>
/// One location of the play scene: the level prefab to spawn and its skybox.
/// </summary>
[Serializable]
public class LocationData {
	public GameObject levelPrefab;
	public Material skybox;
}
