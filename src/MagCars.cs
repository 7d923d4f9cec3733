/*
 * Runs a shop screen where the player browses, buys and equips cars and weapons. Awake reads the
 * saved selections, unlock flags and SCORES from PlayerPrefs, publishes the per-car stats into
 * Car's static arrays, gathers the weapon models by tag, computes car prices and selects the saved
 * car. SetWeapons must run before UpdWeapons and SelectStats, which walk the arrays it builds. The
 * cars flag sends the shared Next, Prev, Buy and Select buttons to the car or weapon version.
 * Update slides cameraMag toward the selected car and refreshes both panels once the camera
 * arrives.
 */
using UnityEngine;
using UnityEngine.UI;

public class MagCars : MonoBehaviour {

	public GameObject mainmenu;
	public GameObject canvasmag;
	public Transform cameraMag;
	public MagCar[] mcars;
	public MeshRenderer[] carsMesh;
	public Material activeMeshC;
	public Material disableMeshC;
	public int indSelectedCar;
	public GameObject btnBuy;
	public GameObject btnSelect;
	public GameObject txtCost;
	public Text txtTextCost;
	public GameObject btnBuyW;
	public GameObject btnSelectW;
	public GameObject txtCostW;
	public Text txtTextCostW;
	public Text txtTextMoney;
	public GameObject txtsc;
	public GameObject txtName;
	public GameObject txtscW;
	public GameObject txtNameW;
	public string[] txtNameArray;
	public string[] txtNameWeapons;
	public Slider healthSlider;
	public Slider speedSlider;
	public Slider steerSlider;
	/// <summary>
	/// Holds the saved index of the equipped car; UpdateScreenCar compares against it to show the
	/// already-selected label.
	/// </summary>
	int isc;
	public float[] healthCar;
	public float[] speedCar;
	public float[] steerCar;
	public Slider damageSlider;
	public Slider rangeSlider;
	public Slider reloadSlider;
	public float[] damageWeapon;
	public float[] rangeWeapon;
	public float[] reloadWeapon;
	public int indSelectedWeapon;
	public int selectedWeapon;
	public int countWeapons;
	public GameObject[] fstWeapons;
	public GameObject[] sWeapons;
	public GameObject[] thWeapons;
	public GameObject[] fWeapons;
	public GameObject[] fivesWeapons;
	/// <summary>
	/// Filled by SetWeapons with one row per weapon index, each row holding every model tagged for
	/// that weapon.
	/// </summary>
	public GameObject[][] weapons;
	public MeshRenderer[][] weaponsMesh;
	public Material activeMeshW;
	public Material disableMeshW;
	public float[] carsCosts;
	public float[] weaponsCost;
	public int[] weaponsStatus;
	public GameObject carsStats;
	public GameObject weaponStats;
	public bool cars;
	/// <summary>
	/// Set by SelectCar as the camera's target x; sp is the slide speed in units per second.
	/// </summary>
	public float vx;
	public float sp;
	public float dx = 3;
	float moneyTimer;
	void Awake () {
		
		// Car 0 and weapon 0 are the defaults when nothing is saved.
		isc = PlayerPrefs.HasKey("CurrentCar") ? PlayerPrefs.GetInt("CurrentCar") : 0;
		Car.selectedCar=isc;
		indSelectedCar=isc;
		Car.selectedWeapon = PlayerPrefs.HasKey("CurrentWeapon") ? PlayerPrefs.GetInt("CurrentWeapon") : 0;

		indSelectedWeapon=Car.selectedWeapon;

		// Car 0 is always marked owned, and any nonzero Car{i} value counts as unlocked.
		PlayerPrefs.SetInt("Car0",1);
		txtTextMoney.text= PlayerPrefs.GetInt("SCORES").ToString();
		int ccar=0;
		for (int i=0;i<mcars.Length;i++){
			ccar=(PlayerPrefs.HasKey("Car"+i.ToString())) ? PlayerPrefs.GetInt("Car"+i.ToString()) : 0;

			if (ccar==0){mcars[i].isUnlocked=false;}
			else{mcars[i].isUnlocked=true;}
		}
		
		// Car now references these same arrays, and UpdSlider reads through Car, so these
		// assignments must come before it.
		Car.maxSteer=steerCar;
		Car.maxSpeed=speedCar;
		Car.maxHealth=healthCar;
		UpdSlider();
		SetWeapons();
		UpdWeapons();
		SetCarCost();
		SelectCar(indSelectedCar);
	}

	/// <summary>
	/// Car prices grow 17% per step from 100 and are rounded down to a multiple of 50: 117 becomes
	/// 100, 136.89 becomes 100, 160.16 becomes 150, 187.39 becomes 150, and 219.24 becomes 200.
	/// </summary>
	void SetCarCost(){
		carsCosts = new float[mcars.Length];
		carsCosts[0]=100;

		float[] unroundedCosts = new float[mcars.Length];
		unroundedCosts[0]=100;
		float cost;
		// Rounding is kept out of unroundedCosts so the next step grows from the unrounded cost.
		for(int i=1;i<carsCosts.Length;i++){
			cost=unroundedCosts[i-1]*1.17f;
			unroundedCosts[i]=cost;
			carsCosts[i]=(int) (cost-cost%50);
		}
	}

	/// <summary>
	/// Loads the owned flags weaponST{i}, with missing keys read as 0, and forces weapon 0 owned.
	/// It then groups the tagged models by weapon index and caches their MeshRenderers for material
	/// swaps.
	/// </summary>
	void SetWeapons(){
		//load weapons status
		weaponsStatus = new int[countWeapons];
		for (int i=0;i<countWeapons;i++){
			weaponsStatus[i]=PlayerPrefs.GetInt("weaponST"+i.ToString(),0);
		}
		weaponsStatus[0]=1;

		// FindGameObjectsWithTag returns only active objects, so these models must be active when
		// Awake runs, before UpdWeapons hides any of them.
		fstWeapons = GameObject.FindGameObjectsWithTag("weapon1");
		sWeapons = GameObject.FindGameObjectsWithTag("weapon2");
		thWeapons = GameObject.FindGameObjectsWithTag("weapon3");
		fWeapons = GameObject.FindGameObjectsWithTag("weapon4");
		fivesWeapons = GameObject.FindGameObjectsWithTag("weapon5");

		weapons=new GameObject[countWeapons][];

		weapons[0] = new GameObject[fstWeapons.Length];
		for (int i=0;i<fstWeapons.Length;i++){
			weapons[0][i]=fstWeapons[i];
		}

		weapons[1] = new GameObject[sWeapons.Length];
		for (int i=0;i<sWeapons.Length;i++){
			weapons[1][i]=sWeapons[i];
		}

		weapons[2] = new GameObject[thWeapons.Length];
		for (int i=0;i<thWeapons.Length;i++){
			weapons[2][i]=thWeapons[i];
		}

		weapons[3] = new GameObject[fWeapons.Length];
		for (int i=0;i<fWeapons.Length;i++){
			weapons[3][i]=fWeapons[i];
		}
		weapons[4] = new GameObject[fivesWeapons.Length];
		for (int i=0;i<fivesWeapons.Length;i++){
			weapons[4][i]=fivesWeapons[i];
		}

		weaponsMesh = new MeshRenderer[weapons.Length][];
		for(int i=0;i<weapons.Length;i++){
			weaponsMesh[i]= new MeshRenderer[weapons[i].Length];
			
			for(int j=0;j<weapons[i].Length;j++){
				weaponsMesh[i][j] = weapons[i][j].GetComponent<MeshRenderer>();
			}
		}
	}


	/// <summary>
	/// Marks only car n selected, which starts each MagCar's grow or shrink animation. The camera
	/// target comes from indSelectedCar, which every caller sets to n first. With dx 3, car 0
	/// targets 2, car 1 targets 5 and car 2 targets 8.
	/// </summary>
	void SelectCar(int n){
		for (int i=0;i<mcars.Length;i++){
			mcars[i].selected=false;}
		mcars[n].selected=true;
		vx=indSelectedCar*dx-dx+5;
	}

	/// <summary>
	/// Equips the browsed weapon and saves it as CurrentWeapon; it does not read weaponsStatus.
	/// </summary>
	public void SelectWeapon(){
		Car.selectedWeapon = indSelectedWeapon;
		PlayerPrefs.SetInt("CurrentWeapon",indSelectedWeapon);
	}
	public void StartAnimCam(){
	}

/// <summary>
/// Steps back one car, wrapping from 0 to the last car.
/// </summary>
public void PrevCar(){
		int tmp = indSelectedCar-1;
		if (tmp<0){tmp = mcars.Length-1;}
		indSelectedCar=tmp;
		StartAnimCam();
		SelectCar(indSelectedCar);
		UpdSlider();
	}
	public void UpdSlider(){
		healthSlider.value=Car.maxHealth[indSelectedCar];
		speedSlider.value=Car.maxSpeed[indSelectedCar];
		steerSlider.value=Car.maxSteer[indSelectedCar];
	}
	/// <summary>
	/// Sets the weapon stat sliders and shows only the models of the browsed weapon, hiding all the
	/// others.
	/// </summary>
	public void UpdWeapons(){
		damageSlider.value=damageWeapon[indSelectedWeapon];
		rangeSlider.value=rangeWeapon[indSelectedWeapon];
		reloadSlider.value=reloadWeapon[indSelectedWeapon];
		
		for (int i=0;i<weapons.Length;i++){
			if (i!=indSelectedWeapon){
				for (int j=0;j<weapons[i].Length;j++){
					weapons[i][j].SetActive(false);
				}
			} else {
				for (int j=0;j<weapons[i].Length;j++){
					weapons[i][j].SetActive(true);
				}
			}
		}
		
	}
	/// <summary>
	/// Wraps from countWeapons-1 back to 0.
	/// </summary>
	public void NextWeapon(){
		int tmp = indSelectedWeapon+1;
		if (tmp>=countWeapons){tmp = 0;}
		indSelectedWeapon=tmp;
		UpdWeapons();
	}
	public void Next(){
		if (cars){
			NextCar();
		} else{NextWeapon();}
		
	}
	public void Prev(){
		if (cars){
			PrevCar();
		} else{PrevWeapon();}
	}
	/// <summary>
	/// Switches modes by showing the matching stats panel, giving the active group its active
	/// material and the other group its disabled material.
	/// </summary>
	public void SelectStats(bool on){
		cars=on;
		if (cars){
			weaponStats.SetActive(false);
			carsStats.SetActive(true);
			for(int i=0;i<weaponsMesh.Length;i++){
				for(int j=0;j<weaponsMesh[i].Length;j++){
					weaponsMesh[i][j].material = disableMeshW;
				}
			}
			for(int i=0;i<carsMesh.Length;i++){
					carsMesh[i].material = activeMeshC;
			}
			// UpdateScreenCar turns the name label back on, with fresh text, once the camera has
			// settled.
			txtName.SetActive(false);
		} else {
			weaponStats.SetActive(true);
			carsStats.SetActive(false);
			for(int i=0;i<weaponsMesh.Length;i++){
				for(int j=0;j<weaponsMesh[i].Length;j++){
					weaponsMesh[i][j].material = activeMeshW;
				}
			}
			for(int i=0;i<carsMesh.Length;i++){
				carsMesh[i].material = disableMeshC;
			}
		}
	}
	public void PrevWeapon(){
		int tmp = indSelectedWeapon-1;
		if (tmp<0){tmp = (countWeapons-1);}
		indSelectedWeapon=tmp;
		UpdWeapons();
	}
	public void NextCar(){
		int tmp = indSelectedCar+1;
		if (tmp>=mcars.Length){tmp = 0;}
		indSelectedCar=tmp;
		UpdSlider();
		SelectCar(indSelectedCar);
	}

	/// <summary>
	/// Buys the browsed car only if SCORES covers its price. It calls GBNHZshow.Instance.ShowNow
	/// and passes "Buy Item" with the car name to LANRIDORFlurry, then deducts the price and saves
	/// Car{i}=1. It then swaps Buy for Select and equips the car straight away.
	/// </summary>
	public void fbtnBuy(){
		if (PlayerPrefs.GetInt("SCORES")>=carsCosts[indSelectedCar]){
						
			GBNHZshow.Instance.ShowNow ();      
							LANRIDORFlurry.Instance.pSetEventKeyVal ("Buy Item", txtNameArray[indSelectedCar]);
			
			// For example, a balance of 250 and a price of 150 leaves 100; the int cast is exact
			// because SetCarCost stores whole multiples of 50.
			PlayerPrefs.SetInt("SCORES",PlayerPrefs.GetInt("SCORES")-((int) carsCosts[indSelectedCar]));
			mcars[indSelectedCar].isUnlocked=true;
			PlayerPrefs.SetInt("Car"+(indSelectedCar).ToString(),1);
			txtTextMoney.text= PlayerPrefs.GetInt("SCORES").ToString();
			btnSelect.SetActive(true);
			btnBuy.SetActive(false);
			txtCost.SetActive(false);
			// After this call isc matches the browsed car, so UpdateScreenCar shows the selected
			// label on the next settled frame.
			fbtnSelect();
		}		
	}

	/// <summary>
	/// Follows the same flow as fbtnBuy for the browsed weapon, and also marks weaponsStatus so
	/// UpdateScreenWeapon stops offering the purchase.
	/// </summary>
	public void BuyWeapon(){
		if (PlayerPrefs.GetInt("SCORES")>=weaponsCost[indSelectedWeapon]){
			
						GBNHZshow.Instance.ShowNow ();      
							LANRIDORFlurry.Instance.pSetEventKeyVal ("Buy Item", txtNameWeapons[indSelectedWeapon]);
			
			PlayerPrefs.SetInt("SCORES",PlayerPrefs.GetInt("SCORES")-((int) weaponsCost[indSelectedWeapon]));
			weaponsStatus[indSelectedWeapon]=1;
			PlayerPrefs.SetInt("weaponST"+(indSelectedWeapon).ToString(),1);
			txtTextMoney.text= PlayerPrefs.GetInt("SCORES").ToString();
			btnSelectW.SetActive(true);
			btnBuyW.SetActive(false);
			txtCostW.SetActive(false);
			SelectWeapon();
		}		
	}
	

	/// <summary>
	/// Equips the browsed car, saves it as CurrentCar, reloads isc from the saved value and plays
	/// the sound on the object named SndCoin, which has to be in the scene.
	/// </summary>
	public void fbtnSelect(){
		Car.selectedCar=indSelectedCar;
		PlayerPrefs.SetInt("CurrentCar",indSelectedCar);
		isc = PlayerPrefs.GetInt("CurrentCar");
		GameObject.Find("SndCoin").GetComponent<AudioSource>().Play();
	}

	public void Select(){
		if (cars){
			fbtnSelect();
		} else {
			SelectWeapon();
		}
	}
	public void Buy(){
		if (cars){
			fbtnBuy();
		} else{
			BuyWeapon();
		}
	}
	/// <summary>
	/// Has three states: owned and equipped shows only the selected label, owned but not equipped
	/// shows Select, and locked shows Buy with the integer price.
	/// </summary>
	public void UpdateScreenCar(){
		txtsc.SetActive(false);
		// The name text is written only when the label turns back on after Update or SelectStats
		// hid it.
		if (!txtName.activeSelf){
			txtName.SetActive(true);
			txtName.GetComponent<Text>().text = txtNameArray[indSelectedCar];
		}
		if (mcars[indSelectedCar].isUnlocked){
			if (btnBuy.activeSelf){btnBuy.SetActive(false);}
			if (txtCost.activeSelf){txtCost.SetActive(false);}
			if (!btnSelect.activeSelf){btnSelect.SetActive(true);}
			if (indSelectedCar==isc){
				btnBuy.SetActive(false);
				txtCost.SetActive(false);
				btnSelect.SetActive(false);
				txtsc.SetActive(true);
			} else{txtsc.SetActive(false);}
			
		} else {
			txtTextCost.text  = ((int)carsCosts[indSelectedCar]).ToString();
			if (!btnBuy.activeSelf){btnBuy.SetActive(true);}
			if (!txtCost.activeSelf){txtCost.SetActive(true);}
			if (btnSelect.activeSelf){btnSelect.SetActive(false);}
		}
	}
	
	/// <summary>
	/// Uses the same three states for weapons, with weaponsStatus deciding ownership and
	/// Car.selectedWeapon the equipped one; the name is rewritten on every call.
	/// </summary>
	public void UpdateScreenWeapon(){
		txtscW.SetActive(false);
		txtNameW.GetComponent<Text>().text = txtNameWeapons[indSelectedWeapon];
		if (weaponsStatus[indSelectedWeapon]==1){
			if (btnBuyW.activeSelf){btnBuyW.SetActive(false);}
			if (txtCostW.activeSelf){txtCostW.SetActive(false);}
			if (!btnSelectW.activeSelf){btnSelectW.SetActive(true);}
			if (indSelectedWeapon==Car.selectedWeapon){
				btnBuyW.SetActive(false);
				txtCostW.SetActive(false);
				btnSelectW.SetActive(false);
				txtscW.SetActive(true);
			} else{txtscW.SetActive(false);}
			
		} else {
			txtTextCostW.text  = weaponsCost[indSelectedWeapon].ToString();
			if (!btnBuyW.activeSelf){btnBuyW.SetActive(true);}
			if (!txtCostW.activeSelf){txtCostW.SetActive(true);}
			if (btnSelectW.activeSelf){btnSelectW.SetActive(false);}
			if (txtscW.activeSelf){txtscW.SetActive(false);}
		}
	}
	
	/// <summary>
	/// Adds 500 to SCORES; the label picks up the change within about 1.1 seconds through Update.
	/// </summary>
	public void GiveMeSomeMoney(){
		PlayerPrefs.SetInt("SCORES",PlayerPrefs.GetInt("SCORES")+500);
	}
	// Update is called once per frame
	void Update () {
		// Keys 1 and 2 browse cars whatever mode the cars flag is in.
		if (Input.GetKeyDown(KeyCode.Alpha1)){
			PrevCar();
		}
		else if (Input.GetKeyDown(KeyCode.Alpha2)){NextCar();}
			
		// Unscaled time keeps the balance refreshing even when Time.timeScale is 0.
		moneyTimer+=Time.unscaledDeltaTime;
		if (moneyTimer>1.1f){
			moneyTimer=0;
			txtTextMoney.text= PlayerPrefs.GetInt("SCORES").ToString();
		}
		
		if (Input.GetKeyDown(KeyCode.P)){
			PlayerPrefs.SetInt("SCORES",PlayerPrefs.GetInt("SCORES")+500);
		}
		// While the camera is more than 1 unit from vx, it moves sp*deltaTime toward vx each frame
		// and the car buttons stay hidden, so it can stop up to 1 unit short. For example, at sp 6
		// the camera needs about one second to move from x 2 toward a target of 8.
		if ((Mathf.Abs (cameraMag.position.x-vx))>1){
			if (txtName.activeSelf){txtName.SetActive(false);}
			if (cameraMag.position.x<vx){cameraMag.position+= new Vector3(sp*Time.deltaTime,0,0);}
			else if (cameraMag.position.x>vx){cameraMag.position-= new Vector3(sp*Time.deltaTime,0,0);}
			if (btnBuy.activeSelf){btnBuy.SetActive(false);}
			if (txtCost.activeSelf){txtCost.SetActive(false);}
			if (btnSelect.activeSelf){btnSelect.SetActive(false);}
			if (txtsc.activeSelf){txtsc.SetActive(false);}
		} else {UpdateScreenCar();UpdateScreenWeapon();}
	}
}
