/*
 * Runs a pause menu that slides in over the camera and freezes time while open, with a controls
 * pane layered on it. Start polls the arrow keys, Update toggles the menu and acts on confirm
 * keys, and enabledOn and showControls animate the slides. The shared opening flag blocks a slide
 * from starting mid-slide. Each step waits one frame, so the slides still advance while timeScale
 * is 0.
 */
using UnityEngine;
using System.Collections;

public class OptionsControl : MonoBehaviour 
	{
	public MenuItems[] menuItems;
	public int currentMenuItem;
	public bool isEnabled = false;
	public bool controlsOpen = false;
	public Transform controlsPane;
	public bool opening = false;

	public float realStartTime;

	/// <summary>
	/// This is the offset below the camera: 12 when hidden and 0 when shown, so each slide starts
	/// where the last one ended.
	/// </summary>
	public float pos = 12;
	
	public IEnumerator Start()
	{
		realStartTime = Time.realtimeSinceStartup;
		while (true) {
			// Selection moves only while the menu is up and the pane is closed, and it is clamped
			// to the item range.
			if(isEnabled && !controlsOpen) {
		if( Input.GetKeyDown("up") && currentMenuItem > 0 ) {
			menuItems[ currentMenuItem ].selected(false);
			--currentMenuItem;
			menuItems[ currentMenuItem ].selected(true);
		}
		if( Input.GetKeyDown("down") && currentMenuItem < menuItems.Length - 1 ) {
			menuItems[ currentMenuItem ].selected(false);
			++currentMenuItem;
			menuItems[ currentMenuItem ].selected(true);
			}
				}
			yield return null;
		}
	}
	
	public IEnumerator enabledOn() {
		if(opening) yield break;
		opening = true;
		// Opening stops time and raises the menu one unit per frame, then snaps it to camera
		// height after 12 frames. Closing clears isEnabled first so navigation stops, then slides
		// the menu down and parks it at x and y 15.
		if(!isEnabled) {
			Time.timeScale = 0;
			currentMenuItem = 0;
			menuItems[ currentMenuItem ].selected(true);
			float cameraX = Camera.mainCamera.transform.position.x;
			transform.position = new Vector3(cameraX, transform.position.y, transform.position.z);

			while(pos > 0)
			{
				transform.position = new Vector3(transform.position.x, Camera.mainCamera.transform.position.y - pos, transform.position.z);
				pos--;
				yield return null;
			}

			transform.position = new Vector3(transform.position.x, Camera.mainCamera.transform.position.y, transform.position.z);
			isEnabled = true;
			Camera.mainCamera.SendMessage ("pauseGame", isEnabled);
		} else {
			isEnabled = false;
			menuItems[currentMenuItem].selected(false);

			while(pos < 12)
			{
				transform.position = new Vector3(transform.position.x, Camera.mainCamera.transform.position.y - pos, transform.position.z);
				pos++;
				yield return null;
			}

			transform.position = new Vector3(transform.position.x, 15, transform.position.z);
			transform.position = new Vector3(15, transform.position.y, transform.position.z);
			
			Time.timeScale = 1; 
			Camera.mainCamera.SendMessage ("pauseGame", isEnabled);
    }
		opening = false;
	}
	
	public void Update() {
		if(Input.GetButtonDown ("Pause") && !controlsOpen) {
			StartCoroutine(enabledOn());
		}

		// While the pane is open, the selection stays on the third item, so another confirm press
		// reaches case 3 and closes the pane.
		if( Input.GetKeyDown("return") || Input.GetKeyDown("space") || Input.GetKeyDown(KeyCode.KeypadEnter)) {
			if(isEnabled)
				switch(currentMenuItem + 1) {
				case 1:
				StartCoroutine(enabledOn());
				break;

				case 2:
					Lumos.Event("Player Restarted Level", Time.realtimeSinceStartup - realStartTime);
					Camera.mainCamera.SendMessage("logSwitches");
					// timeScale is global and persists across a level load, so it is reset before
					// reloading.
					Time.timeScale = 1;
					Application.LoadLevel(Application.loadedLevelName);
				break;

				case 3:
					StartCoroutine(showControls());
				break;

				case 4:
					Lumos.Event("Player Quit to Menu", Time.realtimeSinceStartup - realStartTime);
				Camera.mainCamera.SendMessage("logSwitches");
				Time.timeScale = 1;
				Application.LoadLevel("Menu");
				break;
				}
		}
	}

	public IEnumerator showControls() {
		float controlPos = 0;
		if(!opening)
		{
		// controlPos starts at 0. Opening sets it to 12 and raises the pane to the menu's height,
		// while closing lowers the pane to 12 below.
		if(!controlsOpen)
		{
				opening = true;
				controlPos = 12;
			while(controlPos > 0)
			{
				controlsPane.position = new Vector3(controlsPane.position.x, transform.position.y - controlPos, controlsPane.position.z);
				controlPos--;
				yield return null;
			}

			controlsPane.position = new Vector3(controlsPane.position.x, transform.position.y, controlsPane.position.z);

			opening = false;
				controlsOpen = true;
		} else {
			opening = true;

			while(controlPos < 12)
			{
				controlsPane.position = new Vector3(controlsPane.position.x, transform.position.y - controlPos, controlsPane.position.z);
				controlPos++;
				yield return null;
			}
			
			controlsPane.position = new Vector3(controlsPane.position.x, transform.position.y - 12, controlsPane.position.z);

			opening = false;
				controlsOpen = false;
}
			}
		}
}
