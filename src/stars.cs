/*
 * Every 30 frames, turns on the first cc.status star objects and turns off the rest, using the
 * Control found at Start.
 */
using UnityEngine;

public class stars : MonoBehaviour {
	public Control cc;
	public GameObject[] star;

	void Start () {
		cc=FindObjectOfType<Control>();
	}
	
	void Update () {
		if (Time.frameCount%30==1){
			for (int i=0;i<star.Length;i++){
				if (i<=(cc.status-1)){
					star[i].SetActive(true);}
				else {star[i].SetActive(false);}
			}
		}
	}
}
