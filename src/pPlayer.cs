/*
 * Drives the player car: Awake loads gold and the selected car's health, speed and weapon from the
 * static Car tables, and each frame Update turns joystick input into the KU/KL/KR flags, aims the
 * weapon, updates camera, health bar and gold text, counts booster time down and turns the car.
 * FixedUpdate pushes the rigidbody along its forward axis from those flags. Health at or below
 * zero starts the lose sequence through FinderForPlayer, while Win and Lose stop time and show
 * their panels.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
public class pPlayer : MonoBehaviour {

	[Header ("Player Stats")]
	public float maxHealth = 100;
	public float health;
	public int scores;
	public bool gameover;

	[Header ("Player Params")]
	public GameObject cam;
	public pCarInGround carInGround;
	public float speedMov;
	public float speedRot;
	public float kr = 2.2f;
	public Transform healthBar;
	public GameObject fader;
	public GameObject pause;

	public GameObject win;
	public GameObject lose;
	public GameObject fxfire, fxexp;
	public Text txtScore;
	public Vector2 joy;
	public Vector2 joyWeapon;
	public float angle;
	public GameObject followObj,followObjW;
	public LineRenderer lineWeapon;
	public float distanceFromCenter;
	public WeaponController weaponController;
	public int[] bosters;
	public float[] boosterTimer;
	public float armor;

	private Transform trCam;
	private Camera camCam;
	private Transform tr;
	public Rigidbody rb;
	private float fov;
	private float t;
	public float camExpEffect;
	public bool KD,KU,KL,KR,KX,KRev;
	public bool wall;
	public float scalar;

	private Vector3 Direction;
	public bool Move;
	private AudioSource au;
	private float fau;
	private Vector3 vrb1, vrb2;
	void Awake () 
	{
		// Y position stays free for the first 3 seconds of physics, after which PlayerControllFUpd
		// freezes it.
		timerToFreezeY = 3f;
		tr = transform;
		au = cam.GetComponent<AudioSource> ();
		rb = GetComponent<Rigidbody> ();
		rb.centerOfMass = new Vector3(0,-0.5f,0.5f);
		trCam = cam.GetComponent<Transform> ();
		camCam = cam.GetComponent<Camera> ();
		scores = PlayerPrefs.GetInt ("SCORES");
		weaponController.ChangeWeaponTo(Car.selectedWeapon);
		maxHealth = Car.maxHealth [Car.selectedCar];
		health = maxHealth;
		// Each 100 of max speed above 100 adds 10000 force: a maxSpeed of 150 gives 40000 + 10000
		// * 0.5 = 45000.
		speedMov = 40000f+10000f*((Car.maxSpeed [Car.selectedCar] - 100f)/100f);
		boosterTimer = new float[4];
	}
	public void SetKU(bool b)
	{
		KU = b;
	}
	public void SetKD(bool b)
	{
		KD = b;
	}
	public void SetKL(bool b)
	{
		KL = b;
	}
	public void SetKR(bool b)
	{
		KR = b;
	}
	public void SetKX(bool b)
	{
		KX = b;
	}
	public void SetTime(float t)
	{
		Time.timeScale = t;
	}
	public void LoadLevel(string s)
	{
		Application.LoadLevel (s);
	}
	public void Win()
	{
		gameover = true;
		fader.SetActive (true);
		win.SetActive (true);
		Time.timeScale = 0;
	}
	public void Lose()
	{
		gameover = true;
		fader.SetActive (true);
		lose.SetActive (true);
		Time.timeScale = 0;
	}

	/// <summary>
	/// i picks the booster: 0 doubles the current weapon's energy, 1 adds 10000 to speedMov, 2
	/// heals half of maxHealth, 3 sets armor to 100. Turning off reverses 0 and 1, keeps the heal
	/// and drops armor to 1.
	/// </summary>
	public void SelectBooster(bool on, int i, float timer)
	{
		if (on) {
			// A booster still running is undone first, so a second pickup only restarts its time.
			if (boosterTimer[i] > 0) SelectBooster (false, i, 0);
			boosterTimer[i] = timer;
			BoosterUI bui = Instantiate(FinderForPlayer.Instance.boosterPrefab).GetComponent<BoosterUI>();
			bui.gameObject.transform.parent = FinderForPlayer.Instance.parentBooster.transform;
			bui.SetImage(i);
			bui.SetTime(timer);
			switch(i)
			{
			case 0:
				weaponController.weapons[weaponController.currentWeaponId].energy *= 2;
				break;
			case 1:
				speedMov += 10000;
				break;
			case 2:
				health += 0.5f*maxHealth;
				break;
			case 3:
				armor = 100;
				break;
			}
		}
		else
		{
			switch(i)
			{
			case 0:
				weaponController.weapons[weaponController.currentWeaponId].energy /= 2;
				break;
			case 1:
				speedMov -= 10000;
				break;
			case 2:
				break;
			case 3:
				armor = 1;
				break;
			}
		}
	}
	/// <summary>
	/// While playing, zero health runs the lose path once, since gameover then blocks re-entry, and
	/// health over maxHealth is clamped back.
	/// </summary>
	void CamUpdate()
	{
		if (!gameover) {
				if (health <= 0) {
					health = 0;
					gameover = true;
					
					FinderForPlayer.Instance.LoseFon.SetActive(true);
					Instantiate (fxexp, transform.position, Quaternion.identity);
					Instantiate (fxfire, transform.position, Quaternion.identity);
				Time.timeScale = 0.4f;
				StartCoroutine(FinderForPlayer.Instance.WaitLose());
			} else if (health > maxHealth)
				health = maxHealth;

			// Engine pitch follows the camera FOV, which follows speed: FOV 55 gives 0.3 + 5/8 =
			// 0.925.
			au.pitch = 0.3f+((camCam.fieldOfView-50)/8);
				healthBar.localScale = new Vector3 (health / maxHealth, 1, 1);
				txtScore.text = "GOLD: " + scores;
		}
		if (camExpEffect > 0) {
			camExpEffect -= Time.deltaTime;
			if(camExpEffect<=0)camExpEffect = 0;
			// While camExpEffect counts down, the camera's (17, 25, -10) offset from the car is
			// shaken by up to 0.7 on each axis.
			trCam.position = new Vector3 (tr.position.x +17 + Random.Range(-0.7f,0.7f), 25 + Random.Range(-0.7f,0.7f), tr.position.z - 10 + Random.Range(-0.7f,0.7f));
		}
		else
			trCam.position = new Vector3 (tr.position.x + 17, 25, tr.position.z - 10);
	}
	private float timerToFreezeY;
	/// <summary>
	/// Forces only apply while carInGround reports ground contact; X divides horizontal velocity by
	/// 1.1 each step, up pushes forward scaled by Direction's length (1 once JoyUpdate has
	/// normalized it, 0 before), down pushes back at two thirds force.
	/// </summary>
	void PlayerControllFUpd() {

		if (timerToFreezeY > 0) {
			timerToFreezeY -= Time.deltaTime;
			if(timerToFreezeY<=0)
			{
				GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY;
			}
		}
		if (carInGround.inGround) {
			if (KX) {
				rb.velocity = new Vector3 (rb.velocity.x / 1.1f, rb.velocity.y, rb.velocity.z / 1.1f);
			} else if (KU) {
				rb.AddRelativeForce (0, 0, speedMov*Direction.magnitude);
			} else if (KD) {
				rb.AddRelativeForce (0, 0, -speedMov/1.5f);
			}
		}
		// Speed times 5000, capped at 70000, sets the target FOV: at 10 units/s this is 50000, so
		// 55 + 12.5 = 67.5, and the FOV eases toward it outside a ±1 band.
		speedRot = Mathf.Sqrt (rb.velocity.sqrMagnitude) * 5000;
		if (speedRot > 70000)
			speedRot = 70000;
		fov = 55 + speedRot / 4000;
		if (camCam.fieldOfView < fov - 1)
			camCam.fieldOfView += 12 * Time.deltaTime;
		else if (camCam.fieldOfView > fov + 1)
			camCam.fieldOfView -= 10 * Time.deltaTime;
		// The turn rate is then scaled less at high speed: 50000 falls in the over-40000 band and
		// becomes 85000, while 20000 becomes 44000.
		if (speedRot > 60000)
			speedRot = speedRot * 0.9f;
		else if (speedRot > 50000)
			speedRot = speedRot * 1.2f;
		else if (speedRot > 40000)
			speedRot = speedRot * 1.7f;
		else
			speedRot = speedRot * 2.2f;
		// Above height 3.5 a constant downward force pulls the car back.
		if (transform.position.y > 3.5f)
			rb.AddForce (0, -30000, 0);
	}
	/// <summary>
	/// Keyboard input; neither Update nor FixedUpdate in this class calls it.
	/// </summary>
	void InputUpd () {
		
		if(Input.GetKey(KeyCode.UpArrow))
		{
			KU = true;
		}
		else KU = false;
		if(Input.GetKey(KeyCode.DownArrow))
		{
			KD = true;
		}
		else KD = false;
		if(Input.GetKey(KeyCode.LeftArrow))
		{
			KL = true;
		}
		else KL = false;
		if(Input.GetKey(KeyCode.RightArrow))
		{
			KR = true;
		}
		else KR = false;
		if(Input.GetKey(KeyCode.X))
		{
			KX = true;
		}
		else KX = false;

	}
	
	/// <summary>
	/// While firing, the aim point followObjW is placed around the car at twice the drive reach
	/// (joystick y to -x, x to z), the weapon turns to it and the line is drawn to it; otherwise
	/// the line runs 20 units along the weapon's facing.
	/// </summary>
	public void WeaponJoy()
	{
		joyWeapon.x = CrossPlatformInputManager.GetAxis ("HorizontalW"); 
		joyWeapon.y = CrossPlatformInputManager.GetAxis ("VerticalW"); 
		if (weaponController.isFire) {
			lineWeapon.SetPosition (0, weaponController.weapons [weaponController.currentWeaponId].transform.position);
			lineWeapon.SetPosition (1, followObjW.transform.position);
			joyWeapon *= distanceFromCenter*2;
			followObjW.transform.localPosition = transform.localPosition + new Vector3 (-1*joyWeapon.y, 0, joyWeapon.x);
			weaponController.weapons [weaponController.currentWeaponId].transform.LookAt (followObjW.transform);
		}
		else
		{
			lineWeapon.SetPosition (0, weaponController.weapons [weaponController.currentWeaponId].transform.position);
			lineWeapon.SetPosition (1, weaponController.weapons [weaponController.currentWeaponId].transform.position + weaponController.weapons [weaponController.currentWeaponId].transform.forward * 20);
		}
	}

	/// <summary>
	/// While Move is set, the sign of the 2D cross product of the normalized target direction and
	/// the car's forward picks the turn, with a ±0.1 dead zone so a near-straight target gives
	/// none; at a wall with the target behind, KRev replaces forward drive.
	/// </summary>
	void JoyUpdate () {
	
			joy.x = CrossPlatformInputManager.GetAxis ("Horizontal"); 
			joy.y = CrossPlatformInputManager.GetAxis ("Vertical"); 
		joy *= distanceFromCenter;
		followObj.transform.localPosition = transform.localPosition + new Vector3 (-1*joy.y, 0, joy.x);
		if (Move) {
			Direction = followObj.transform.position - transform.position;
			Direction = Direction.normalized;
			// Example: forward (0,0,1) and direction (1,0,0) give 1 * 1 - 0 * 0 = 1, so KR is set.
			scalar = Direction.x * transform.forward.z - Direction.z * transform.forward.x;
			KU = true;
			if(scalar < -0.1)
			{
				KL = true;
			}else KL = false;
			if(scalar>0.1)
			{
				KR = true;
			}else KR = false;

			if(wall)
			{
				if(Vector3.Dot(Direction,transform.forward)<0)
				{
					KRev = true;
					KU = false;
				}else KRev = false;
			}
			else KRev = false;
		} else {
			KR = false;
			KL = false;
			KU = false;
		}
	
	}

	void FixedUpdate () {
		PlayerControllFUpd ();
	}
	/// <summary>
	/// Wat-tagged triggers zero health, which CamUpdate then turns into the lose sequence.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag ("Wat")) {
			health = 0;
		}
		if (col.CompareTag ("Wall")) {
			wall = true;
		}
	}
	void OnTriggerExit(Collider col)
	{
		if (col.CompareTag ("Wall")) {
			wall = false;
		}
	}

	public void Fire()
	{
	}

	/// <summary>
	/// A running timer counts down; once it lands between -1 and 0 the booster is turned off and
	/// the timer parked at -2 so it is not undone again. A timer at exactly 0 matches neither
	/// branch.
	/// </summary>
	void BoosterTimerUpdate()
	{
		for (int i = 0; i < boosterTimer.Length; i++) {
			if (boosterTimer [i] > 0)
				boosterTimer [i] -= Time.deltaTime;
			else if (boosterTimer [i] < 0 && boosterTimer [i] > -1) {
				boosterTimer [i] = -2;
				SelectBooster (false, i, 0);
			}
		}
	}
	void Update () {
		// R restarts after a loss while a Lose object is active: the car gets 100 health, play
		// resumes, and the lose panel, fader and fire and explosion clones are removed.
		if(Input.GetKeyDown(KeyCode.R) && GameObject.Find("Lose") != null)
		{
			GameObject.Find("PlayerCar"+PlayerPrefs.GetInt("CurrentCar")).GetComponent<pPlayer>().health = 100;
			GameObject.Find("PlayerCar"+PlayerPrefs.GetInt("CurrentCar")).GetComponent<pPlayer>().gameover = false;
			GameObject.Find("Lose").GetComponent<HideObjectsOnEnable>().gos[0].SetActive(true);
			GameObject.Find("Lose").GetComponent<HideObjectsOnEnable>().gos[1].SetActive(true);	
			GameObject.Find("Lose").SetActive(false);
			GameObject.Find("fader").SetActive(false);
			Destroy(GameObject.Find("Fx_fire(Clone)"));
			Destroy(GameObject.Find("Explosion(Clone)"));
			Time.timeScale = 1;
		}
		JoyUpdate ();
		WeaponJoy ();
		CamUpdate ();
		BoosterTimerUpdate ();
		// Turn rate is speedRot / kr * 0.0035 degrees per second; with KRev speedRot is forced to
		// 60000, which at kr 2.2 gives about 95 degrees per second.
		if(KL)
		{
			if(!KRev)
			transform.Rotate (0, -Time.deltaTime * speedRot/kr *0.0035f, 0);
			else 	
			{
					speedRot = 60000;	
					transform.Rotate (0, -Time.deltaTime * speedRot/kr *0.0035f, 0);
			}
		}
		else 
			if(KR)
			{
				if(!KRev)
				transform.Rotate (0, Time.deltaTime * speedRot/kr *0.0035f, 0);
				else {
					speedRot = 60000;
					transform.Rotate (0, Time.deltaTime * speedRot/kr*0.0035f , 0);

				}
			}
	}
}
