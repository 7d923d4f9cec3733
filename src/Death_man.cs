/*
 * Kills a pedestrian when its Player health falls below zero or when a trigger contact comes from
 * Car_player1, a "collider" tag or a "car" tag. Only a "car" contact costs 5 score. DeathAction
 * leaves blood chosen by the woman flag and a randomly tilted ragdoll wearing the same material,
 * then destroys man.
 */
using UnityEngine;

public class Death_man : MonoBehaviour
{
    public Ai_Man ai_Man;
    public GameObject man;
    public bool woman;
    public GameObject BotRagDoll;
    public SkinnedMeshRenderer meshObj;
    public Player player;

    public aim sanar;
    public Control cc;
    void Start ()
    {
        meshObj = GetComponentInChildren<SkinnedMeshRenderer>();
        player = GetComponent<Player>();
        cc = FindObjectOfType<Control>();
    }
	
	// Update is called once per frame
	void Update ()
    {
		if(player.health < 0)
        {
            DeathAction();
        }
	}

    void DeathAction()
    {
        if (woman)
        {
            GameObject blood = (GameObject)Instantiate(Resources.Load("Blood_woman", typeof(GameObject)));
            blood.transform.position = new Vector3(transform.position.x, transform.position.y + 0.8f, transform.position.z);
        }
        else
        {
            GameObject blood = (GameObject)Instantiate(Resources.Load("Blood_man", typeof(GameObject)));
            blood.transform.position = new Vector3(transform.position.x, transform.position.y + 0.8f, transform.position.z);
        }

        
        // Zeroes the res_Man.man entry at ai_Man.i before man is destroyed.
        ai_Man.res_Man.man[ai_Man.i] = 0;

        // The ragdoll faces 180 degrees with up to 5 degrees of random tilt on the other two axes.
        GameObject rag = Instantiate(BotRagDoll, transform.position, Quaternion.Euler(new Vector3(Random.Range(-5f, 5f), 180f, Random.Range(-5f, 5f))));
        rag.GetComponent<MaterialChanger>().ChangeMaterial(meshObj.material);
        Destroy(man);
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.name == "Car_player1" || other.tag == "collider")
            DeathAction();

        if(other.tag == "car")
        {
            cc.UpdateScore(-5);
            DeathAction();
        }

    }


}
