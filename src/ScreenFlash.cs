/*
 * Fades the renderer's material alpha from 0.5 to 0 over 1.5 seconds after each flash() call, and
 * each call restarts the fade.
 */
using UnityEngine;

public class ScreenFlash : MonoBehaviour 
{
	public float timer;
	public bool flashing = false;
	private Color colour;

	public virtual void Start()
	{
	}

	public virtual void Update() 
	{
		if (flashing)
		{
			// At timer 0.75 the alpha is 0.25, and past 1.5 it stays at 0.
			timer += Time.deltaTime;
			//solves for opacity
			float t = Mathf.Lerp(0.5f, 0, timer/1.5f);
			colour = this.renderer.material.color;
			colour.a = t;
			this.renderer.material.color = colour;
			//when over the timer
			if (timer >= 1.5f)	flashing = false;
		}
	}

	public virtual void flash()
	{
		timer = 0;
		flashing = true;
		colour = this.renderer.material.color;
		colour.a = 0.5f;
		this.renderer.material.color = colour;
	}
}
