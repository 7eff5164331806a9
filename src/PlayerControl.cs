using UnityEngine;

/// <summary>
/// Sits on the camera. It routes input, respawn, checkpoints and analytics to players[0] and
/// players[1], and a length below 2 throws.
/// </summary>
public class PlayerControl : MonoBehaviour 
{
	//just using array so less typing
	public Transform[] players;

	//check if player 1 is controlling
	public bool player1Control = true;

	/// <summary>
	/// Indexed by checkpoint, so it must hold an entry at every checkpoint value that can be
	/// reached.
	/// </summary>
	public SpawnPoint[] spawnPoints;
	//tells how far the player has made it
	public int checkpoint;
	//Grounded checks are sent to this from each player
	public bool ninjaGround;
	public bool samuraiGround;
	public bool gamePaused;
	//screengui object
	public ScreenGUI screenGUI;
	public GameObject optionsBoard;
	[HideInInspector]
	public int numberOfSwitches;
	[HideInInspector]
	public int numberOfWaits;
	[HideInInspector]
	public int timesDied;

	[HideInInspector]
	public float realStartTime;
	[HideInInspector]
	public float checkpointTimer;

	public virtual void Start () 
	{
		timesDied = 0;
		realStartTime = Time.realtimeSinceStartup;
		// Always 0 here; triggerCheckPoint turns it into an elapsed time.
		checkpointTimer = Time.realtimeSinceStartup - realStartTime;
		//Camera follows samurai on spawn
		numberOfSwitches = 0;
		numberOfWaits = 0;
		Vector3 pos = transform.position;
		pos.z = players[0].position.z - 12;
		pos.x = players[0].position.x;
		pos.y = players[0].position.y + 2;
		transform.position = pos;
		// These must follow the camera placement, because setControllable also shifts each
		// player's z.
		players[0].SendMessage("setControllable", true);
		players[1].SendMessage("setControllable", false);
		// false means players[0] controls, as Update's switch and camera read it.
		player1Control = false;
	}

	public virtual void spawn()
	{
		//sends message to respawn players
		players[0].SendMessage("spawn", spawnPoints[checkpoint].transform.position);
		players[1].SendMessage("spawn", spawnPoints[checkpoint].transform.position);
		//call the setControllable messages so the initial position is correct
		players[0].SendMessage("setControllable", player1Control);
		players[1].SendMessage("setControllable", !player1Control);
		//simply switching when dying for now
		player1Control = !player1Control;
		players[0].SendMessage("setControllable", player1Control);
		players[1].SendMessage("setControllable", !player1Control);
		player1Control = !player1Control;
		timesDied++;
	}

	public virtual void triggerCheckPoint(int newCheckPoint)
	{
		//makes sure checkpoint is higher than current one
		if (newCheckPoint > checkpoint)
		{
			checkpoint = newCheckPoint;
			// The time since the level started.
			checkpointTimer = Time.realtimeSinceStartup - realStartTime;
			Lumos.Event("Player Reach Checkpoint "+newCheckPoint, checkpointTimer);
		}
	}

	public virtual void setNinjaGround(bool ground)
	{
		//sets if ninja is grounded
		ninjaGround = ground;
	}

	public virtual void setSamuraiGround(bool ground)
	{
		//sets if samurai is grounded
		samuraiGround = ground;
	}

	public virtual void setNoControl()
	{
		//disables players controls
		players[0].SendMessage("setControllable", false);
		players[1].SendMessage("setControllable", false);
	}

	public virtual void sendSpecialAttack(float power)
	{
		//first player gets the companion's rotation, then attacks
		if (player1Control)
		{
			players[0].gameObject.SendMessage("setCompanionRotation", players[1].rotation);
			players[0].gameObject.SendMessage("specialAttack", power);
		}
		//second player attacks with power capped at 25
		else
		{
			// Only players[0] receives the companion rotation first.
			if (power >= 25)	players[1].gameObject.SendMessage("specialAttack", 25);
			else				players[1].gameObject.SendMessage("specialAttack", power);
		}
	}

	public virtual void pauseGame(bool paused)
	{
		//sets paused bool
		gamePaused = paused;
	}

	public virtual void logSwitches()
	{
		Lumos.Event("Number of times switched", numberOfSwitches);
		Lumos.Event("Number of times waiting", numberOfWaits);
		Lumos.Event("Number of times died", timesDied);
	}
	public virtual void Update () 
	{
		//sends locations to players so enemies stay away
		players[0].gameObject.SendMessage("setCompanionPosition", players[1].position);
		players[1].gameObject.SendMessage("setCompanionPosition", players[0].position);
		//switch active player
		if (Input.GetButtonDown("Switch") && Time.timeScale != 0)
		{
			numberOfSwitches++;
			players[0].gameObject.SendMessage("setControllable", player1Control);
			players[1].gameObject.SendMessage("setControllable", !player1Control);
			player1Control = !player1Control;
		}
		if (Input.GetButtonDown("Wait"))
		{
			numberOfWaits++;
		}
		//makes camera focus on correct player
		if (player1Control)
		{
			Vector3 pos = transform.position;
			pos.x = players[1].position.x;
			pos.y = players[1].position.y + 2;
			transform.position = pos;
		}
		else
		{
			Vector3 pos = transform.position;
			pos.x = players[0].position.x;
			pos.y = players[0].position.y + 2;
			transform.position = pos;
		}
	}
}
