using UnityEngine;

public class Pipe : MonoBehaviour {
	/// <summary>
	/// Starts off, so red.
	/// </summary>
	private bool on;
		
		// Use this for initialization
		public void Start () {

		}
		
		// Update is called once per frame
		public void Update () {	
			if(on)
				renderer.material.color = Color.green;
		else
				renderer.material.color = Color.red;
		}
		
		public void Power()
		{
			// Each call toggles, so two sources powering it cancel out.
			on = !on;
		}
}
