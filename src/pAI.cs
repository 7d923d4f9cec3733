/*
 * An enemy that chases the current player with a NavMeshAgent. Awake sets its health from
 * FinderForPlayer.Instance.enemyPower and sometimes makes it a boss. Update re-targets the player,
 * removes the enemy when it is far away and runs Death at zero health. A collision with the player
 * damages both sides and pauses the chase. Death pays a reward, leaves a ragdoll and counts the
 * kill. OnDestroy lowers the spawn counter.
 */
using UnityEngine;

public class pAI : MonoBehaviour
{
    public GameObject fire, fire2, txtScore, explotion, ragdoll;

    [Header("Характеристики")]
    public float health, maxHealth;
    public float damageOnHit;
    public float damageStayCar;
    
    public float speed;
    public int reward;

    public Material[] mainMaterial;
    public SkinnedMeshRenderer render;

    AudioSource sndDamage;

    bool isBos;
    void Awake()
    {
        // The power is scaled and truncated; for example, enemyPower 2.5 gives 100 + 25 = 125,
        // which becomes 625 for a boss.
        maxHealth = 100 + (int)(FinderForPlayer.Instance.enemyPower * 10);
        // Five of the hundred possible values pass, so about one enemy in twenty becomes a boss,
        // with double size and speed, four times the hit damage, and five times the health and
        // reward.
        if (Random.Range(0, 100) < 5)
        {
            isBos = true;
           transform.localScale *= 2;
            damageOnHit *= 4;
            maxHealth *= 5;
            speed *= 2;
            reward *= 5;
        }

        health = maxHealth;

        t = Random.Range(0, 10);
        trpl = FinderForPlayer.Instance.curplayer.transform;
        pl = FinderForPlayer.Instance.curplayer;
        agent = GetComponent<UnityEngine.NavMeshAgent>();
        sndDamage = GameObject.Find("sndDamage").GetComponent<AudioSource>();
        rg = GetComponent<Rigidbody>();

        render.material = mainMaterial[Random.Range(0,mainMaterial.Length)];
    }

    UnityEngine.NavMeshAgent agent;
    Transform trpl;
    Rigidbody rg;
    int t;
    float ft;
    pPlayer pl;

    void Update()
    {
        if (Time.timeScale > 0)
        {
            if (health <= 0)
            {
                Death();
            }

            float dist = Vector3.Distance(transform.position, trpl.position);

            // damage becomes true only in Death, so a dying enemy stops chasing and is not
            // destroyed again for distance.
            if (!damage)
            {
                // ft counts down after a hit sets it to 2. While it stays above 0, the agent
                // remains disabled; afterwards it is re-enabled and re-targeted every frame,
                // because ft is held at 0.
                ft -= Time.deltaTime;
                if (ft < 0)
                {
                    if (!agent.enabled)
                    {
                        agent.enabled = true;
                    }
                    agent.SetDestination(trpl.position);
                    ft = 0;
                    agent.speed = speed;
                    agent.angularSpeed = 500;
                }

                // An enemy more than 200 units from the player is removed, and OnDestroy still
                // lowers the spawn count.
                if (Vector3.Distance(trpl.position, transform.position) > 200)
                {
                    Destroy(gameObject);
                }
            }
        }
        else
        {
            // With time paused, the agent is stopped; its speed comes back from speed the next
            // time ft runs out.
            agent.speed = 0;
        }
    }

    void OnDestroy()
    {
        // This runs for both Death and the distance removal, so the count drops exactly once per
        // enemy.
        pSpawns.Instance.currentBotOnScene--;
    }


    bool damage;

    public void Death()
    {
        damage = true;
        pl.camExpEffect = 1;
        // The int overload excludes the upper bound, so a reward of 10 pays 6 to 9 and a boss
        // reward of 50 pays 26 to 49.
        pl.scores += Random.Range(reward/2+1,reward);
        GameObject corpse = Instantiate(ragdoll, transform.position, Quaternion.identity) as GameObject;
        corpse.GetComponent<MaterialChanger>().ChangeMaterial(render.material);

        if (isBos)
        {
            corpse.transform.localScale *= 2;
        }

        FinderForPlayer.Instance.currentKills++;
        FinderForPlayer.Instance.CheckWin();
        Destroy(gameObject);
    }

    float ct;

    void OnCollisionEnter(Collision col)
    {
        if (!damage)
        if (col.gameObject.CompareTag("Player"))
        {
            // After a hit ft is 2, so the next hit can land only after 1.5 seconds have passed.
            if (ft < 0.5f)
            {
                // Armor at or below 1 becomes 1, so the full hit reaches health and the divisor is
                // never zero; damage is divided by armor, then armor is reduced by the full hit.
                if (pl.armor <= 1) pl.armor = 1;
                pl.health -= damageOnHit / pl.armor;
                pl.armor -= damageOnHit;

                // The player takes extra damage when its car moves slower than 10.
                if (pl.rb.velocity.magnitude < 10)
                {
                    pl.health -= damageStayCar;
                }
                ft = 2;
                agent.speed = 0;

                agent.angularSpeed = 0;
                if (!isBos)
                {
                    // A normal enemy loses half its maximum health per hit, so the second hit
                    // brings it to 0 and Death runs on the next Update; a boss takes no damage
                    // from collisions.
                    health -= 0.5f * maxHealth;
                }
                agent.enabled = false;
                // The enemy is knocked along the player's direction of travel at twice the car's
                // velocity.
                rg.velocity = pl.rb.velocity * 2;
            }
        }
    }

    float tdestroy;
}
