/*
 * Holds the health and broPower meters and draws the HUD on every OnGUI pass: a health bar, a
 * pause image, a waiting or following indicator, and a full-screen overlay once endLevel sets
 * done. Other objects change the meters through alterHealth and alterPower messages, and both
 * meters regenerate over time. At zero health it sends spawn to the main camera and refills both
 * meters, and the Special button forwards the current broPower to the camera as sendSpecialAttack.
 */
using UnityEngine;
using System.Collections;

public class ScreenGUI : MonoBehaviour 
{
	public float maxPower = 100;
	public float broPower = 100;
	public float maxHealth = 100;
	public float health = 100;
	public float width;
	public float height;

	//health regeneration
	public float healthRegenPerSec = 1;
	public float broPowerRegenPerSec = 10;
	float healthTimer = 0;
	float broTimer = 0;
	float damageTimer = 0;

	public GUIStyle customStyle;

	public bool waiting = false;
	public bool takingDamage = false;
	public bool done = false;

	public Texture2D red;
	public Texture2D purple;
	public Texture2D white;
	public Texture2D pause;
	public Texture2D waiting_menu;
	public Texture2D following;
	public Texture2D levelend;
	public GameObject flash;

	[HideInInspector]
	public float realStartTime;

	public virtual void Start()
	{
		width = Screen.width;
		height = Screen.height;
		realStartTime = Time.realtimeSinceStartup;
		waiting = false;
	}

	public virtual void OnGUI()
	{
		//player respawns if health is 0
		if (health == 0)
		{
			// Exactly zero is reachable because alterHealth clamps at 0; the refill uses 100, not
			// maxHealth.
			Camera.mainCamera.SendMessage("spawn");
			health = 100;
			broPower = 100;
		}
		//sends off special attack, once a frame: OnGUI also runs for layout and other events
		if (Input.GetButtonDown("Special") && Event.current.type == EventType.Repaint)
		{
			Camera.mainCamera.SendMessage("sendSpecialAttack", broPower);
		}
		//Game Over
		if (done)
		{
			customStyle.normal.background = levelend;
			GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, customStyle);
		}
		//health bar
		//background for damage
		customStyle.normal.background = white;
		GUI.Box(new Rect(2, 2, Screen.width/3, Screen.width/10), ".                                                       ", customStyle);
		//live health
		customStyle.normal.background = red;
		// Bar width is health*Screen.width/500, so 100 health on a 1000-pixel-wide screen gives a
		// bar 200 pixels wide.
		GUI.Box(new Rect(Screen.width/10, Screen.width/30 + 10, health * Screen.width/500, Screen.width/50), string.Empty, customStyle);
		GUI.Label(new Rect(Screen.width/10, Screen.width/30 + 10, health * Screen.width/500, Screen.width/50), health.ToString());

		//health and broPower regenerate, once a frame
		if (Event.current.type == EventType.Repaint)
		{
			// The timers only advance on Repaint, so time is counted once per frame.
			healthTimer += Time.deltaTime;
			broTimer += Time.deltaTime;
		}
		if (healthTimer >= (1/healthRegenPerSec))
		{
			alterHealth(1);
			// Subtracting the interval keeps the leftover time; with broPowerRegenPerSec at 10 the
			// interval is 0.1 s, which gives 10 power per second.
			healthTimer -= (1/healthRegenPerSec);
		}
		if (broTimer >= (1/broPowerRegenPerSec))
		{
			alterPower(1);
			broTimer -= (1/broPowerRegenPerSec);
		}

		customStyle.normal.background = pause;
		GUI.Box(new Rect(Screen.width - 150, 0, Screen.width/10, Screen.width/30), string.Empty, customStyle);

		if (waiting)
		{
			customStyle.normal.background = waiting_menu;
			GUI.Box(new Rect(Screen.width/2 - 75, 0, Screen.width/8, Screen.width/30), string.Empty, customStyle);
		}
		else
		{
			customStyle.normal.background = following;
			GUI.Box(new Rect(Screen.width/2 - 75, 0, Screen.width/8, Screen.width/30), string.Empty, customStyle);
		}
	}

	public virtual void alterHealth(float change)
	{
		if (change < 0)
		{
			// Damage that arrives while takingDamage is set is dropped entirely, so at most one
			// hit lands per 1.5 s cooldown, while healing always applies.
			if (!takingDamage)	//sends flash to camera to flash screen
			{
				flash.SendMessage("flash");
				takingDamage = true;
				StartCoroutine(coolDown());
				health = Mathf.Clamp(health + change, 0, maxHealth);
			}
		}
		else
			health = Mathf.Clamp(health + change, 0, maxHealth);
	}
	public virtual void alterPower(float change)
	{
		broPower = Mathf.Clamp(broPower + change, 0, maxPower);
	}
	//so damage can only be dealt every so often
	public virtual IEnumerator coolDown()
	{
		yield return new WaitForSeconds(1.5f);
		takingDamage = false;
	}
	public virtual void wait()
	{
		// Toggled by wait messages; it picks which indicator OnGUI draws.
		waiting = !waiting;
	}
	public virtual void endLevel()
	{
		done = true;
	}
}
