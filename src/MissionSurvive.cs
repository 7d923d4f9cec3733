/*
 * Marks a survive mission point. On the player's entry it starts a timed mission on
 * PlayerController, shows the time to survive and hides the other markers, then removes itself and
 * the message three seconds later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MissionSurvive : MonoBehaviour
{
  public Control cc;
  public PlayerController pc;
  public Text miss;
  private float _t;
 
  private void Start()
  {
    this.cc = FindObjectOfType<Control>();
    this.pc = FindObjectOfType<PlayerController>();
  }

  private void Update()
  {
    this._t += Time.deltaTime;
    // Grows by 0.1% of its scale each frame for the first half second, shrinks after that, and
    // restarts the cycle once past one second.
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

  private void OnDestroy()
  {
  }

  private void OnTriggerEnter(Collider other)
  {
    if (other.name != "FPSController")
      return;
    this.cc.mission = true;
    this.cc.status = Random.Range(2, 5);
    this.pc.missionFlag_Timer = true;
    // The integer range gives 40 to 179; the text shows that same value.
    this.pc.mission_Timer = Random.Range(40, 180);
    this.miss.enabled = true;
    this.miss.text = "Survive in " + this.pc.mission_Timer.ToString();
    other.GetComponent<PlayerController>().UpdMissionGUI();
    this.gameObject.transform.parent.GetComponent<missioncontroller>().HideOther(this.gameObject);
    this.StartCoroutine("Mission");
  }
}
