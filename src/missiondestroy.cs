/*
 * Mission marker that pulses in size. When the object named FPSController enters, it starts the
 * kill mission: it sets Control's status to 5, requires 15 kills and shows the mission text. It
 * also hides the sibling markers through the parent missioncontroller. After 3 seconds it hides
 * the text and destroys itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class missiondestroy : MonoBehaviour {

    public Control cc;
    public PlayerController pc;
    public GameObject kills1;
    public GameObject kills2;
    public Text miss;

    float _t;

	// Use this for initialization
	void Start () {
        cc = GameObject.FindObjectOfType<Control>();
        pc = GameObject.FindObjectOfType<PlayerController>();
    }
	
	// Update is called once per frame
	void Update () {

        _t += Time.deltaTime;
        // Grows 0.1% per frame for half a second, then shrinks, and _t wraps at 1 to repeat.
        if(_t < 0.5f)
        {
            gameObject.transform.localScale += gameObject.transform.localScale * 0.001f;

        }

        else if (_t > 0.5)
        {
            gameObject.transform.localScale -= gameObject.transform.localScale * 0.001f;

        }
        if (_t > 1) _t = 0;

    }

        IEnumerator Mission()
    {
        yield return new WaitForSeconds(3);
        miss.enabled = false;
        Destroy(gameObject);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "FPSController")
        {
            cc.mission = true;
            cc.status = 5;                                   //статус миссии 5 (прибежать и разрушить у копов 15)
            pc.missionFlag_Kills = true;
            pc.missionFlag_KillsNeed = 15;
            miss.enabled = true;
            // Needs a missioncontroller on the parent; HideOther keeps only this marker visible.
            transform.parent.GetComponent<missioncontroller>().HideOther(gameObject);
            other.GetComponent<PlayerController>().UpdMissionGUI();
            miss.text = "Kill cops around and survive";

            StartCoroutine("Mission");



        }
    } 


}
