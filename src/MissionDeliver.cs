/*
 * Marks a delivery mission point that pulses in scale once a second. When the player controller
 * enters, it starts the mission on Control, hides the other markers through the parent
 * missioncontroller, and points the arrow from the player toward a randomly picked Damage_car.
 * When an object named "suv_wh" enters instead, the mission state is cleared, 1000 money is paid
 * and all markers return.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MissionDeliver : MonoBehaviour
{
  public Control cc;
  public PlayerController pc;
  public GameObject arrow;
  public Text miss;
  public Damage_car[] cars;
  private float _t;
  public GameObject deliverend;

  private void Start()
  {
    this.cc = FindObjectOfType<Control>();
    this.pc = FindObjectOfType<PlayerController>();
    this.arrow = GameObject.Find("arrow");
    this.cars = FindObjectsOfType<Damage_car>();
  }

  private void Update()
  {
    this._t += Time.deltaTime;
    if (this._t < 0.5f)
      this.gameObject.transform.localScale += this.gameObject.transform.localScale * 0.001f;
    else if (this._t > 0.5f)
      this.gameObject.transform.localScale -= this.gameObject.transform.localScale * 0.001f;
    if (this._t <= 1f)
      return;
    this._t = 0f;
  }

  private IEnumerator Mission()
  {
    yield return new WaitForSeconds(3f);
    this.miss.enabled = false;
        
      Destroy(this.gameObject);
  }

  private void OnTriggerEnter(Collider other)
  {
    if (other.name == "FPSController")
    {
      this.cc.mission = true;
      // Random.Range with ints excludes the upper bound, so status is 2, 3 or 4.
      this.cc.status = Random.Range(2, 5);
      this.miss.enabled = true;
      this.miss.text = "Find and stoll one van ";
      this.StartCoroutine("Mission");
      this.gameObject.transform.parent.GetComponent<missioncontroller>().HideOther(this.gameObject);
      other.GetComponent<PlayerController>().UpdMissionGUI();
      this.arrow.transform.position = other.transform.position;
      this.arrow.transform.parent = other.transform;
      this.arrow.GetComponent<arrow>().enabled = true;
      // The position is copied once, so the arrow keeps pointing at where the car stood at that
      // moment.
      this.arrow.GetComponent<arrow>().target = this.cars[Random.Range(0, this.cars.Length)].gameObject.transform.position;
    }
    if (other.name != "suv_wh")
      return;
    this.cc.mission = false;
    this.cc.status = 0;
    this.cc.aggression = 0;
    this.pc.money += 1000;
    Destroy(this.gameObject);
    // Destroy waits until the end of the frame, so the parent is still reachable here.
    this.gameObject.transform.parent.GetComponent<missioncontroller>().ShowAll();
  }
}
