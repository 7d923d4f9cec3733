/*
 * Each frame, shows both b1 and b2 while g1 is active or g2's renderer is enabled, and hides them
 * otherwise.
 */
using UnityEngine;

public class OnOffReBtn : MonoBehaviour
{
  public GameObject g1;
  public GameObject g2;
  public GameObject b1;
  public GameObject b2;

  private void Update()
  {
    if (this.g1.active || this.g2.GetComponent<Renderer>().enabled)
    {
      this.b1.SetActive(true);
      this.b2.SetActive(true);
    }
    else
    {
      this.b1.SetActive(false);
      this.b2.SetActive(false);
    }
  }
}
