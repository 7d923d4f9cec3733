/*
 * Each frame, enables every car within 100 units of this object and disables the rest, calling
 * SetActive only when the state changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hide_car : MonoBehaviour
{
  public GameObject[] car;

  private void Update()
  {
    for (int index = 0; index < this.car.Length; ++index)
    {
      Vector3 offset = this.car[index].transform.position - this.transform.position;
      if (offset.magnitude < 100f)
      {
        if (!this.car[index].activeSelf)
          this.car[index].SetActive(true);
      }
      else if (this.car[index].activeSelf)
        this.car[index].SetActive(false);
    }
  }
}
