/*
 * Spreads distance culling over frames: each Update checks steps objects tagged "Optimizer", found
 * once in Awake, in round-robin order, showing those near this object and hiding the rest.
 */
using UnityEngine;

public class Optimizer : MonoBehaviour
{
  public float dist;
  public int steps;
  private GameObject[] gos;
  private int x;
  private float d;
  private float dx;
  private float dz;


  private void Awake()
  {
    this.gos = GameObject.FindGameObjectsWithTag("Optimizer");
  }

  private void Update()
  {
    for (int index = 0; index < this.steps; ++index)
    {
      ++this.x;
      if (this.x >= this.gos.Length)
        this.x = 0;
      this.dx = this.transform.position.x - this.gos[this.x].transform.position.x;
      this.dz = this.transform.position.z - this.gos[this.x].transform.position.z;
      // d is the squared distance on the ground plane, so dist is squared too: 2500 keeps objects
      // within 50 units active.
      this.d = this.dx * this.dx + this.dz * this.dz;
      if (this.d < this.dist)
      {
        if (!this.gos[this.x].activeSelf)
          this.gos[this.x].SetActive(true);
      }
      else if (this.gos[this.x].activeSelf)
        this.gos[this.x].SetActive(false);
    }
  }
}
