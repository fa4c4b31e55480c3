/*
 * Covers the screen with fadeTexture from OnGUI, changing its alpha by fadeSpeed per second.
 * FadeOut raises alpha to 1, calls its callback and stops drawing. FadeOutIn rises to 1, calls the
 * fade-out callback, waits fadeOutInWaitTime, falls to 0, calls the fade-in callback and stops.
 * Enabling the component restarts from transparent.
 */
using UnityEngine;

public class ScreenFader : MonoBehaviour
{
	private bool bIsFading = false;
	private bool bIsFadingOut = false;
	private bool bIsFadeWaiting = false;
	private float fFadeWaitStartTime = 0f;

	public float fadeSpeed = 0.2f;
	public int drawDepth = -1000;
	public float fadeOutInWaitTime = 0.2f;
    public Texture2D fadeTexture;

    public enum FadeType
    {
        FadeOut = 0,
        FadeOutIn,
    }

    public FadeType eFadeType;

    public delegate void OnCompleted();
    public OnCompleted onCompletedFadeOut;
    public OnCompleted onCompletedFadeIn;

    private float fAlpha = 1.0f;
    private float fFadeDir = -1f;

    void OnEnable()
    {
        // Runs when FadeOut or FadeOutIn turns a disabled component on, resetting alpha to 0; an
        // already enabled fader keeps its current alpha.
        bIsFading = true;
        fAlpha = 0.0f;
        fFadeDir = 1f;
        bIsFadeWaiting = false;

        if(eFadeType == FadeType.FadeOutIn)
        {
            bIsFadingOut = true;
        }
    }

    public void FadeOut(OnCompleted funcCompleted)
    {
        onCompletedFadeOut = funcCompleted;
        onCompletedFadeIn = null;

        // The type is set before enabled, so OnEnable sees the new mode.
        eFadeType = FadeType.FadeOut;
        bIsFading = true;
        fFadeDir = 1f;
        enabled = true;
    }

    public void FadeOutIn(OnCompleted completeFadeOut, OnCompleted completeFadeIn)
    {
        onCompletedFadeOut = completeFadeOut;
        onCompletedFadeIn = completeFadeIn;

        eFadeType = FadeType.FadeOutIn;
        bIsFading = true;
        bIsFadingOut = true;
        fFadeDir = 1f;
        enabled = true;
    }

    void OnGUI()
    {
        if(!bIsFading)
        {
            return;
        }        

        if(bIsFadeWaiting)
        {
            // After the wait, the direction flips to fading in.
            if(Time.time >= fFadeWaitStartTime)
            {
                bIsFadeWaiting = false;
                fFadeDir = -1f;
                bIsFadingOut = false;
            }
        }

        // With the default fadeSpeed of 0.2, a full change from 0 to 1 takes 5 seconds.
        fAlpha += fFadeDir * fadeSpeed * Time.deltaTime;
        fAlpha = Mathf.Clamp01(fAlpha);

        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, fAlpha);
        GUI.depth = drawDepth;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);

        if(eFadeType == FadeType.FadeOut && fAlpha >= 1.0f)
        {
            if(null != onCompletedFadeOut)
                onCompletedFadeOut();

            // Once bIsFading is false, OnGUI returns early and draws nothing.
            bIsFading = false;
        }
        else if(eFadeType == FadeType.FadeOutIn && !bIsFadeWaiting)
        {
            if(fAlpha >= 1.0f && bIsFadingOut)
            {
                // The fade-out branch is not entered again while waiting, because of the check
                // above, so its callback fires once.
                fFadeWaitStartTime = Time.time + fadeOutInWaitTime;
                bIsFadeWaiting = true;

                if(null != onCompletedFadeOut)
                    onCompletedFadeOut();                
            }

            if(fAlpha <= 0.0f && !bIsFadingOut)
            {
                if(null != onCompletedFadeIn)
                    onCompletedFadeIn();
                bIsFading = false;
            }
        }
    }
}
