/*
 * Holds a character's health and ends it through the matching controller: BotController for bots,
 * PlayerController otherwise, each only while its isActive is set. Start gives the player 2000,
 * bots 100 and bosses 600 times the current level, so level 3 gives 1800.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	public bool isBot;

	public float health;

	public bool isBos;

	void Start () {
		if(isBot)
		{
			if(isBos)
				health=600*GameObject.FindObjectOfType<GameController>().currentLevel;
			else
				health=100;
		}else{
			health=2000;
		}
			
	}
	
	void Update () {
		if(isBot){
			if(health<=0)
			{
				health=0;
					
				if(GetComponent<BotController>()){
					if(GetComponent<BotController>().isActive==true)
						GetComponent<BotController>().Death();
				}

			}
		}else
		{
			if(health<=0)
			{
				health=0;
				
				if(GetComponent<PlayerController>().isActive==true)
					GetComponent<PlayerController>().Death();
			}
		}
	}

	public void SetActive(bool on){
		if(isBot){
			if(GetComponent<BotController>()){
				GetComponent<BotController>().isActive=on;
				GetComponent<BotController>().Resume();
			}
		}else{
			GetComponent<PlayerController>().isActive=on;
		}
	}
}
