/*
 * Keeps a car's health, starting at 500. Each trigger contact with anything outside a list of
 * names costs 1 health and plays the hit sound, and entering water sets it to 0 and ends the
 * round. Below 200 health a fire effect is attached once. If this car's name matches
 * Control.name_car, health drives life_bar, and dropping below zero explodes the car, freezes time
 * and shows the end menu.
 */
using UnityEngine;

public class Damage_car : MonoBehaviour
{
    public int health;
    public Control control;

    public Cameras cameras;

    public AudioClip hit;
    public AudioSource damage_audio;

    bool oneshot;

	// Use this for initialization
	void Start ()
    {
        health = 500;
        cameras = GetComponent<Cameras>();
        control = FindObjectOfType<Control>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (health < 200)
        {
            if (!oneshot)
            {
                GameObject fire = Instantiate(Resources.Load("fx_fire"), transform.position + new Vector3(0, 0, 2), Quaternion.identity) as GameObject;
                fire.transform.parent = transform;


            }
            // oneshot keeps the fire effect from being spawned again on later frames.
            oneshot = true;
            
        }

        if(control.name_car == cameras.name_car)
        {
            // The bar width is health out of 500. For example, 250 health gives 0.5.
            control.life_bar.transform.localScale = new Vector3(health/500f, 0.5f, 1);
            if (health < 0)
            {
                // The end menu is active after the first explosion, so this guard keeps it from
                // repeating every frame. It also skips the explosion during a replay or quit.
                if (!control.Replay && !control.Quit && !control.end_menu.activeSelf)
                {
                    GameObject explosion = (GameObject)Instantiate(Resources.Load("Explosion", typeof(GameObject)));

                    explosion.transform.position = transform.position;
                    control.Pause = true;

                    Time.timeScale = 0f;

                    control.end_menu.SetActive(true);

                    FindObjectOfType<GameController>()?.Replay();

                }
                   

            }
        }
        


    }

    void OnTriggerEnter(Collider other)
    {
        if(other.name == "Water")
        {
            health = 0;

            GameObject explosion = (GameObject)Instantiate(Resources.Load("Explosion", typeof(GameObject)));

            explosion.transform.position = transform.position;
            
            control.Pause = true;

            Time.timeScale = 0f;

            control.end_menu.SetActive(true);


        }

        // Water is not in this list, so a water hit also takes 1 off, leaving health at -1. Update
        // then sees the end menu already open and adds no second explosion.
        if (other.name != "road" && other.name != "Terrain_land" && other.name != "point_man" && other.name != "point_car" && other.name != "res_man" && other.name != "res_car"
            && other.name != "Car_detected" && other.name != "ai_man")
        {
            health--;
            damage_audio.PlayOneShot(hit);
        }

    }


}
