using UnityEngine;

/// <summary>
/// Moves forward at throwSpeed and is destroyed after time seconds or on hitting a tag not in the
/// ignore list.
/// </summary>
public class Shuriken : MonoBehaviour 
{
	public float time = 1.5f;
	public float throwSpeed = 20f;
	public float damage = 2f;

	public virtual void Start()
	{

	}
	
	public virtual void Update() 
	{
		time -= Time.deltaTime;
		//destroy after a point to make sure they arent off screen
		if (time <= 0)		Destroy(this.gameObject);
		//moving to new location
		this.transform.position += this.transform.forward * throwSpeed * Time.deltaTime;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		// An enemy is damaged and then also destroys the star, since Enemy is not exempt.
		if (other.gameObject.CompareTag("Enemy"))
			other.SendMessage("onDamage", damage);
		// Destroy the shuriken on hitting anything that isnt in this list
		if (!other.gameObject.CompareTag("Attack") && !other.gameObject.CompareTag("Trigger") &&
			!other.gameObject.CompareTag("Samurai") && !other.gameObject.CompareTag("Ninja"))
		{
			Destroy(this.gameObject);
		}
	}
}
