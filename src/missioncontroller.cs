using UnityEngine;

public class missioncontroller : MonoBehaviour {
    public Component[] mission;
    public Component[] missionStart;


    // Use this for initialization
    void Start ()
    {
        // Entry 0 is this transform itself, so the loops start at 1.
        missionStart = GetComponentsInChildren<Transform>();

    }

    public void HideOther(GameObject target)
    {
        // Only active children are listed, so ShowAll's bound depends on what was active at
        // HideOther.
        mission = GetComponentsInChildren<Transform>();
        for (int i = 1; i < mission.Length; i++)
        {
            if (mission[i].gameObject.GetInstanceID()!=target.GetInstanceID())
            {
                mission[i].gameObject.SetActive(false);

            }
        }





    }

    public void ShowAll()
    {
        // Takes its bound from mission, which is filled by HideOther, and stops one short of the
        // last entry.
        for (int i = 1; i < mission.Length-1; i++)
        {
            if (missionStart[i] != null)
            {


                missionStart[i].gameObject.SetActive(true);
            }
        }





    }


    // Update is called once per frame
    void Update () {
	
	}
}
