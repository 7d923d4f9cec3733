using System;
using UnityEngine;

/// <summary>
/// Pickup that heals the PlayerController's object by addH, capped at 2000, then removes itself.
/// </summary>
public class HealthPack : MonoBehaviour
{
  public int addH;
  public GameObject player;

  
  private void Start()
  {
    player = UnityEngine.Object.FindObjectOfType<PlayerController>().gameObject;
  }

  
  private void OnTriggerEnter(Collider other)
  {
    if (!(other.tag == "Player"))
      return;
    this.NearPlayer();
  }

  private void NearPlayer()
  {
    GameObject.Find("sndHealthPack").GetComponent<AudioSource>().Play();
    UnityEngine.Object.FindObjectOfType<fader>().StartFadeGreen();
    // The heal goes to the object found in Start, not to the collider that entered.
    this.player.GetComponent<Player>().health += this.addH;
    // Caps health at 2000 no matter how large addH is.
    if ((double) this.player.GetComponent<Player>().health > 2000.0)
      this.player.GetComponent<Player>().health = 2000f;
    UnityEngine.Object.Destroy((UnityEngine.Object) this.gameObject);
  }
}
