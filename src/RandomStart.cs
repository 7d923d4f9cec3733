/*
 * Awake gathers every StartPoint-tagged object. Start then moves the current car onto one of them,
 * picked at random.
 */
using UnityEngine;

public class RandomStart : MonoBehaviour {
    GameObject[] trs;
    void Awake()
    {
        trs = GameObject.FindGameObjectsWithTag("StartPoint");
    }
    void Start()
    {
        // Random.Range with int arguments excludes the upper bound, so the index stays inside trs.
        GameObject.Find("PlayerCar" + PlayerPrefs.GetInt("CurrentCar")).transform.position = trs[Random.Range(0,trs.Length)].transform.position; 
    }

    	
}
