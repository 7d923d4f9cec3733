/*
 * Holds the UI references for one level button: its star images, label, image and number.
 */
using UnityEngine;
using UnityEngine.UI;

public class LvlBtn : MonoBehaviour {

	public Image[] stars;
	public Text lvltext;		
	public Image curImage;
	public int number;

}
