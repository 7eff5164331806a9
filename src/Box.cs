/*
 * Lets a Samurai-tagged object pick up a physics box. A side contact parents the box to that
 * object, switches gravity off and raises the box half a unit above the carrier's origin.
 * Separating from the carrier calls Drop, which restores gravity. Mass switches to liftedMass
 * while contact lasts and back to normalMass on exit.
 */
using System;
using UnityEngine;

[Serializable]
public class Box : MonoBehaviour
{
    public int normalMass;
    public int liftedMass;
    public bool lifted;
  public Box() {
  }

    public virtual void Start()
    {
        // The int field is assigned to the float mass, so inspector values are whole numbers.
        this.gameObject.rigidbody.mass = this.normalMass;
        this.lifted = false;

    }

    public virtual void Update()
    {


    }


    public virtual void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("Samurai"))
        {
            this.rigidbody.mass = this.liftedMass;

            // Only side hits lift: the first contact normal must point almost straight along x
            // (|x| > 0.9). A normal of (0.3, 0.95, 0), as when landing on top, leaves the box
            // where it is.
            if (collision.contacts[0].normal.normalized.x > 0.9f ||
                collision.contacts[0].normal.normalized.x < -0.9f)
            {

                //lift it
                this.gameObject.transform.parent = collision.gameObject.transform;
                this.rigidbody.useGravity = false;

                // A carrier at y 2 puts the box at y 2.5, with x and z unchanged.
                float liftHeight = this.gameObject.transform.parent.position.y + 0.5f;
                Vector3 position = this.gameObject.transform.position;
                position.y = liftHeight;
                this.gameObject.transform.position = position;
            }
        }
    }

    public virtual void OnCollisionStay(Collision collision)
    {
        if (collision.collider.CompareTag("Samurai"))
            this.rigidbody.mass = this.liftedMass;
    }

    public virtual void OnCollisionExit(Collision collision)
    {
        if (collision.collider.CompareTag("Samurai"))
        {
            this.rigidbody.mass = this.normalMass;
            // Runs on any separation from the carrier, not only after a lift.
            this.Drop();
        }
    }

    public virtual void Drop()
    {
        this.gameObject.transform.parent = null;
        this.rigidbody.useGravity = true;
    }

    public virtual void Main()
    {
    }
} // END Box
