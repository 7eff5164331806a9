/*
 * Plays the character's attack, jump and run clips from player input each frame. A controllable
 * flag gates all of it, and other code can switch that flag through setControllableAnimations.
 */
using System;

[Serializable]
public class Animations : UnityEngine.MonoBehaviour
{
    public bool onGround;
    public bool controllable;
  /// <summary>
  /// Starts controllable, so input drives animations until setControllableAnimations(false) is
  /// called.
  /// </summary>
  public Animations() {
    this.controllable = true;
  }

    public virtual void Start()
    {
    }

    public virtual void RunAnimation()
    {
        // Uses the same run speed as the horizontal branch in Update: 22 times normal playback.
        this.animation["run"].speed = 22f;
        this.animation.Play("run");
    }

    public virtual void Update()
    {
        // While the game is paused with a timeScale of zero, no clip is started from input.
        if (this.controllable && UnityEngine.Time.timeScale != 0)
        {
            if (UnityEngine.Input.GetButtonDown("Attack"))
            {
                this.animation["attack"].speed = 10f;
                this.animation.Play("attack");
            }

            // Later checks in the same frame win, because Play in its default mode stops the other
            // clips on its layer. Holding horizontal input therefore replaces a jump or attack
            // started this frame with run.
            if (UnityEngine.Input.GetAxisRaw("Vertical") != 0)
            {
                this.animation["jump"].speed = 5f;
                this.animation.Play("jump");
            }

            if (UnityEngine.Input.GetAxisRaw("Horizontal") != 0)
            {
                this.animation["run"].speed = 22f;
                this.animation.Play("run");
            }
        }
    }

    
    public virtual void setControllableAnimations(bool control)
    {
        this.controllable = control;
    }


    public virtual void Main()
    {
    }
} // END Animations
