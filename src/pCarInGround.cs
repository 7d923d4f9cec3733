/*
 * Sets inGround to true on entering or staying in any trigger, and to false on any exit, even
 * while other triggers still overlap.
 */
using UnityEngine;

public class pCarInGround : MonoBehaviour 
{
    public bool inGround;

    void OnTriggerEnter(Collider col)
    {
        inGround = true;
    }

    void OnTriggerStay(Collider col)
    {
        if (col.gameObject != null)
        {
            inGround = true;
        }
    }

    void OnTriggerExit(Collider col)
    {
        inGround = false;
    }
}
