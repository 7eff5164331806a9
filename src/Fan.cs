/*
 * Pushes the Ninja along the fan's up direction while the fan is on, with force falling off
 * linearly with distance from the parent's position. The On and Off messages both toggle the state
 * and broadcast FanSwitch, so child particles follow.
 */
using System;
using UnityEngine;

[Serializable]
public class Fan : MonoBehaviour
{
    public float fanForce;
    public bool defaultOn;
    public bool on;
  public Fan() {
  }

    public virtual void Start()
    {
        this.on = this.defaultOn;
        if (this.on)
            this.BroadcastMessage("FanOn");
        else
            this.BroadcastMessage("FanOff");
    }

    public virtual void Update()
    {

    }


    public virtual void On()
    {
        this.on = !this.on;
        this.BroadcastMessage("FanSwitch");
    }

    public virtual void Off()
    {
        this.on = !this.on;
        this.BroadcastMessage("FanSwitch");
    }

    public virtual void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Ninja") && this.on)
        {
            Vector3 difference = other.transform.position - this.transform.parent.position;
            float distance = difference.magnitude;
            // Force scales by (20 - distance) / 20: 75% of fanForce at 5 units, none at 20. A
            // parent transform is required for the distance.
            other.rigidbody.AddForce(this.transform.rotation * Vector3.up * this.fanForce * (20 - distance) / 20);
        }
    }

    public virtual void Main()
    {
    }
} // END Fan
