/*
 * Tints the renderer gray while pressed and white on exit or release, and passes this object's
 * name to MyButtomEvents.EventDown on click.
 */
using UnityEngine;

public class ButtonMy : MonoBehaviour {

	void OnMouseExit(){
		GetComponent<Renderer>().material.color = Color.white;
	}
	
	void OnMouseUpAsButton(){
		GetComponent<Renderer>().material.color = Color.white;
		MyButtomEvents mbe = FindObjectOfType<MyButtomEvents>();
		mbe.EventDown(gameObject.name);
	}
	void OnMouseDown(){
		GetComponent<Renderer>().material.color = Color.gray;
	}
}
