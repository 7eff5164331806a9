using UnityEngine;

[System.Serializable]
public class checkpoint : MonoBehaviour {

	public bool check = false;
	public Texture Inactive;
	public Texture Active;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// The texture is reassigned every frame from check, so setting check from anywhere changes
		// the look.
		if (!check)
			gameObject.renderer.material.mainTexture = Inactive;
		else
			gameObject.renderer.material.mainTexture = Active;
	}
	
	/// <summary>
	/// Called by message; there is no way back to inactive here.
	/// </summary>
	void  Check  ()  {
		check = true;
	}
}
