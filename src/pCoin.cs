/*
 * Turns a coin 180 degrees per second about Y. When a Player-tagged collider enters it, the coin
 * adds one to the current car's pPlayer scores, plays sndCoin, spawns text and destroys itself.
 */
using UnityEngine;

public class pCoin : MonoBehaviour 
{
    public GameObject text;

	// Update is called once per frame
	void Update () {
        transform.Rotate(0,180 * Time.deltaTime,0);	
	}

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            GameObject.Find("PlayerCar" + PlayerPrefs.GetInt("CurrentCar").ToString()).GetComponent<pPlayer>().scores++;
            GameObject.Find("sndCoin").GetComponent<AudioSource>().Play();
            Instantiate(text,transform.position,Quaternion.identity);
            // Destroying the coin right away means it can be collected only once.
            Destroy(gameObject);
        }

    }
}
