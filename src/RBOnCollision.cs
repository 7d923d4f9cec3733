/*
 * Scores once for this object: the first collision with a Player-tagged object sets b, spawns
 * txtScore here if it is assigned, and adds one to the current car's pPlayer scores. Later hits
 * are ignored.
 */
using UnityEngine;

public class RBOnCollision : MonoBehaviour
{
    public GameObject txtScore;
    pPlayer ppl;
    Rigidbody rb;

    void Start()
    {
        // The car is found by name; for example, CurrentCar 2 looks for "PlayerCar2".
        ppl = GameObject.Find("PlayerCar" + PlayerPrefs.GetInt("CurrentCar").ToString()).GetComponent<pPlayer>();
        rb = GetComponent<Rigidbody>();
        rb.mass = 10;
    }

    bool b;
    void OnCollisionEnter(Collision col)
    {
        if (!b)
            if (col.gameObject.CompareTag("Player"))
            {
                b = true;
                if (txtScore != null)
                {
                    Instantiate(txtScore, transform.position, Quaternion.identity);
                }
                ppl.scores++;
            }
    }
}
