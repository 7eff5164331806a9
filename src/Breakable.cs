/*
 * Removes its object when something sends it the smash message, and does nothing else.
 */
using System;
using UnityEngine;

[Serializable]
public class Breakable : MonoBehaviour
{
  public Breakable() {
  }

    public virtual void Start()
    {

    }

    public virtual void Update()
    {
        

    }

    public virtual void smash()
    {
    	// Destroy takes effect at the end of the frame.
    	UnityEngine.Object.Destroy(this.gameObject);
    }


    public virtual void Main()
    {
    }
} // END Breakable
