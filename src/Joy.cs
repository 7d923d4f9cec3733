/*
 * Places two joystick images in the bottom-right corner and keeps the last stick vector in x and
 * y.
 */
using UnityEngine;

public class Joy : MonoBehaviour
{
  public float x;
  public float y;
  public GameObject pointer;
  public GameObject pointer2;
  private float k;


  private void Awake()
  {
    // A 1000-pixel-wide screen gives k 200: pointer at (780, 20) with size 200, and pointer2
    // centred in it at (830, 70) with size 100.
    this.k = Screen.width / 5f;
    this.pointer.GetComponent<GUITexture>().pixelInset = new Rect(Screen.width - this.k - 20f, 20f, this.k, this.k);
    this.pointer2.GetComponent<GUITexture>().pixelInset = new Rect(Screen.width - this.k - 20f + this.k / 4f, 20f + this.k / 4f, this.k / 2f, this.k / 2f);
  }

  public void SetJoy(Vector2 v)
  {
    this.x = v.x;
    this.y = v.y;
    // x is mirrored when y is negative, so (0.5, -0.3) is stored as (-0.5, -0.3).
    if (this.y >= 0f)
      return;
    this.x = -this.x;
  }

  private void Update()
  {
  }
}
