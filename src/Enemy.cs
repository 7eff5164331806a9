/*
 * A patrolling enemy that walks along its forward axis and turns round at walls, ledges and
 * players behind it. It charges at 2.5 times speed when a player is within 10 units ahead and the
 * ground continues. onDamage lowers its health, and Update destroys it once health reaches zero.
 * Touching anything not tagged Enemy sends that object onDamage.
 */
using System;
using UnityEngine;

[Serializable]
public class Enemy : MonoBehaviour
{
    public int health;
    public int moveSpeed;
    public int damage;
    public bool inSights;
  public Enemy() {
    this.health = 3;
    this.moveSpeed = 5;
    this.damage = 1;
  }

    public virtual void Start()
    {
        // Faces 90 degrees about y at start.
        this.transform.rotation = Quaternion.Euler(0, 90, 0);
    }

    public virtual void onDamage(int damage)
    {
        this.health -= damage;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Ninja") || other.CompareTag("Samurai"))
            other.SendMessage("onDamage", this.damage);
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        if (!(collision.collider.CompareTag("Enemy")))
            collision.gameObject.SendMessage("onDamage", this.damage, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void Update()
    {
        // Destroy is deferred, so the movement below still runs this frame.
        if (this.health <= 0)
            UnityEngine.Object.Destroy(this.gameObject);

        RaycastHit hit;
        RaycastHit behindHit;
        // The look-ahead ray starts one unit in front of the enemy and reaches 10 units further.
        if (Physics.Raycast(this.transform.position + this.transform.forward, this.transform.forward, out hit, 10f))
        {
            if ((hit.collider.CompareTag("Samurai") || hit.collider.CompareTag("Ninja")))
            {
                // Probes for ground 1.5 units below a point two units ahead, so a charge only
                // continues over solid ground.
                if (Physics.Raycast(this.transform.position + 2 * this.transform.forward, -this.transform.up, 1.5f))
                {
                    this.inSights = true;
                    // With the default moveSpeed of 5, a charge covers 12.5 units per second. The
                    // return skips the turning checks.
                    this.transform.position = this.transform.position + this.transform.forward * (this.moveSpeed * 2.5f) * Time.deltaTime;
                    return;
                }
            }
        }
        this.inSights = false;
        this.transform.position = this.transform.position + this.transform.forward * this.moveSpeed * Time.deltaTime;

        // Turning checks run in order: a Ground, Box or Platform within 1.5 ahead, then missing
        // ground two units ahead, then a player within 1.5 behind the rear.
        if (Physics.Raycast(this.transform.position, this.transform.forward, out hit, 1.5f) &&
            (hit.collider.CompareTag("Ground") || hit.collider.CompareTag("Box") || hit.collider.CompareTag("Platform")))
        {
            // Multiplying by a 180-degree yaw reverses the facing without changing tilt.
            this.transform.rotation = this.transform.rotation * Quaternion.Euler(0, 180, 0);
        }

        else if (!Physics.Raycast(this.transform.position + 2 * this.transform.forward, -this.transform.up, 1.5f))
        {
            this.transform.rotation = this.transform.rotation * Quaternion.Euler(0, 180, 0);
        }
        else if (Physics.Raycast(this.transform.position - 1.5f * this.transform.forward, -this.transform.forward, out behindHit, 1.5f))
        {
            if (behindHit.collider.CompareTag("Samurai") || behindHit.collider.CompareTag("Ninja"))
            {
                this.transform.rotation = this.transform.rotation * Quaternion.Euler(0, 180, 0);
            }
        }
    }

    public virtual void Main()
    {
    }
} // END Enemy
