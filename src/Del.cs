/*
 * Destroys its GameObject on the 101st FixedUpdate, so its lifetime counts physics steps rather
 * than seconds.
 */
using UnityEngine;

public class Del : MonoBehaviour
{
    int t;
	// Use this for initialization
	void Start ()
    {
        t = 0;
    }
	

	void FixedUpdate ()
    {
        t++;
        if(t > 100)
        {
            Destroy(gameObject);
        }
    }
}
