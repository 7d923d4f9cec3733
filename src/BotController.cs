/*
 * A NavMesh enemy that walks toward the player with a random offset, switches to shooting when it
 * sees or nears the player, and removes itself with loot and score rewards when killed. Start
 * registers the bot by incrementing GameController.botNum, and each destroy path in this class
 * decrements it again. Update runs a small state machine: 0 chases, 1 fights, and 2 is folded into
 * 1. Death and DeathAction run the kill effects and rewards, then destroy the bot.
 */
using UnityEngine;


public class BotController : MonoBehaviour
{
	public int health;
	public bool isActive=true;
	private Transform player;
	/// <summary>
	/// Random horizontal offset added to the player's position to form the nav destination; it is
	/// refreshed every 80 frames and stays within ±3 on x and z.
	/// </summary>
	private Vector3 p_dv;				
	private UnityEngine.NavMeshAgent agent;
	/// <summary>
	/// 0 chases, 1 fights, and any 2 becomes 1 on the next Update.
	/// </summary>
	public int state;
	public WeaponController weapons;
	public GameObject[] weaponsMesh;
	public GameObject coin;
	public Animation anim;
	public Animator animator;
	public Animator animatorW;
	public GameObject BotRagDoll;
	public GameObject sndDeath;
	public Control cc;
	public int botID;
    public Material[] Shaders;
    public SkinnedMeshRenderer meshObj;
    void Start()
    {
        // The int overload of Random.Range excludes its maximum, so rnd runs from 0 to
        // Shaders.Length-1, and Shaders needs at least one material.
        int rnd = Random.Range(0,Shaders.Length);

        meshObj.material = Shaders[rnd];

		cc = FindObjectOfType<Control> ();
		GameObject.Find ("GameController").GetComponent<GameController> ().botNum++;
		this.player = GameObject.Find ("FPSController").transform;
		agent = this.GetComponent<UnityEngine.NavMeshAgent>();
		p_dv = Vector3.zero;
		state = 0;
			// weaponIndex is 0 to 3 and serves both as a weaponsMesh index and as a weapon id, so
			// non-boss bots need four weaponsMesh entries.
			weaponIndex = Random.Range (0,4);
	}

	int weaponIndex;
    
	public bool isBos;
	
	void Update(){
		if (this.isActive) {

			// Pins the animated model to the bot's origin on x and z, keeping only its own height.
			animator.gameObject.transform.localPosition = new Vector3 (
				0
				, animator.gameObject.transform.localPosition.y
				, 0);
						// While chasing, each frame resets the bot to an unarmed walking pose and
						// shows its held weapon mesh.
						if (state == 0) {
							if (!isBos) {
								weapons.ChangeWeaponToZERO ();
							weaponsMesh [weaponIndex].SetActive (true);
							} else {
							weapons.ChangeWeaponToZERO ();
							weaponsMesh [0].SetActive (true);
							}
							animator.SetInteger ("WeaponType_int", 0);
							animator.SetFloat ("Speed_f", 0.6f);

							animatorW.SetInteger ("WeaponType_int", 0);
							animator.SetBool ("Shoot_b", false);
							animatorW.SetBool ("Shoot_b", false);
							animator.Play ("Walking");
							
							if (!this.agent.isActiveAndEnabled) {
								this.agent.Resume ();
							}
							
							if (this.agent.isActiveAndEnabled) {
								if (this.agent.isOnNavMesh) {
									this.agent.SetDestination (this.player.position + this.p_dv);
								}
							}
							
							// Within 40 units, every 10th frame the bot turns to the player and
							// raycasts toward them, and fights if the first collider hit is tagged
							// Player. Within 10 units it fights without the sight check.
							if (Vector3.Distance (this.transform.position, this.player.position) < 40) {
								if (Time.frameCount % 10 == 0) {
									this.transform.LookAt (this.player.position);
									// LookAt can pitch the bot, so only the yaw is kept to leave
									// it upright.
									float delta = this.transform.rotation.eulerAngles.y;
									this.transform.rotation =
								Quaternion.Euler (new Vector3 (0, delta, 0));
									RaycastHit hit;
									Vector3 fwd = player.transform.position - transform.position;
					
									fwd.Normalize ();

									Ray rayForward = new Ray (this.transform.position, fwd);
									if (Physics.Raycast (rayForward, out hit)) {
										if (hit.collider.tag == "Player") {
											state = 1;
										}
									}
								}	
								if (Vector3.Distance (this.transform.position, this.player.position) < 10) {
									state = 1;
								}
							}
							// Each axis gets a value in [-3, 3]; rolls of -0.5 and 0.2 give (-1.5,
							// 0, 0.6), so bots spread around the player instead of meeting at one
							// point.
							if (Time.frameCount % 80 == 0) {
								float f = 3f;
								this.p_dv = new Vector3 (
										Random.Range (-1f, 1f) * f,
										0f,
										Random.Range (-1f, 1f) * f
								);
							}
						}
							#region Fight
						// While fighting, the agent is stopped. Every 3rd frame the bot re-aims,
						// fires on a 1 in 5 roll and returns to chasing on a 1 in 30 roll.
						if (state == 1) {
							animator.SetFloat ("Speed_f", 0);
							agent.Stop ();
							if (Time.frameCount % 3 == 0) {
								this.transform.LookAt (this.player.position);
								float delta = this.transform.rotation.eulerAngles.y;
								this.transform.rotation =
								Quaternion.Euler (new Vector3 (0, delta, 0));
								if (Random.Range (0, 5) == 1) {
									// The target is jittered by up to 0.5 on each axis.
									weapons.AimAt (player.position 
									+ new Vector3 (
										Random.Range (-0.5f, 0.5f),
										Random.Range (-0.5f, 0.5f),
										Random.Range (-0.5f, 0.5f))
									);
									weapons.Fire ();
									
									if (!isBos) {
										weaponsMesh [weaponIndex].SetActive (false);
									// Maps the current weapon id to an animator type: 0 to 1, 1 to
									// 2, 2 to 9 with the grenade trigger, and 3 to 4.
									if (this.weapons.currentWeaponId == 0) {
											animator.SetInteger ("WeaponType_int", 1);
											animator.SetTrigger ("shoot");
											animatorW.SetInteger ("WeaponType_int", 1);
										animatorW.SetBool ("Shoot_b", true);
									}
									if (this.weapons.currentWeaponId == 1) {
											animator.SetInteger ("WeaponType_int", 2);
											animator.SetTrigger ("shoot");
											animatorW.SetInteger ("WeaponType_int", 2);
										animatorW.SetBool ("Shoot_b", true);
									}
									if (this.weapons.currentWeaponId == 2) {
											animator.SetInteger ("WeaponType_int", 9);
											animator.SetTrigger ("grenade");
											animatorW.SetInteger ("WeaponType_int", 9);
										animatorW.SetBool ("Shoot_b", true);
									}
									if (this.weapons.currentWeaponId == 3) {
											animator.SetInteger ("WeaponType_int", 4);
											animator.SetTrigger ("shoot");
											animatorW.SetInteger ("WeaponType_int", 4);
										animatorW.SetBool ("Shoot_b", true);
									}
										// The animation above uses the weapon current at firing;
										// the bot's own weapon is then selected.
										this.weapons.ChangeWeaponTo (weaponIndex);
										} else {
										// A boss always uses weapon 0 and animator type 8.
										weaponsMesh [0].SetActive (false);
										weapons.ChangeWeaponTo (0);
										animator.SetInteger ("WeaponType_int", 8);
										animator.SetTrigger ("shoot");
										animator.SetInteger ("WeaponType_int", 8);
										animator.SetBool ("Shoot_b", true);
									}
								}
								if (Random.Range (0, 30) == 1) {
									animator.SetFloat ("Speed_f", 0.6f);
									state = 0;
									agent.Resume ();
								}
							}
						}
							#endregion
						if (state == 2) {
							state=1;
						}
			
					
						// Every 30th frame, a non-boss bot more than 70 units from the player or
						// off the NavMesh is destroyed. Bosses never despawn this way.
						if (Time.frameCount % 30 == 0 && !isBos){
							if (Vector3.Distance (player.position, this.transform.position) > 70) {
								GameObject.Find ("GameController").GetComponent<GameController> ().botNum -= 1;
								Destroy (gameObject);
							}
							else if (!agent.isOnNavMesh) {
								GameObject.Find ("GameController").GetComponent<GameController> ().botNum -= 1;
								Destroy (gameObject);
							}
						}
		}
	}
	public void Resume(){
	}
	public void Death(){
		
		// Only rolls 2, 3 and 4 pass, so the death sound plays 3 times in 5.
		if (Random.Range (0, 5) > 1) {
			Instantiate (sndDeath, transform.position, Quaternion.Euler (Vector3.zero));
			Debug.LogError ("ddddddddiiiiiiiiiiiiiiiieeee");
		}

		GameObject.Find ("GameController").GetComponent<GameController> ().botNum--;
		isActive = false;
		// Destroy in DeathAction is deferred to the end of the frame, so the animator, agent and
		// ragdoll lines below still run.
		DeathAction ();
		animator.SetBool ("Death_b", true);
		if (this.agent.isActiveAndEnabled) {
			this.agent.Stop ();
		}

		// The ragdoll faces yaw 180 with up to ±5 degrees of tilt and takes the bot's own random
		// material.
		GameObject _ragdoll = (GameObject)Instantiate (BotRagDoll,transform.position,Quaternion.Euler (new Vector3 (Random.Range (-5f, 5f), 180, Random.Range (-5f, 5f))));
        _ragdoll.GetComponent<MaterialChanger>().ChangeMaterial(meshObj.material);
    }
	private void DeathAction(){
        player.GetComponent<PlayerController>().mission_Kills++;
		if (isBos) {
			player.GetComponent<PlayerController>().boss_kill++;
		}

		// A 1 in 10 chance drops a medkit; the coin below always drops.
		if (Random.Range (0, 10) == 1) {
				Instantiate (Resources.Load("_medkit"),this.transform.position+new Vector3(0,.5f,0),Quaternion.Euler(Vector3.zero));
		}

			Instantiate (Resources.Load("COIN"),this.transform.position+new Vector3(0,.5f,0),Quaternion.Euler(Vector3.zero));
		if (!isBos) {
			// Integer range, so a normal bot pays 10 to 49.
			player.GetComponent<PlayerController> ().money += Random.Range (10, 50);
		} else {
			// A boss pays 30 to 34 times the current level; a roll of 32 at level 3 gives 96.
			player.GetComponent<PlayerController> ().money += Random.Range (30, 35)
																* FindObjectOfType<GameController> ().currentLevel;

		}
		player.GetComponent<PlayerController>().UpdateScore();
			Debug.LogWarning ("kill bot");
			Debug.LogWarning ("delete bot");
			Destroy (this.gameObject);

	}
	/// <summary>
	/// Hitting an object named Car_player1 or collider kills the bot, and any object tagged car
	/// also kills it and raises Control.aggression.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if (other.name == "Car_player1" || other.name == "collider") {
			Death ();
		}
		if (other.tag == "car") {
			Death ();
			cc.aggression += 1;
		}
	}
		
}
