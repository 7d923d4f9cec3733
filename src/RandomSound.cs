/*
 * On start, picks a random clip from sounds into snd and plays it after one second.
 */
using UnityEngine;
using System.Collections;

public class RandomSound : MonoBehaviour {

	public AudioSource snd;
	public AudioClip[] sounds;
	// Use this for initialization
	void Start () {
		StartCoroutine("Play");
	}
	IEnumerator Play(){
		int r = Random.Range (0,sounds.Length);
		snd.clip = sounds [r];
		yield return new WaitForSeconds (1f);
		snd.Play ();
	}
}
