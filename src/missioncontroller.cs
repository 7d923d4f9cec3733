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
        // Only active children are listed; ShowAll walks missionStart, every child taken at Start.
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
        // Shows every child taken at Start that still exists.
        for (int i = 1; i < missionStart.Length; i++)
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
