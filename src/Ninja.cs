/*
 * Moves a character that either obeys player input or, when not controllable, trails a companion
 * whose position and rotation other code pushes in through the setters. The collision callbacks
 * keep onGround, rightWall, parenting and gravity matched to what the body touches. Update reads
 * that state to run, jump, climb and wall-jump. It then reports grounded-or-clinging to the main
 * camera, which also receives health and power changes.
 */
using UnityEngine;
using System.Collections;

public class Ninja : MonoBehaviour {
	
	public float runSpeed = 10.0f;
	public float jumpForce = 500f;
	public bool onGround = false;
	/// <summary>
	/// -1 means a wall on the left, 1 a wall on the right, and 0 none; a nonzero value goes with
	/// gravity being off so the body clings.
	/// </summary>
	public int rightWall = 0;
	public GameObject Cam;
	public bool controllable;
	public bool waiting = false;
	public bool safe;
	private Vector3 companionPosition;
	private Quaternion companionRotation;
	public Transform prefabShuriken;

	// Use this for initialization
	public void Start () {
		transform.rotation = Quaternion.Euler (0, -90, 0);
	}

	/// <summary>
	/// Only the first contact's normal is used. A y above 0.9 is a floor, an x above 0.9 is a wall
	/// on the left (-1), and an x below -0.9 is a wall on the right (1). Side contact zeroes
	/// velocity and disables gravity.
	/// </summary>
	public void OnCollisionEnter(Collision collision) {
		if (collision.collider.CompareTag ("Ground")) {
			if (collision.contacts[0].normal.normalized.y > 0.9f)
				onGround = true;
			
			if (collision.contacts[0].normal.normalized.x > 0.9f) {
				rigidbody.velocity = Vector3.zero;
				rigidbody.useGravity = false;
			}
			
			if (collision.contacts[0].normal.normalized.x < -0.9f) {
				rigidbody.velocity = Vector3.zero;
				rigidbody.useGravity = false;
			}
			if(collision.contacts[0].normal.normalized.x > 0.9f)
				rightWall = -1;
			if(collision.contacts[0].normal.normalized.x < -0.9f)
				rightWall = 1;
		}

		if (collision.collider.CompareTag ("Box")) {
			if (collision.contacts[0].normal.normalized.y > 0.9f)
			{
				onGround = true;
				// Parenting lets the box carry the character while it stands on top.
				transform.parent = collision.collider.transform;
			}
			
			if (collision.contacts[0].normal.normalized.x > 0.9f) {
				rigidbody.velocity = Vector3.zero;
				rigidbody.useGravity = false;
				onGround = true;
			}
			
			if (collision.contacts[0].normal.normalized.x < -0.9f) {
				rigidbody.velocity = Vector3.zero;
				rigidbody.useGravity = false;
				onGround = true;
			}
			if(collision.contacts[0].normal.normalized.x > 0.9f)
				rightWall = -1;
			if(collision.contacts[0].normal.normalized.x < -0.9f)
				rightWall = 1;
		}
		
		if (collision.collider.CompareTag ("Platform")) {
			if (collision.contacts[0].normal.normalized.y > 0.9f)
			{
				onGround = true;
				transform.parent = collision.collider.transform;
			}
			
			if (collision.contacts[0].normal.normalized.x > 0.9f) {
				rightWall = -1;
				rigidbody.velocity = Vector3.zero;
				rigidbody.useGravity = false;
				transform.parent = collision.collider.transform;
			}
			
			if (collision.contacts[0].normal.normalized.x < -0.9f) {
				rightWall = 1;
				rigidbody.velocity = Vector3.zero;
				rigidbody.useGravity = false;
				transform.parent = collision.collider.transform;
			}
		}
	}
	
	public void OnCollisionStay(Collision collision) {
		if (collision.collider.CompareTag ("Ground")) {
			// The floor only counts while there is no vertical input, so pressing up to jump is
			// not undone by a contact that lingers.
			if (collision.contacts[0].normal.normalized.y > 0.9f && Input.GetAxisRaw("Vertical") == 0)
				onGround = true;
			
			if (collision.contacts[0].normal.normalized.x > 0.9f) {
				rightWall = -1;
				rigidbody.velocity = Vector3.zero;
				rigidbody.useGravity = false;
			}
			
			if (collision.contacts[0].normal.normalized.x < -0.9f) {
				rightWall = 1;
				rigidbody.velocity = Vector3.zero;
				rigidbody.useGravity = false;
			}
		}
		
		if (collision.collider.CompareTag ("Platform")) {
			if (collision.contacts[0].normal.normalized.y > 0.9f)
			{
				onGround = true;
				transform.parent = collision.collider.transform;
			}
			
			if (collision.contacts[0].normal.normalized.x > 0.9f) {
				rightWall = -1;
				rigidbody.velocity = Vector3.zero;
				rigidbody.useGravity = false;
				transform.parent = collision.collider.transform;
			}
			
			if (collision.contacts[0].normal.normalized.x < -0.9f) {
				rightWall = 1;
				rigidbody.velocity = Vector3.zero;
				rigidbody.useGravity = false;
				transform.parent = collision.collider.transform;
			}
		}
	}
	
	public void OnCollisionExit(Collision collision) {
		// Leaving any one tagged surface clears all contact state and restores gravity, even if
		// another surface is still touched.
		if (collision.collider.CompareTag ("Ground") || collision.collider.CompareTag ("Platform") || collision.collider.CompareTag ("Box")) {
			onGround = false;
			transform.parent = null;
			rightWall = 0;
			rigidbody.useGravity = true;
		}
	}

	public void setControllable(bool control)
	{
		BroadcastMessage ("setControllableAnimations", control);
		controllable = control;
		if (controllable) {
			Vector3 thisPosition = transform.position;
			thisPosition.z = 1.5f;
			transform.position = thisPosition;
		} else {
			Vector3 thisPosition = transform.position;
			thisPosition.z = 2.8f;
			transform.position = thisPosition;
		}
	}

	public void spawn(Vector3 checkpoint)
	{
		checkpoint.x = checkpoint.x + 2;
		transform.position = checkpoint;
	}

	public void setCompanionPosition(Vector3 position)
	{
		companionPosition = position;
	}

	public void onDamage(int damage) {
		// Only the controlled character reports damage; the amount is negated so alterHealth
		// subtracts it.
		if (controllable)
			Camera.mainCamera.SendMessage ("alterHealth", -damage);
	}

	public void setCompanionRotation(Quaternion rotation)
	{
		companionRotation = rotation;
	}

	/// <summary>
	/// Below 50 power this only re-applies the unchanged start pose. Otherwise it waits 0.1 s,
	/// spends 50 power and appears 3 units above the companion, pitched to 60 degrees with physics
	/// frozen. It then throws 8 shuriken 0.05 s apart at pitches 60, 57, ... 39. Finally it
	/// restores gravity and the starting position and rotation.
	/// </summary>
	public IEnumerator specialAttack(float power)
	{
		Vector3 startPos = transform.position;
		Quaternion startRot = transform.rotation;
		
		if (power >= 50) {
			yield return new WaitForSeconds(0.1f);
			
			Camera.mainCamera.SendMessage ("alterPower", -50);
			
			Vector3 otherPos = companionPosition;
			otherPos.y = otherPos.y + 3;
			
			Quaternion otherRot = companionRotation;
			otherRot.eulerAngles = new Vector3 (60, otherRot.eulerAngles.y, otherRot.eulerAngles.z);
			
			transform.rotation = otherRot;
			transform.position = otherPos;
			
			rigidbody.velocity = Vector3.zero;
			rigidbody.useGravity = false;

			for(int i=0 ; i<8 ; i++) {
				attack ();
				transform.rotation = Quaternion.Euler (transform.rotation.eulerAngles.x - 3, 
				                                       transform.rotation.eulerAngles.y,
				                                       transform.rotation.eulerAngles.z);
				yield return new WaitForSeconds (0.05f);
			}

			rigidbody.useGravity = true;
			rigidbody.velocity = Vector3.zero;
		}

		transform.position = startPos;
		transform.rotation = startRot;
	}

	public void attack()
	{
		Vector3 attackPos = transform.position;
		attackPos = attackPos + .2f * transform.forward;
		Instantiate (prefabShuriken, attackPos, transform.rotation);
	}
	
	// Update is called once per frame
	public void Update () {
		if(Input.GetButtonDown ("Wait"))
			waiting = !waiting;

		// By precedence this is (!near && far) || near, which equals near || far. It is true when
		// ground lies within 1.5 units below a point 0.6 ahead or a point 7 ahead.
		safe = !Physics.Raycast(transform.position + 0.6f * transform.forward, -transform.up, 1.5f)
			&& Physics.Raycast(transform.position + 7 * transform.forward, -transform.up, 1.5f)
			|| Physics.Raycast(transform.position + 0.6f * transform.forward, -transform.up, 1.5f);
		if (controllable && Time.timeScale != 0) {
			
			if(Input.GetButtonDown ("Attack"))
				attack ();
			
			if (Input.GetAxisRaw ("Horizontal") != 0) {
				transform.rotation = Quaternion.Euler (0, Input.GetAxisRaw ("Horizontal") * 90, 0);
				// Stops running into the wall being clung to. Facing right gives yaw 90, so
				// (90-180)/90 = -1, which matches -rightWall only when rightWall is 1. Facing left
				// gives yaw 270, so the value is 1 and it matches when rightWall is -1.
				if(!Mathf.Approximately((transform.rotation.eulerAngles.y - 180)/90, -rightWall))
					transform.position += transform.forward*runSpeed*Time.deltaTime;
			}
			
			if(rightWall != 0 && Input.GetAxisRaw("Vertical") != 0)
			{
				transform.position += transform.up * Input.GetAxisRaw("Vertical")*runSpeed*Time.deltaTime;
				// Pressing up while facing away from the wall pushes off with a fixed force and
				// clears wall and ground state.
				if(Input.GetAxisRaw("Vertical") == 1)
					if(!Mathf.Approximately((transform.rotation.eulerAngles.y - 180)/90, -rightWall))
				{
					rigidbody.AddForce(transform.up*500);
					rightWall = 0;
					onGround = false;
				}
			}
			
			if (Input.GetAxisRaw ("Vertical") == 1 && onGround && rightWall == 0) {
				onGround = false;
				transform.parent = null;
				// Unparenting keeps a moving platform from dragging the body after takeoff; the
				// body is also lifted 0.1 before the force is applied.
				Vector3 thisPosition = transform.position;
				thisPosition.y = thisPosition.y + .1f;
				transform.position = thisPosition;
				rigidbody.AddForce (transform.up * jumpForce);
			}
		} else if(waiting) {
			// DO NOTHING
		} else {
			
			if (safe || rightWall != 0) {
				if (onGround || rightWall != 0) {
					// The x gap is truncated to an int. A gap of 10.9 - 6.5 becomes 4, so the
					// character turns left and runs, while a gap of 3.9 becomes 3 and it stops. No
					// step is taken toward a side where it clings to a wall.
					int diff = (int)(transform.position.x - companionPosition.x);
					if(Mathf.Abs(diff) > 3 && (onGround || rightWall != 0))
					{
						if(diff > 3 && rightWall != -1)
						{
							transform.rotation = Quaternion.Euler (0, -90, 0);
							transform.position += transform.forward*runSpeed*Time.deltaTime;
						} else if(diff < -3 && rightWall != 1)
						{
							transform.rotation = Quaternion.Euler (0, 90, 0);
							transform.position += transform.forward*runSpeed*Time.deltaTime;
						}
						BroadcastMessage("RunAnimation");
					} else
						if(onGround)
							rigidbody.velocity = new Vector3(0, rigidbody.velocity.y, rigidbody.velocity.z);
				}
			}
		}
		Camera.mainCamera.SendMessage("setNinjaGround", onGround || rightWall != 0);
	}
}
