/*
 * Each frame shows b1 and b2 while g1 or g2 is active and hides them otherwise; invert swaps this.
 * SetActive is called only when the state actually changes.
 */
using UnityEngine;

public class ShowHideBtn : MonoBehaviour {
	public GameObject  g1;
	public GameObject g2;
	public GameObject  b1;
	public GameObject b2;
	public bool invert;
	void Update () {
		if(!invert){
			if(g1.activeSelf==true || g2.activeSelf==true)
			{
				if(b1.activeSelf==false)
					b1.SetActive(true);
				if(b2.activeSelf==false)
					b2.SetActive(true);
			}else{
				if(b1.activeSelf==true)
					b1.SetActive(false);
				if(b2.activeSelf==true)
					b2.SetActive(false);
			}
		}else{
			if(g1.activeSelf==true || g2.activeSelf==true)
			{
				if(b1.activeSelf==true)
					b1.SetActive(false);
				if(b2.activeSelf==true)
					b2.SetActive(false);
			}else{
				if(b1.activeSelf==false)
					b1.SetActive(true);
				if(b2.activeSelf==false)
					b2.SetActive(true);
			}
		}
			
	}
}
