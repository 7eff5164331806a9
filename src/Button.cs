/*
 * Drives linked platforms from a pressure button or from a lever toggled by attacks. In button
 * mode it counts characters, enemies and boxes inside the trigger, sends On to every platform on
 * the first arrival and sends Off only when the last one leaves. In lever mode it flips leverOn
 * each time an Attack-tagged collider enters. Green shows the active state; otherwise the base
 * colour chosen once in Start is shown.
 */
using System;
using UnityEngine;

[Serializable]
public class Button : MonoBehaviour
{
    public GameObject[] platforms;
    public bool blue;
    Color colour;
    public bool button;
    public bool lever;
    public bool leverOn;
    /// <summary>
    /// Number of tagged objects now inside the trigger. Thresholds of 1 and 0 make two boxes on the
    /// pad act as a single press.
    /// </summary>
    int thingsOn;
  public Button() {
  }

    public virtual void Start()
    {
        // Blue mode uses (0, 0.5, 1), a light blue; otherwise the base colour is plain red.
        if (this.blue)
            this.colour = new Color(0, 0.5f, 1, 1);
        else
            this.colour = Color.red;
        this.renderer.material.color = this.colour;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (this.button)
        {
            if (other.CompareTag("Ninja") || other.CompareTag("Samurai") || other.CompareTag("Enemy")|| other.CompareTag("Box"))
            {
                this.thingsOn++;
                if (this.thingsOn == 1)
                {
                    this.renderer.material.color = Color.green;
                    // Without options, BroadcastMessage requires a receiver on this object or its
                    // children, and Unity logs an error if there is none.
                    this.BroadcastMessage("On");
                    foreach (GameObject platform in this.platforms)
                        platform.SendMessage("On", null);
                    this.audio.Play();
                }
            }
        }
        // Lever and button handling are independent, so a component with both flags set handles
        // both in the same enter event.
        if (this.lever && other.CompareTag("Attack"))
        {
            this.leverOn = !this.leverOn;
            if (this.leverOn)
            {
                foreach (GameObject platform in this.platforms)
                    platform.SendMessage("On", null);
                this.renderer.material.color = Color.green;
                this.BroadcastMessage("On");
            }
            else
            {
                foreach (GameObject platform in this.platforms)
                    platform.SendMessage("Off", null);
                this.renderer.material.color = this.colour;
                this.BroadcastMessage("On");
            }
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if (this.button)
        {
            if (other.CompareTag("Ninja") || other.CompareTag("Samurai") || other.CompareTag("Enemy") || other.CompareTag("Box"))
            {
                this.thingsOn--;
                // Only the last object leaving switches the platforms off and restores the base
                // colour; a count going from 2 to 1 changes nothing.
                if (this.thingsOn == 0)
                {
                    foreach (GameObject platform in this.platforms)
                        platform.SendMessage("Off", null);
                    this.renderer.material.color = this.colour;
                    this.BroadcastMessage("On");
                    this.audio.Play();
                }
            }
        }
    }

    public virtual void Main()
    {
    }
} // END Button
