/*
 * Hands its GUI skin to the feedback dialog at start and opens that dialog when ShowFeedback is
 * called.
 */
using System;
using UnityEngine;

[Serializable]
public class FeedbackGui : MonoBehaviour
{
    public GUISkin skin;
  public FeedbackGui() {
  }

    public virtual void Start()
    {
        // Set in Start so the dialog already has the skin when ShowFeedback opens it.
        LumosFeedback.skin = this.skin;
    }
    public virtual void ShowFeedback()
    {
        LumosFeedback.ShowDialog();
    }
    public virtual void OnGUI()
    {
    }

    public virtual void Main()
    {
    }
} // END FeedbackGui
