/*
 * Moves a CharacterController from the cross-platform joystick each physics step, easing the move
 * toward the input and facing the raw input direction. jump() sets a flag that lifts the
 * controller for a limited time, after which gravity builds until it lands; Water triggers slow
 * it.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class playerControl : MonoBehaviour {
	
	private CharacterController controller;
	public float speed = 10.0f;
	public float roatSpeed = 10.0f;
	private Vector3 moveDirection = Vector3.zero;
	private Vector3 moveDirectionFake = Vector3.zero;
	private Quaternion playerRot = new Quaternion();
	private float joyXsin ;
	private float joyYsin ;
	private int focusY;
	public bool needjump;
	
	public Vector2 movement;
	public Vector2 oldMove;

	void Start()
	{
		controller = GetComponent<CharacterController>();
		landSpeed = speed;
	}
	public void UpdateStats()
	{}
	
	private float vSpeed = 0;
	private float landSpeed;
	private float jumptimer = 1.5f;
 	private float gravity = 1f;
	void Update(){ }
	void FixedUpdate()
	{
		UpdateMove ();
	}
	void UpdateMove () {

		movement = new Vector2 (CrossPlatformInputManager.GetAxis("Horizontal"), CrossPlatformInputManager.GetAxis("Vertical")); 
		movement*=speed;
		// Lerp by deltaTime * roatSpeed eases oldMove toward input: at 0.02 s and 10 it closes a
		// fifth of the gap each step.
		oldMove = Vector2.Lerp (oldMove, movement, Time.deltaTime*roatSpeed);
		
		Vector3 dir = Vector3.zero;
		// The first jump rises 2/20 = 0.1 per step for 1.5 seconds; afterwards jumptimer resets to
		// 0.5, so later jumps last a third as long.
		if (needjump && jumptimer > 0) {
			dir.y = 2;
			jumptimer -= Time.deltaTime;
		} else {
			// On the ground the fall starts over, so it builds up only while in the air.
			if (controller.isGrounded) vSpeed = 0;
			vSpeed -= gravity*Time.deltaTime;
			dir.y = vSpeed;
			jumptimer = 0.5f;
			needjump = false;
		}
		moveDirection = new Vector3(oldMove.x,dir.y,oldMove.y)/20;
		moveDirectionFake = new Vector3(movement.x,0,movement.y)/20;
		controller.Move(moveDirection);
		if(moveDirectionFake != Vector3.zero)transform.rotation = Quaternion.LookRotation(moveDirectionFake);
	}

	public void jump()
	{
		needjump = true;
	}
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Water") {
			// Water sets speed to 0.3. Leaving sets it back to the speed it had at Start.
			speed = 0.3f;
		}
	}
	void OnTriggerExit(Collider col)
	{
		if (col.gameObject.tag == "Water") {
			speed = landSpeed;
		}
	}
	
}
