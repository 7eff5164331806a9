using UnityEngine;
using System.Collections;

/// <summary>
/// Only the first true flag among main, level and options applies.
/// </summary>
public class MenuItems : MonoBehaviour
{
// how much the menu item is rotated or moved
public float angle      = 25;
// is it a main menu item?
public bool      main;
public bool      level;
// is it an options item?
public bool      options;

// activate the item
public void selected (bool on)
{
	if (main)
	{
		if (on)
		{
			iTween.MoveTo(gameObject, new Hashtable { { "z", -1 }, { "time", 0.5f } });
			// RotateBy is relative, so every select must be paired with a deselect. A repeated
			// call tilts the item another angle degrees.
			iTween.RotateBy(gameObject , new Hashtable { { "x", angle }, { "time", 0.5f } });
		}
		else
		{
			iTween.MoveTo(gameObject, new Hashtable { { "z", 0 }, { "time", 0.5f } });
			iTween.RotateBy(gameObject , new Hashtable { { "x", -angle }, { "time", 0.5f } });
		}
	}
	
	else if (level)
	{
		if (on)
		{
			// The level item moves to absolute x values: -11 when selected and -12 at rest.
			iTween.MoveTo(gameObject, new Hashtable { { "x", -11 }, { "time", 0.5f } });
			iTween.RotateBy(gameObject , new Hashtable { { "x", angle }, { "time", 0.5f } });
		}
		else
		{
			iTween.MoveTo(gameObject, new Hashtable { { "x", -12 }, { "time", 0.5f } });
			iTween.RotateBy(gameObject , new Hashtable { { "x", -angle }, { "time", 0.5f } });
		}
	}
	else if (options)
	{
		if (on)			// bring this selection forward
		{
			// The z shift is relative and instant, so selecting twice without deselecting moves
			// the item 2 units forward.
			Vector3 temp = transform.position;
			temp.z = temp.z-1f;
			transform.position = temp;
		}
		
		else	// put this selection back
		{
			Vector3 temp = transform.position;
			temp.z = temp.z+1f;
			transform.position = temp;
		}
	}
}
}
