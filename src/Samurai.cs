using UnityEngine;
using System.Collections;

/// <summary>
/// When controllable it reads input; otherwise it follows companionPosition on the x axis as AI.
/// </summary>
public class Samurai : MonoBehaviour 
{
	//vars for moving
	public float runSpeed = 10f;
	public float jumpForce = 500f;
	//used to determine if raycast to ground is neccessary
	public bool onGround;
	/// <summary>
	/// rightWall is matched against the horizontal axis so the player cannot push into a wall.
	/// </summary>
	public int rightBlock;
	//0 when not on wall 
	//negative when wall to left, positive when to right
	public int rightWall = 0;
	//is the samurai the current player?
	public bool controllable = false;
	//bool for waiting and setting animations
	public bool waiting = false;
	//bool for sneaked player
	public bool safe = false;

	Vector3 companionPosition;
	public Transform prefabSwordSlash;

	public virtual void Start () 
	{
		//set rotation to always face into the level, +z
		transform.rotation = Quaternion.Euler(0,90,0);
	}

	//detects platform landing to correctly align player
	//also finds if there is a wall in the way on left or right sides and stops player so they cant wall jump
	public virtual void OnCollisionEnter(Collision collision) 
	{
		if (collision.collider.CompareTag("Ground"))
		{
			//if landing on ground
			if (collision.contacts[0].normal.normalized.y > 0.9f)
			{
				onGround = true;
			}
			//if wall on left
			if (collision.contacts[0].normal.normalized.x > 0.9f)
			{
				rightWall = -1;
			}
			//if wall on right
			if (collision.contacts[0].normal.normalized.x < -0.9f)
			{
				rightWall = 1;
			}
		}
		if (collision.collider.CompareTag("Platform"))
		{
			//if landing on ground
			if (collision.contacts[0].normal.normalized.y > 0.9f)
			{
				onGround = true;
				// Parenting to the platform makes the player ride iTween movement.
				transform.parent = collision.collider.transform;
			}
			//if wall on left
			if (collision.contacts[0].normal.normalized.x > 0.9f)
			{
				rightWall = -1;
			}
			//if wall on right
			if (collision.contacts[0].normal.normalized.x < -0.9f)
			{
				rightWall = 1;
			}
		}
	}

	//onGround handler, if player jumps off edge, still being told they are touching the ground so jump is allowed
	//had to add a bunch more things to fix this because wider platforms actually worked better
	public virtual void OnCollisionStay (Collision collision)
	{
		if (collision.collider.CompareTag("Ground") || collision.collider.CompareTag("Platform") || collision.collider.CompareTag("Box"))
		{
			// Pressing up keeps a stale ground contact from re-arming the jump.
			if (collision.contacts[0].normal.normalized.y > 0.9f && Input.GetAxisRaw("Vertical") == 0)
			{
				onGround = true;
			}
		}
		if (collision.collider.CompareTag("Platform"))
		{
			//if landing on ground
			if (collision.contacts[0].normal.normalized.y > 0.9f)
			{
				onGround = true;
				transform.parent = collision.collider.transform;
			}
			//if wall on left
			if (collision.contacts[0].normal.normalized.x > 0.9f)
			{
				rightWall = -1;
			}
			//if wall on right
			if (collision.contacts[0].normal.normalized.x < -0.9f)
			{
				rightWall = 1;
			}
		}
	}

	public virtual void OnCollisionExit (Collision collision) 
	{
		if (collision.collider.CompareTag("Ground") || collision.collider.CompareTag("Platform") || collision.collider.CompareTag("Box"))
		{
			// Only the controlled player loses ground and parent on exit, so the idle follower
			// keeps riding platforms.
			if (controllable)
			{
				onGround = false;
				transform.parent = null;
				rightWall = 0;
			}
		}
	}

	public virtual void setControllable(bool control)
	{
		BroadcastMessage("setControllableAnimations", control);
		controllable = control;
		//if the player passed is this player
		if (controllable)
		{
			//moves player forward
			Vector3 pos = transform.position;
			// z 1.5 is the front lane and 2.8 the back one; only the front lane lets the player
			// attack.
			pos.z = 1.5f;
			transform.position = pos;
		}
		//else move backwards so player cant attack
		else
		{
			//to prevent switching carrying and slidng players
			if (transform.childCount > 0) BroadcastMessage("Drop", SendMessageOptions.DontRequireReceiver);
			Vector3 pos = transform.position;
			pos.z = 2.8f;
			transform.position = pos;
		}
	}

	public virtual void spawn(Vector3 checkpoint)
	{
		//respawns player 2 units behind
		checkpoint.x -= 2;
		transform.position = checkpoint;
	}

	public virtual void setCompanionPosition(Vector3 position)
	{
		//set ninja's position for AI use
		companionPosition = position;
	}

	public virtual void onDamage(int damage)
	{
		//apply damage if controllable
		if (controllable)
		{
			// Health is shared, so damage to the idle follower is ignored.
			Camera.mainCamera.SendMessage("alterHealth", -damage);
		}
	}

	//only thing different between this and the ninja's attack is the camera is used
	public virtual IEnumerator specialAttack(float power)
	{
		Quaternion startRot = transform.rotation;
		BroadcastMessage("Drop", SendMessageOptions.DontRequireReceiver);
		Vector3 pos = transform.position;
		pos.z = 1.5f;
		transform.position = pos;
		// Each 0.1 s step costs 2 power and flips the facing. Example: power 25 gives 12 slashes,
		// and 1 power is left unspent.
		while (power > 2)
		{
			attack();
			// Negating yaw turns 90 into -90, alternating left and right.
			float yaw = transform.rotation.eulerAngles.y * -1;
			Quaternion rotation = transform.rotation;
			Vector3 angles = rotation.eulerAngles;
			angles.y = yaw;
			rotation.eulerAngles = angles;
			transform.rotation = rotation;
			Camera.mainCamera.SendMessage("alterPower", -2);
			power -= 2;
			yield return new WaitForSeconds(0.1f);
		}
		pos = transform.position;
		pos.z = 2.8f;
		transform.position = pos;
		transform.rotation = startRot;
	}

	public virtual void attack()
	{
		//sends the sword slash forward and damaging
		Vector3 spawnPos = transform.position + 0.2f*transform.forward + transform.up*-0.4f;
		Instantiate(prefabSwordSlash, spawnPos, transform.rotation);
	}

	public virtual void Update () 
	{
		if (Input.GetButtonDown("Wait"))
		{
			waiting = !waiting;
			//tells the camera to toggle the wait icon
			Camera.mainCamera.SendMessage("wait");
		}
		//checks for ground just ahead of the player
		safe = Physics.Raycast(this.transform.position + 0.6f*transform.forward, -this.transform.up, 1.5f);
		if (controllable && Time.timeScale != 0)
		{
			//if attack pressed, slash sword
			if (Input.GetButtonDown("Attack") && rightWall == 0)
			{
				attack();
			}
			//moves player
			if(Input.GetAxisRaw("Horizontal") != 0 && !Mathf.Approximately(Input.GetAxisRaw("Horizontal"), rightWall))
			{
				transform.rotation = Quaternion.Euler(0, Input.GetAxisRaw("Horizontal") * 90, 0);
				transform.position += transform.forward * runSpeed * Time.deltaTime;
			}
			else
			{
				Vector3 velocity = rigidbody.velocity;
				velocity.x = 0;
				rigidbody.velocity = velocity;
			}
			//jumps if up and grounded
			if (Input.GetAxisRaw("Vertical") == 1 && onGround)
			{
				onGround = false;
				//unparents player if jumping while on something
				transform.parent = null;
				Vector3 pos = transform.position;
				// The small lift clears the contact before the force so OnCollisionStay does not
				// re-ground at once.
				pos.y = transform.position.y + 0.1f;
				transform.position = pos;
				rigidbody.AddForce(transform.up * jumpForce);
			}
			//sliding
			if (Input.GetAxisRaw("Vertical") == -1)
			{
				BroadcastMessage("Drop", SendMessageOptions.DontRequireReceiver);
			}
		}
		//AI: follow the ninja when there is ground ahead
		else if (!waiting && safe && onGround)
		{
			// Truncated to int, so gaps under 4 units count as 3 or less and give no movement.
			int distance = (int)(transform.position.x - companionPosition.x);
			//if more than three meters from ninja, run to ninja
			if (Mathf.Abs(distance) > 3 && onGround)
			{
				//left
				if (distance > 3 && rightWall != -1)
				{
					transform.rotation = Quaternion.Euler(0,-90,0);
					transform.position += transform.forward * runSpeed * Time.deltaTime;
				}
				//right
				else if (distance < -3 && rightWall != 1)
				{
					transform.rotation = Quaternion.Euler(0,90,0);
					transform.position += transform.forward * runSpeed * Time.deltaTime;
				}
				BroadcastMessage("RunAnimation");
			}
			else if (onGround)
			{
				//else just make the samurai stay still
				Vector3 velocity = rigidbody.velocity;
				velocity.x = 0;
				rigidbody.velocity = velocity;
			}
		}
		//tell camera if hes grounded
		Camera.mainCamera.SendMessage("setSamuraiGround", onGround);
	}
}
