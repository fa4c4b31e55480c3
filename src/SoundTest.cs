/*
 * Plays a short burst of overlapping sound effects through the static SoundManager from a
 * coroutine. The first two effects start on the same frame, then two effects alternate with
 * 0.05-second pauses between them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// This is an iterator, so it only runs when passed to StartCoroutine. Each sound gets 0.5 on
    /// its own handle, then SoundManager.SetSoundVolume(0.1f) is called, in that order every time.
    /// The five 0.05-second waits make the sequence last about 0.25 seconds.
    /// </summary>
    public IEnumerator corutineSound()
    {
        SoundManager.PlaySound("sfx_190005").SetVolume(0.5f);
        SoundManager.SetSoundVolume(0.1f);
        SoundManager.PlaySound("sfx_110002").SetVolume(0.5f);
        SoundManager.SetSoundVolume(0.1f);

        yield return new WaitForSeconds(0.05f);

        SoundManager.PlaySound("sfx_110001").SetVolume(0.5f);
        SoundManager.SetSoundVolume(0.1f);
        yield return new WaitForSeconds(0.05f);
        SoundManager.PlaySound("sfx_110002").SetVolume(0.5f);
        SoundManager.SetSoundVolume(0.1f);
        yield return new WaitForSeconds(0.05f);
        SoundManager.PlaySound("sfx_110001").SetVolume(0.5f);
        SoundManager.SetSoundVolume(0.1f);
        yield return new WaitForSeconds(0.05f);
        SoundManager.PlaySound("sfx_110002").SetVolume(0.5f);
        SoundManager.SetSoundVolume(0.1f);
        yield return new WaitForSeconds(0.05f);
        SoundManager.PlaySound("sfx_110001").SetVolume(0.5f);
        SoundManager.SetSoundVolume(0.1f);
        yield return new WaitForSeconds(0.05f);
    }
}
