/*
 * SetLevel replaces the current scene with the scene at build index 1.
 */
using UnityEngine;

public class LoadLevel1 : MonoBehaviour {

	public void SetLevel () {
        
        Application.LoadLevel(1);
	}
}
