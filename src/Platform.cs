/*
 * Moves a platform along x or y between its starting coordinate and that coordinate plus distance
 * using iTween, switched by On and Off calls. A moveStay platform tweens linearly to one end and
 * stays there, while a moveLoop platform ping-pongs and is only paused or resumed. The stopper
 * flag swaps what On and Off do.
 */
using UnityEngine;

public class Platform : MonoBehaviour
{
    public float distance = 5;
    public float time = 5;
    public string direction = "x";
    public bool moveStay = true;
    public bool moveLoop = false;
    public bool stopper = false;

    /// <summary>
    /// Coordinate on the chosen axis where the platform begins; it is only set when direction is
    /// "x" or "y".
    /// </summary>
    private float start;

    public virtual void Start()
    {
        if (direction == "x")
        {
            start = transform.position.x;
        }
        else if (direction == "y")
        {
            start = transform.position.y;
        }
        if (moveLoop)
        {
            // The loop tween is built once here, then paused until a call resumes it.
            iTween.MoveTo(gameObject, iTween.Hash(direction, start + distance, "time", time, "easeType", "linear", "loopType", "pingPong"));
            iTween.Pause(gameObject);
        }
        // Off on a stopper sets it moving, so a stopper starts out active.
        if (stopper) Off();
    }

    public virtual void On()
    {
        if (stopper)
        {
            if (moveStay)
            {
                // Duration scales with the current offset from start, which keeps speed at
                // distance/time: with distance 5 and time 5, a platform at start+2 takes 2 seconds
                // to get back.
                iTween.MoveTo(gameObject, iTween.Hash(direction, start, "time", time*(((direction == "x") ? transform.position.x : transform.position.y) - start)/distance, "easeType", "linear"));
            }
            else if (moveLoop)
            {
                iTween.Pause(gameObject);
            }
        }
        else
        {
            if (moveStay)
            {
                // Same example toward the far end: 5*(5-2)/5 = 3 seconds.
                iTween.MoveTo(gameObject, iTween.Hash(direction, start + distance, "time", time*(distance - (((direction == "x") ? transform.position.x : transform.position.y) - start))/distance, "easeType", "linear"));
            }
            else if (moveLoop)
            {
                iTween.Resume(gameObject);
            }
        }
    }

    public virtual void Off()
    {
        if (stopper)
        {
            if (moveStay)
            {
                iTween.MoveTo(gameObject, iTween.Hash(direction, start + distance, "time", time * (distance - (((direction == "x") ? transform.position.x : transform.position.y) - start)) / distance, "easeType", "linear"));
            }
            else if (moveLoop)
            {
                iTween.Resume(gameObject);
            }
        }
        else
        {
            if (moveStay)
            {
                iTween.MoveTo(gameObject, iTween.Hash(direction, start, "time", time * (((direction == "x") ? transform.position.x : transform.position.y) - start) / distance, "easeType", "linear"));
            }
            else if (moveLoop)
            {
                iTween.Pause(gameObject);
            }
        }
    }

    public virtual void Update()
    {
    }
}
