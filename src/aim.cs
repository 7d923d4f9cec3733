/*
 * Trigger volume that keeps a list of the bot and car objects currently inside it. Enter adds an
 * object only if the list does not hold it yet, comparing instance IDs, and Exit removes it.
 * Weapon reads this list to pick the player's target.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class aim : MonoBehaviour
{

    public List<GameObject> enemy;
    bool haveone;


    void OnTriggerEnter(Collider other)
    {

        if (other.tag == "bot" || other.tag == "tagcar")
        {
            Debug.Log("Findone");
            haveone = false;
            // Scans the whole list so an object whose enter event arrives again is still listed
            // only once.
            for (int i = 0; i < enemy.Count; i++)
            {
                if (enemy[i].gameObject.GetInstanceID() == other.gameObject.GetInstanceID())
                {

                    haveone = true;



                }

            }
            if (haveone == false)
            {
                enemy.Add(other.gameObject);



            }




        }
    }



    /// <summary>
    /// Removes the first matching entry. Objects destroyed while inside the trigger stay in the
    /// list until the player's next shot drops them.
    /// </summary>
    void OnTriggerExit(Collider other)
    {

        if (other.tag == "bot" || other.tag == "tagcar")
        {
            Debug.Log("Exit");
            for (int i = 0; i < enemy.Count; i++)
            {
                if (enemy[i].gameObject.GetInstanceID() == other.gameObject.GetInstanceID())
                {



                    enemy.RemoveAt(i);
                    break;


                }


            }





        }

    }
}
