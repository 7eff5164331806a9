using UnityEngine;

public class SpawnPoint : MonoBehaviour 
{
	public int checkPoint;

	public virtual void Start () 
	{
		//disables rendering for SpawnPoints
		this.transform.renderer.enabled = false;	
	}

	public virtual void Update () 
	{
		
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Samurai") || other.CompareTag("Ninja"))
		{	//camera keeps track of the checkpoint progress
			// The camera keeps only higher checkpoints, so re-entering this one changes nothing.
			Camera.mainCamera.SendMessage("triggerCheckPoint", checkPoint);
			this.BroadcastMessage("Check", SendMessageOptions.DontRequireReceiver);
		}
	}
}
