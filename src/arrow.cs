/*
 * Delivery pointer. Each frame it faces target. Within 10 units it first reveals deliverend and
 * retargets to it. On reaching that, if Control's by_auto_btn is active, it ends the mission:
 * resets mission state, pays 1000, shows the mission markers again, destroys every bot and turns
 * itself off.
 */
using UnityEngine;

public class arrow : MonoBehaviour
{

	public Vector3 target;
	public GameObject deliverend;
	Control cc;
	PlayerController pc;
	// Use this for initialization
	void Start()
	{
		cc = GameObject.FindObjectOfType<Control>();
		pc = GameObject.FindObjectOfType<PlayerController>();
	}

	// Update is called once per frame
	void Update()
	{

		transform.LookAt(target);
		// sqrMagnitude below 100 means closer than 10 units.
		if ((transform.position - target).sqrMagnitude < 100)
		{
			if(!deliverend.activeSelf)
			{
				deliverend.SetActive(true);
				target = deliverend.transform.position;
			}
			else
			{ 
			if(cc.by_auto_btn.activeSelf)
			{

					deliverend.SetActive(false);

				cc.mission = false;
					cc.status = 0;
					cc.aggression = 0;
				pc.money += 1000;
				// Destroy takes effect at frame end, so the lines below still run this frame.
				Destroy(gameObject);
                pc.UpdateScore();

				FindObjectOfType<missioncontroller>().ShowAll();

                    BotController[] bot = GameObject.FindObjectsOfType<BotController>();
                    foreach (var item in bot)
                    {
                        Destroy (item.gameObject);
                    }
                    gameObject.SetActive(false);

                }

				}
			}
		}

	}
