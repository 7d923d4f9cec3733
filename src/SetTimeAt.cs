/*
 * Sets Time.timeScale back to 1 when this object wakes, so time runs at normal speed.
 */
using UnityEngine;

public class SetTimeAt : MonoBehaviour {
    void Awake()
    {
        Time.timeScale = 1;

    }

    	
}
