/*
 * Heals the player when something tagged "Player" touches this pickup: it plays a sound, flashes
 * green and adds addH to the player's health, capped at 2000, then removes the pickup.
 */
using UnityEngine;

public class HealthPack : MonoBehaviour
{
  public int addH;
  public GameObject player;

  
  private void Start()
  {
    player = FindObjectOfType<PlayerController>().gameObject;
  }

  
  private void OnTriggerEnter(Collider other)
  {
    if (other.tag != "Player")
      return;
    this.NearPlayer();
  }

  private void NearPlayer()
  {
    GameObject.Find("sndHealthPack").GetComponent<AudioSource>().Play();
    FindObjectOfType<fader>().StartFadeGreen();
    this.player.GetComponent<Player>().health += this.addH;
    if (this.player.GetComponent<Player>().health > 2000f)
      this.player.GetComponent<Player>().health = 2000f;
    Destroy(this.gameObject);
  }
}
