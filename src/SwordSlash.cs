/*
 * A projectile that moves along its forward axis and destroys itself when time runs out; on
 * trigger contact it sends onDamage with damage to Enemy-tagged colliders or smash to Breakable
 * ones.
 */
using UnityEngine;

[System.Serializable]
public class SwordSlash : MonoBehaviour {
	public float time = 0.2f;
	public float throwSpeed = 20.0f;
	public float damage = 10.0f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// With the defaults it travels about 0.2 × 20 = 4 units before removal.
		time -= Time.deltaTime;
		if(time <= 0){
			Destroy(gameObject);	
		}
		transform.position = transform.position + (transform.forward * throwSpeed * Time.deltaTime);	
	}
	
	void OnTriggerEnter (Collider other) {
	   
	   if (other.gameObject.CompareTag("Enemy")) {
	      other.SendMessage("onDamage", damage);
	   } else if (other.gameObject.CompareTag("Breakable")) {
	      other.SendMessage("smash");
	   }
    } 
}
