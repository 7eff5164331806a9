/*
 * Starts the Walk clip at six times normal speed when the object starts; nothing else runs.
 */
using System;

[Serializable]
public class WalkAnimation : UnityEngine.MonoBehaviour
{
  public WalkAnimation() {
  }

    public virtual void Start()
    {
        this.animation["Walk"].speed = 6;
        this.animation.Play("Walk");
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
} // END WalkAnimation
