/*
 * Moves a pedestrian forward with a CharacterController. On entering a "point_man" trigger, it may
 * turn toward that point and walk there until it is within targetDistance. Once it is farther than
 * lifeDistance from res_Man, it frees its slot i in res_Man.man and destroys itself.
 */
using UnityEngine;

public class Ai_Man : MonoBehaviour {

	public Res_Man res_Man;
	public int i;
	private CharacterController controller;
	private Animator animator;
	private Animation anim;
	private bool move;
	private Vector3 target;
	public float speedMove = 0.1f;
	private float targetDistance = 2f;
	private float lifeDistance = 40f;

	// Use this for initialization
	void Start (){
		target = Vector3.zero;
		move = false;
		animator=GetComponent<Animator> ();
		controller = GetComponent<CharacterController> ();
		speedMove = Random.Range(0.02f, 0.05f);
		targetDistance = 2f;
		lifeDistance = 40f;
	}
	
	// Update is called once per frame
	void Update () {
		// Time.timeScale % 100 equals 1 only for scales such as 1 or 101, so a paused game (scale
		// 0) skips movement, animation and the despawn check.
		if ((Time.timeScale % 100) == 1f) {
			Vector3 range;
			float distance;
			if (move) {
				range = target - transform.position;
				distance = range.magnitude;
				// Within 3 units of the target the man slows to 0.01; otherwise a new random speed
				// is drawn every frame.
				if (distance < 3f) {
					speedMove = 0.01f;
				} else {
					speedMove = Random.Range (0.02f, 0.05f);
				}
				if (distance < targetDistance) {
					move = false;
					animator.SetFloat ("Speed_f", 0f);
				} else {
					transform.LookAt (target);
					controller.Move (transform.forward * speedMove);
					animator.SetFloat ("Speed_f", 0.2f);
				}



			} else {
				controller.Move (transform.forward * speedMove);
				animator.SetFloat ("Speed_f", 0.2f);
			}
			// The despawn distance is measured to the res_Man object, not to the target.
			range = res_Man.transform.position - transform.position;
			distance = range.magnitude;
			if (distance > lifeDistance) {
				res_Man.man[i] = 0;
				Destroy (gameObject);
			}
		}
	}

	void OnTriggerEnter(Collider other){
		if (!move) {
			if (other.name == "point_man") {
				Vector3 range = other.transform.position - transform.position;
				float distance = range.magnitude;
				// FloorToInt of Random.Range(0f, 10f) gives 0 to 9, so about one entry in ten is
				// accepted, and only if the point is more than targetDistance + 1 (3 units) away.
				if ((distance > (targetDistance + 1f))&&(Mathf.FloorToInt(Random.Range(0f,10f))==5)) {
					// Keeping the man's own height means LookAt turns him without tilting.
					target = new Vector3 (other.transform.position.x, transform.position.y, other.transform.position.z);
					move = true;
				}
			}
		}
	}
}
