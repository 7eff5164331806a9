/*
 * Sends onDamage with damage to whatever enters its trigger, and again on each physics step it
 * stays inside.
 */
using UnityEngine;

public class Spike : MonoBehaviour 
{
	public float damage = 4f;

	public virtual void Start () 
	{
	
	}
	
	public virtual void Update () 
	{
	
	}

	public virtual void OnTriggerStay(Collider other)
	{
		other.SendMessage("onDamage", damage);
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		other.SendMessage("onDamage", damage);
	}
}
