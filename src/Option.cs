/*
 * Keeps the music and sound-effect toggles in step with SoundManager and the "BGM" and "SFX"
 * PlayerPrefs keys. Start restores both settings when the object loads. BGMCheck and SFXCheck
 * apply a toggle change and save it immediately.
 */
using UnityEngine;
using UnityEngine.UI;

public class Option : MonoBehaviour
{
    [SerializeField] Toggle _soundBGM;
    [SerializeField] Toggle _soundSFX;

    void Start()
    {
         string keySound = PlayerPrefs.GetString("BGM");

            // Only the exact string "Off" means muted; any other stored value, or none at all,
            // turns music on.
            if (keySound == "Off")
            {
                _soundBGM.isOn = false;
                // Mute / Un-mute a sound
                SoundManager.SetMusicMuted(true);
            }
            else
            {
                _soundBGM.isOn = true;
                // Music is started only on this branch, so the muted branch leaves it stopped
                // until BGMCheck starts it.
                SoundManager.PlayMusic("Goat");
                // Set the music's volume to 100%
                SoundManager.SetMusicVolume(1.0f);
            }

         keySound = PlayerPrefs.GetString("SFX");

            // Same rule for effects: anything but "Off" leaves sound on at full volume.
            if (keySound == "Off")
            {
                _soundSFX.isOn = false;
                SoundManager.SetSoundMuted(true);
            }
            else
            {
                _soundSFX.isOn = true;
                // Set the sound's volume to 100%
                SoundManager.SetSoundVolume(1.0f);
            }
    }

    public void GoToHomePage()
    {
        // Opens the game's external page in the system browser.
        Application.OpenURL("https://community.example/gamepage");
    }


    public void BGMCheck()
    {
        // Turning music on unmutes it, restarts the track at full volume and saves "On"; turning
        // it off only mutes it and saves "Off".
        if(_soundBGM.isOn == true)
        {
            //BGMSoundButton // BGMSoundOn
            SoundManager.SetMusicMuted(false);
            SoundManager.PlayMusic("Goat");
            // Set the music's volume to 100%
            SoundManager.SetMusicVolume(1.0f);

            PlayerPrefs.SetString("BGM", "On");
            PlayerPrefs.Save();
        }
        else
        {
            //BGMSoundButton // BGMSoundOff
            SoundManager.SetMusicMuted(true);

            PlayerPrefs.SetString("BGM", "Off");
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Effects are only muted or unmuted here; their volume is set only in Start.
    /// </summary>
    public void SFXCheck()
    {
        if (_soundSFX.isOn == true)
        {
            SoundManager.SetSoundMuted(false);
            PlayerPrefs.SetString("SFX", "On");
            PlayerPrefs.Save();
        }
        else
        {
            SoundManager.SetSoundMuted(true);
            PlayerPrefs.SetString("SFX", "Off");
            PlayerPrefs.Save();
        }
    }

}
