/*
 * Weapon shop for seven weapon slots. Open copies the player's money and spare magazine counts
 * from the FPSController object into money and mags, and Buy spends that local money and writes it
 * back. SaveShopPrefs stores mags per location under keys w1 to w7 followed by the location
 * number, reloads empty weapons and refreshes the player's HUD. Every array is indexed by weapon
 * slot and read up to index 6.
 */
using UnityEngine;
using UnityEngine.UI;
public class Shop : MonoBehaviour {
	public string[] weaponName;
	public Image[] btnImg;
	public Text[] btnTxt;
	public Text[] btnTxt1;
	public Text[] btnTxt2;

	public int[] mags;
	public int[] price;
	/// <summary>
	/// Local copy of the player's money, set by Open; Buy writes it back to PlayerController.
	/// </summary>
	public int money;

	public void Open(){
		WeaponController wc=GameObject.Find("FPSController").GetComponent<WeaponController>();
		money=GameObject.Find("FPSController").GetComponent<PlayerController>().money;
		
		mags[0]=wc.weapons[0].bulletsMag;
		mags[1]=wc.weapons[1].bulletsMag;
		mags[2]=wc.weapons[2].bulletsMag;
		mags[3]=wc.weapons[3].bulletsMag;
		mags[4]=wc.weapons[4].bulletsMag;
		mags[5]=wc.weapons[5].bulletsMag;
		mags[6]=wc.weapons[6].bulletsMag;
		
		UpdateBtn(0);
		UpdateBtn(1);
		UpdateBtn(2);
		UpdateBtn(3);
		UpdateBtn(4);
		UpdateBtn(5);
		UpdateBtn(6);
	}
	
	public void GetShopPrefs(){
		int currentLocation=PlayerPrefs.GetInt("Location",0);
		mags[0]=PlayerPrefs.GetInt("w1"+currentLocation);
		mags[1]=PlayerPrefs.GetInt("w2"+currentLocation);
		mags[2]=PlayerPrefs.GetInt("w3"+currentLocation);
		mags[3]=PlayerPrefs.GetInt("w4"+currentLocation);
		mags[4]=PlayerPrefs.GetInt("w5"+currentLocation);
		mags[5]=PlayerPrefs.GetInt("w6"+currentLocation);
		mags[6]=PlayerPrefs.GetInt("w7"+currentLocation);
	}
	
	public void SaveShopPrefs(){
		
		int currentLocation=PlayerPrefs.GetInt("Location",0);
		PlayerPrefs.SetInt("w1"+currentLocation,mags[0]);
		PlayerPrefs.SetInt("w2"+currentLocation,mags[1]);
		PlayerPrefs.SetInt("w3"+currentLocation,mags[2]);
		PlayerPrefs.SetInt("w4"+currentLocation,mags[3]);
		PlayerPrefs.SetInt("w5"+currentLocation,mags[4]);
		PlayerPrefs.SetInt("w6"+currentLocation,mags[5]);
		PlayerPrefs.SetInt("w7"+currentLocation,mags[6]);
		
		WeaponController wc=GameObject.Find("FPSController").GetComponent<WeaponController>();
		
		for(int i=0;i<7;i++){
			if(wc.weapons[i].bulletsInMag==0)
				if(wc.weapons[i])
					wc.weapons[i].WeaponRechargeNow();
		}

		
		GameObject.Find("FPSController").GetComponent<PlayerController>().StartCoroutine("UpdateWGUIALL");
		GameObject.Find("FPSController").GetComponent<PlayerController>().UpdateScore();
	}
	
	public void Buy(int id){
		if(money>=price[id])
		{
			WeaponController wc=GameObject.Find("FPSController").GetComponent<WeaponController>();
			
			// A purchase also refills the current magazine to full.
			if(wc.weapons[id].bulletsInMag<wc.weapons[id].bulletsMagSize)
				wc.weapons[id].bulletsInMag=wc.weapons[id].bulletsMagSize;
			
			mags[id]++;
			money-=price[id];
			
			GameObject.Find("FPSController").GetComponent<PlayerController>().money=money;
		
			GameObject.Find("FPSController").GetComponent<PlayerController>().UpdateWGUI();
			
			UpdateBtn(id);
			
			// The weapon's spare count is taken from mags, so mags must hold the current count, as
			// Open loads it.
			wc.weapons[id].bulletsMag=mags[id];
			wc.weapons[id].canFire=true;
		}
	}
	
	/// <summary>
	/// Labels turn white when the item is affordable and reddish otherwise; only the button passed
	/// in is recoloured.
	/// </summary>
	private void UpdateBtn(int id){
		
		btnTxt[id].text=weaponName[id];
		btnTxt1[id].text=weaponName[id];
		btnTxt2[id].text=mags[id].ToString();
		Debug.Log (money);
		if(money>=price[id]){
			btnTxt[id].color=new Color(1f,1f,1f);
			btnTxt1[id].color=new Color(1f,1f,1f);
			
		}else{
			btnTxt[id].color=new Color(0.75f,0.25f,0.25f);
			btnTxt1[id].color=new Color(0.75f,0.25f,0.25f);
		}
	}
}
