/*
 * Sends On and Off to linked platforms from a counted pressure pad or from a lever toggled by
 * attacks, with sound on each change. Activation plays an On clip and broadcasts Power. With
 * onePressOnly set, the first activation latches it. Incoming On and Off messages set leverOn, and
 * Update reads leverOn together with the pad count to pick a Green or Red idle clip whenever no
 * clip is playing.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonAnimated : MonoBehaviour
{
    public GameObject[] platforms;
    public bool button;
    public bool lever;
    public bool leverOn;
    /// <summary>
    /// When set, every enter and exit is ignored once pressed is true, so the first activation is
    /// permanent and leaving the pad never sends Off.
    /// </summary>
    public bool onePressOnly;
    public bool pressed;
    int thingsOn;
  public ButtonAnimated() {
  }

    public virtual void Start()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (this.button)
        {
            if (other.CompareTag("Ninja") || other.CompareTag("Samurai") || other.CompareTag("Enemy") || other.CompareTag("Box"))
            {
                // With onePressOnly false this test always passes; with it true, only the first
                // press gets through.
                if (!this.onePressOnly || !this.pressed)
                {
                    this.thingsOn++;
                    if (this.thingsOn == 1)
                    {
                        // DontRequireReceiver lets the broadcast go out even if nothing on this
                        // object or its children handles Power.
                        this.BroadcastMessage("Power", SendMessageOptions.DontRequireReceiver);
                        foreach (GameObject platform in this.platforms)
                            platform.SendMessage("On", null);
                        this.audio.Play();
                        this.pressed = true;
                        // The On clip runs at 22 times speed for a pad press but at 2 for a lever
                        // hit.
                        this.animation["On"].speed = 22;
                        this.animation.Play("On");
                    }
                }

            }
        }
        if (this.lever)
        {
            if (other.CompareTag("Attack"))
            {
                if (!this.onePressOnly || !this.pressed)
                {
                    this.leverOn = !this.leverOn;
                    this.audio.Play();
                    if (this.leverOn)
                    {
                        foreach (GameObject platform in this.platforms)
                        {
                            platform.SendMessage("On", null);
                            // pressed is set inside the loop, so with an empty platforms array a
                            // lever hit does not latch a onePressOnly lever.
                            this.pressed = true;
                        }
                        this.BroadcastMessage("Power");
                        this.animation["On"].speed = 2;
                        this.animation.Play("On");
                    }
                    else
                    {
                        foreach (GameObject platform in this.platforms)
                        {
                            platform.SendMessage("Off", null);
                            this.pressed = true;
                        }
                        this.BroadcastMessage("Power");
                    }
                }
            }
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if (this.button)
        {
            if (other.CompareTag("Ninja") || other.CompareTag("Samurai") || other.CompareTag("Enemy") || other.CompareTag("Box"))
            {
                if (!this.onePressOnly || !this.pressed)
                {
                    // Exit uses the same latch test, so under onePressOnly the count of 1 from
                    // entry stays and Update keeps choosing Green.
                    this.thingsOn--;
                    if (this.thingsOn == 0)
                    {
                        foreach (GameObject platform in this.platforms)
                            platform.SendMessage("Off", null);
                        //Flash off
                        this.BroadcastMessage("Power", SendMessageOptions.DontRequireReceiver);
                        this.audio.Play();
                    }
                }

            }
        }
    }

    /// <summary>
    /// Lets other components set leverOn by message. This changes only the idle clip; no platform
    /// is messaged.
    /// </summary>
    public virtual void On()
    {
        this.leverOn = true;
    }

    public virtual void Off()
    {
        this.leverOn = false;
    }

    public virtual void Update()
    {
        // The idle clip is chosen only when no clip is playing, so the On animation finishes
        // first. An active lever or any object on the pad gives Green, otherwise Red.
        if (!this.animation.isPlaying)
            if (this.leverOn || this.thingsOn != 0)
                this.animation.Play("Green");
            else
                this.animation.Play("Red");
    }

    public virtual void Main()
    {
    }
} // END ButtonAnimated
