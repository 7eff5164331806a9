/*
 * Sets the particle emitter's maximum emission from fan messages: 15000 when on, 10 when off.
 */
using System;

[Serializable]
public class FanParticles : UnityEngine.MonoBehaviour
{
    public bool fanOn;
  public FanParticles() {
  }

    public virtual void Start()
    {

    }

    public virtual void Update()
    {

    }

    public virtual void FanOn()
    {
        this.fanOn = true;
        this.gameObject.particleEmitter.maxEmission = 15000;

    }

    public virtual void FanOff()
    {
        this.fanOn = false;
        this.gameObject.particleEmitter.maxEmission = 10;
    }


    /// <summary>
    /// Flips the local flag, so it matches the fan only if FanOn or FanOff set the matching start
    /// state first.
    /// </summary>
    public virtual void FanSwitch()
    {
        this.fanOn = !(this.fanOn);
        if (this.fanOn)
            this.gameObject.particleEmitter.maxEmission = 15000;
        else
            this.gameObject.particleEmitter.maxEmission = 10;
    }

    public virtual void Main()
    {
    }
} // END FanParticles
