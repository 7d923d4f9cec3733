/*
 * Steers a NavMesh agent car between waypoints. Start faces the car toward the preset target and
 * sends the agent there. Each trigger named "point_car" picks one of that point's next points at
 * random as the new destination. A trigger named "collider" takes 3 health, and touching
 * "Car_player" lowers the Control score by 5.
 */
using UnityEngine;

public class Ai_Car : MonoBehaviour {

	public Res_Car res_Car;
	public int i;
	public float speedMove = 0.1f;
	public float speedRotation;
	private float lifeDistance = 40f;
	public GameObject car;

	public Vector3 target;
	public Vector3 target2;
	public float health;
	public bool cop;
	public AudioSource migalka_sound;
	public GameObject migalka_red;
	public GameObject migalka_blue;
	private int migalka_t;
	public Control cc;
	private bool oneshot;
	public NavMeshAgent agent;

	public float tt;

	// Use this for initialization
	void Start (){
		cc = FindObjectOfType<Control>();

		agent =GetComponent<NavMeshAgent>();
		health = 150f;
		speedRotation = 0.1f;
		// Both bounds are 0.2, so speedMove is always 0.2.
		speedMove = Random.Range(0.2f, 0.2f);
		lifeDistance = 90f;
		transform.LookAt (target);
		agent.SetDestination (target);
	}
	void FixedUpdate (){
		
	}
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter(Collider other){
		if (other.name == "point_car") {
			Point_car point = other.GetComponent<Point_car> ();
			// The int overload of Random.Range excludes its upper bound, so any index of next from
			// 0 to next.Length-1 can be chosen.
			int next_number = Random.Range (0, point.next.Length);
			target = point.next[next_number].transform.position;
			target2 = target;
			agent.SetDestination (target2);
		}
		if (other.name == "collider") {
			health -= 3;
		}
		if (other.name == "Car_player"){

			cc.UpdateScore (-5);
		}
	} 
}
