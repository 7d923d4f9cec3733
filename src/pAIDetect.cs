/*
 * Sets on for any pSpawn whose Spawn-tagged collider this object's trigger enters.
 */
using UnityEngine;

public class pAIDetect : MonoBehaviour 
{
    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("Spawn"))
        {
            col.gameObject.GetComponent<pSpawn>().on = true;
        }
    }
}
