/*
 * Shows on its renderer whether the ninja or the samurai is present. ninjapic picks which
 * character this picture stands for. NinjaIn/NinjaOut and SamIn/SamOut messages set the flags, and
 * Update turns them into a green or red texture.
 */
using System;
using UnityEngine;

[Serializable]
public class EndScript : MonoBehaviour
{
    public bool ninja;
    public bool samurai;

    public bool ninjapic;
    public Texture ninjared;
    public Texture ninjagreen;
    public Texture samred;
    public Texture samgreen;



  public EndScript() {
  }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // The texture is reassigned every frame, so a flag change shows on the next Update.
        if (this.ninjapic)
        {
            if (this.ninja)
                this.renderer.material.mainTexture = this.ninjagreen;
            else
                this.renderer.material.mainTexture = this.ninjared;
        }
        else
            if (this.samurai)
                this.renderer.material.mainTexture = this.samgreen;
            else
                this.renderer.material.mainTexture = this.samred;
    }

    public virtual void NinjaIn()
    {
        this.ninja = true;
    }

    public virtual void NinjaOut()
    {
        this.ninja = false;
    }
    public virtual void SamIn()
    {
        this.samurai = true;
    }

    public virtual void SamOut()
    {
        this.samurai = false;
    }


    public virtual void Main()
    {
    }
} // END EndScript
