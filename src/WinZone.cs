/*
 * Tracks whether the Ninja and Samurai are both standing in this trigger, swapping each
 * character's exit-sign material and messaging the sign on entry and exit. Once both flags are
 * true, Update reports the completion time once, tells the main camera to log and end the level,
 * and loads nextLevelName on a confirm key.
 */
using UnityEngine;

[System.Serializable]
public class WinZone : MonoBehaviour {
		
	public bool ninjaFinished = false;
	public bool samuraiFinished = false;
	public string nextLevelName;
	public GameObject NinjaExitSign;
	public GameObject SamuraiExitSign;
	
	public Material[] EndIcon;
	public float realStartTime;
	
	public GameObject youWin;
	bool completionSent = false;

	void Start () {
		// Unscaled real time is used so the reported completion time is unaffected by time scale.
		realStartTime = Time.realtimeSinceStartup;
		// EndIcon needs at least four entries: 0 and 1 are the ninja's inside and outside
		// materials, 2 and 3 the samurai's.
		NinjaExitSign.renderer.material = EndIcon[1];
		SamuraiExitSign.renderer.material = EndIcon[3];		
	}
	
	
	void OnTriggerStay (Collider other) {
		if (other.CompareTag("Ninja")) {
		ninjaFinished  = true;
		NinjaExitSign.renderer.material = EndIcon[0];
		NinjaExitSign.SendMessage("NinjaIn", SendMessageOptions.DontRequireReceiver);
		}
		if (other.CompareTag("Samurai")) {
		samuraiFinished  = true;
		SamuraiExitSign.renderer.material = EndIcon[2];
		SamuraiExitSign.SendMessage("SamIn", SendMessageOptions.DontRequireReceiver);
		}	
	}
	
	void OnTriggerExit (Collider other) {
		if (other.CompareTag("Ninja")) {
			ninjaFinished  = false;
			NinjaExitSign.renderer.material = EndIcon[1];
			NinjaExitSign.SendMessage("NinjaOut", SendMessageOptions.DontRequireReceiver);
		}
		if (other.CompareTag("Samurai")) {
			samuraiFinished  = false;
			SamuraiExitSign.renderer.material = EndIcon[3];
			SamuraiExitSign.SendMessage("SamOut", SendMessageOptions.DontRequireReceiver);
		}	
	}


	// Update is called once per frame
	void Update () {
		// Once both characters are inside, the completion event and end-level messages are sent
		// once; control is taken away every frame until a key loads nextLevelName.
		if (ninjaFinished && samuraiFinished) {
			if (!completionSent) {
			completionSent = true;
			// For example, a start at 12 seconds and both characters inside at 95 seconds reports
			// 83 seconds.
			Lumos.Event("Completion Time", Time.realtimeSinceStartup - realStartTime);
			Camera.mainCamera.SendMessage("logSwitches");
			Camera.mainCamera.SendMessage("endLevel");
			}
			Camera.mainCamera.SendMessage("setNoControl", null);	
			
			if (Input.GetKeyDown("return") || Input.GetKeyDown("space") ||  Input.GetKeyDown(KeyCode.KeypadEnter))
				Application.LoadLevel(nextLevelName);
		}
	}
}
