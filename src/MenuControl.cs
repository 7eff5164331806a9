using UnityEngine;
using System.Collections;

/// <summary>
/// Drives a 3D menu with three modes: main list, level list and credits board. At most one should
/// be open, and Start and Update both read the mode flags to route input.
/// </summary>
public class MenuControl : MonoBehaviour
{
public MenuItems[] menuItems;				// list of the possible menu items
public MenuItems[] menuLevelItems;      //  list of levels
public string[] levelNames;					// scene names of the levels
public int currentMenuItem  ;						//index of current selected menu item
public int currentMenuLevel;							//index of current selected level menu
public float keyDelay       = 0.5f;	 	//delay between key presses
public GameObject aboutUsBoard;		//the about board object
public bool creditsOpen;						//is the about us board open?
public bool levelsOpen;							//is the level launch menu open?
public bool FeedbackOpen;						 // are we opening Feedback?
// Use this for initialization
IEnumerator Start ()
{
// highlight the initial menu item when the game starts up.
menuItems[currentMenuItem].selected(true);
	// Polls input once per frame. After a move it waits keyDelay, so a held key steps one item per
	// 0.5 s rather than one per frame.
	while (true)
	{
		// Feedback blocks navigation here until Enter on the Feedback item closes it again.
		if (!creditsOpen&&!levelsOpen&&!FeedbackOpen)
		{
			//Move up the list
			if (Input.GetAxisRaw("Vertical") == 1 && currentMenuItem > 0)
			{
				// Deselect before changing the index and select after, so exactly one item stays
				// raised. The bounds checks stop at 0 and Length-1.
				menuItems[currentMenuItem].selected(false);
				currentMenuItem--;
				menuItems[currentMenuItem].selected(true);
				yield return new WaitForSeconds(keyDelay);
			}
			
			//move down the list
			if (Input.GetAxisRaw("Vertical") == -1 && currentMenuItem < menuItems.Length -1)
			{
				menuItems[currentMenuItem].selected(false);
				currentMenuItem++;
				menuItems[currentMenuItem].selected(true);
				yield return new WaitForSeconds(keyDelay);
			}
		}
		else if(levelsOpen)
		{
			if (Input.GetAxisRaw("Vertical") == 1 && currentMenuLevel > 0)
			{
				menuLevelItems[currentMenuLevel].selected(false);
				currentMenuLevel--;
				menuLevelItems[currentMenuLevel].selected(true);
				yield return new WaitForSeconds(keyDelay);
			}
			
			//move down the list
			if (Input.GetAxisRaw("Vertical") == -1 && currentMenuLevel < menuLevelItems.Length -1)
			{
				menuLevelItems[currentMenuLevel].selected(false);
				currentMenuLevel++;
				menuLevelItems[currentMenuLevel].selected(true);
				yield return new WaitForSeconds(keyDelay);
			}
		}
		
		yield return null;
	}
}

/// <summary>
/// The flag changes only after the 0.5 s tween, so Update keeps treating the main list as active
/// until the board has arrived.
/// </summary>
public IEnumerator openCredits ( bool on  )
{
	//deactivate the current menu item
	if( on )
	{
		menuItems[currentMenuItem].selected(false);  // deactive the selected menu item only when the board is about to open
		iTween.MoveTo(aboutUsBoard , new Hashtable { { "y", 0 }, { "time", 0.5f } });
		iTween.RotateTo ( gameObject , new Hashtable { { "y", 90 }, { "time", 0.5f } });
		yield return new WaitForSeconds(0.5f);
		creditsOpen = true; // while the board is open the menu item loses its focus
	}
	
	else
	{
		iTween.MoveTo(aboutUsBoard , new Hashtable { { "y", -15 }, { "time", 0.5f } });
		iTween.RotateTo ( gameObject , new Hashtable { { "y", 0 }, { "time", 0.5f } });
		// The item is raised again at once, while navigation stays blocked until creditsOpen
		// clears 0.5 s later.
		menuItems[currentMenuItem].selected(true);
		yield return new WaitForSeconds(0.5f);
		creditsOpen = false;
	}
}

public void showFeedback(bool on)
{
	if (on) 
	{
		Camera.mainCamera.SendMessage("ShowFeedback");
		FeedbackOpen = true;
	}
	else
	{
		FeedbackOpen = false;
	}
}

/// <summary>
/// Unlike the credits board, the flag flips at once, so navigation switches lists while the
/// rotation is still running.
/// </summary>
public void openLevels(bool on)
{
	if( on )
	{
		menuItems[currentMenuItem].selected(false);
		iTween.RotateTo ( gameObject , new Hashtable { { "y", 270 }, { "time", 0.5f } } );
		levelsOpen = true;
		menuLevelItems[currentMenuLevel].selected(true);
	}
	
	else
	{
		menuLevelItems[currentMenuLevel].selected(false);
		iTween.RotateTo ( gameObject , new Hashtable { { "y", 0 }, { "time", 0.5f } } );
		levelsOpen = false;
		menuItems[currentMenuItem].selected(true);
	}
}

void  Update ()
{
	if( Input.GetKeyDown("return") || Input.GetKeyDown("space") || Input.GetKeyDown(KeyCode.KeypadEnter) )
	{
		if(!creditsOpen&&!levelsOpen)
		{
			// The cases map by position in menuItems: index 0 is levels, 1 credits, 2 feedback, 3
			// quit. Reordering the array changes what each entry does.
			switch(currentMenuItem+1)
			{
			case 1:
				openLevels(true);
				break;
			case 2:	
				StartCoroutine(openCredits(true));
				break;
			case 3:
				showFeedback(!FeedbackOpen);
				break;
			case 4:
				Application.Quit();
				break;
			}
		}
		else if(creditsOpen)
		{
			StartCoroutine(openCredits(false));
		}
		
		else if(levelsOpen)
		{
			// Index 0 and 1 load levelNames[0] and [1], and index 2 goes back. menuLevelItems must
			// follow this order.
			switch(currentMenuLevel+1)
			{
			case 1:
				Application.LoadLevel(levelNames[0]);
				break;
			case 2:
				Application.LoadLevel(levelNames[1]);
				break;
			case 3:
				openLevels(false);
				break;
			}
		}
	}
}
}
