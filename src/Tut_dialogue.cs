/*
 * Shows a sequence of dialogue boxes when an enabled character tag enters the trigger. Entering
 * starts a coroutine that steps through texts, each shown until advanceTimer elapses or Enter is
 * pressed, while OnGUI draws the current entry; other Trigger-tagged dialogue objects that already
 * fired are destroyed first.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Tut_dialogue : MonoBehaviour {

	public GUIStyle customGuiStyle;
	public bool ninjaTrigger = true;
	public bool samuraiTrigger = true;
	
	public string[] texts;
	public float advanceTimer = 10.0f;
	
	private bool triggered = false;
	private bool cancelWait = false;
	private bool display = false;
	private int iterator = 0;
	
	// Use this for initialization
	void Start () {
		// Turn off renderer
		transform.renderer.enabled=false;
	}

	
	void Wait (float waitTime) {
		new WaitForSeconds (waitTime);
		cancelWait = false;
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown("return") || Input.GetKeyDown(KeyCode.KeypadEnter))
			cancelWait = true;
	}
	
	/// <summary>
	/// Three texts with advanceTimer 10 take at most 3 × (10 + 0.5) = 31.5 seconds.
	/// </summary>
	IEnumerator show () {
		while(iterator < texts.Length)
		{
			display = true;
			cancelWait = false;
			float startTime = Time.time;
			while(((Time.time - startTime) < advanceTimer) && !cancelWait)
			{
				yield return null;
			}
						
			// Clearing display before incrementing keeps OnGUI from indexing past the last text.
			display = false;
			iterator ++;
			// Give the time between iterations for the texture to crossfade a little
			startTime = Time.time;
			while((Time.time - startTime) < 0.5f)
			{
				yield return null;
			}
		}	
	}
	
	void OnTriggerEnter (Collider other) {
		if ((other.CompareTag("Samurai") && samuraiTrigger) || (other.CompareTag("Ninja") && ninjaTrigger))
		if(!triggered)
			{
				// The broadcast runs before triggered is set, so this object survives its own
				// KillIfTriggered call.
				GameObject[] seekTriggers = GameObject.FindGameObjectsWithTag("Trigger");
						for(int i=0;i<seekTriggers.Length;i++)
				seekTriggers[i].SendMessage("KillIfTriggered", null, SendMessageOptions.DontRequireReceiver);				
					triggered = true;
				StartCoroutine(show());
			}
	}
	
	void KillIfTriggered () {
		if(triggered)
			Destroy(gameObject);
	}
	
	void OnGUI () {
		if(display)
			GUI.Box(new Rect((Screen.width/5)-100, Screen.height - 175, 700, 150), texts[iterator], customGuiStyle);
	}
}
