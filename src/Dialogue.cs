/*
 * Shows a sequence of text boxes once, when the Samurai or Ninja enters its trigger. Entering
 * first tells every Trigger-tagged object to KillIfRun, which destroys any dialogue already
 * running, and then starts the show coroutine. Each text stays up for advanceTimer seconds or
 * until Enter is pressed, followed by a half-second gap. OnGUI draws the current entry while
 * display is set.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Dialogue : MonoBehaviour
{
  public Dialogue() {
    this.ninjaTrigger = true;
    this.samuraiTrigger = true;
    this.advanceTimer = 10f;
  }
    public GUIStyle customGuiStyle;
    public bool ninjaTrigger;
    public bool samuraiTrigger;
    public string[] texts;
    public float advanceTimer;
    bool triggered;
    bool cancelWait;
    bool display;
    int iterator;

    public virtual void Start()
    {
        // Hides the trigger volume's mesh, so only the GUI text is seen.
        this.transform.renderer.enabled = false;
    }

    public virtual void Wait(float waitTime)
    {
        new WaitForSeconds(waitTime);
        cancelWait = false;
    }

    public virtual void Update()
    {
        
        // Update sets cancelWait from the Enter keys. show clears it at the start of each text, so
        // a press during the gap does not skip the next text.
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
            cancelWait = true;
    }

    public virtual IEnumerator show()
    {
        
        while (iterator < texts.Length)
        {
            this.display = true;
            cancelWait = false;
            float startTime = Time.time;
            // Checks once per frame; with the default advanceTimer of 10, a text nobody skips
            // stays up 10 seconds.
            while (!((Time.time - startTime >= advanceTimer)||(cancelWait)))
                yield return null;
            this.display = false;
            iterator += 1;
            startTime = Time.time;
            // A half-second blank pause follows each text, including the last.
            while(Time.time - startTime < 0.5f)
                yield return null;
        }
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if ((other.CompareTag("Samurai") && this.samuraiTrigger) || (other.CompareTag("Ninja") && this.ninjaTrigger))
        {
            if (!(this.triggered))
            {
                GameObject[] triggers = GameObject.FindGameObjectsWithTag("Trigger");
                foreach (GameObject trigger in triggers)
                    trigger.SendMessage("KillIfRun", null, SendMessageOptions.DontRequireReceiver);
                // Set only after the KillIfRun loop, so this object, if it is tagged Trigger, does
                // not destroy itself.
                triggered = true;
                this.StartCoroutine(this.show());
            }
        }

    }

    public virtual void KillIfRun()
    {
        if (triggered)
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }

    public virtual void OnGUI()
    {
        if (display)
        {
            // The box is 400 by 150 at the bottom of the screen, with its left edge 250 left of
            // centre: x 390 on a screen 1280 wide.
            GUI.Box(new Rect(Screen.width/2-250,Screen.height-150,400,150), texts[iterator], customGuiStyle);
        }
    }

    public virtual void Main()
    {
    }
} // END Dialogue
