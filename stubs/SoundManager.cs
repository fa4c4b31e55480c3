// Stand-in for the SoundManager audio plugin: keeps what would be heard instead of playing it.
// Music is the music playing; PlayedSounds lists the sounds played while sound was not muted
// (a host may clear it).
using System.Collections.Generic;

public static class SoundManager
{
    public class Sound
    {
        public float Volume = 1f;

        public void SetVolume(float volume)
        {
            Volume = volume;
        }
    }

    public static string Music;
    public static bool MusicMuted;
    public static bool SoundMuted;
    public static float MusicVolume = 1f;
    public static float SoundVolume = 1f;
    public static readonly List<string> PlayedSounds = new List<string>();

    public static void PlayMusic(string name)
    {
        Music = name;
    }

    public static Sound PlaySound(string name)
    {
        if (!SoundMuted)
        {
            PlayedSounds.Add(name);
        }
        return new Sound();
    }

    public static void SetMusicMuted(bool mute)
    {
        MusicMuted = mute;
    }

    public static void SetSoundMuted(bool mute)
    {
        SoundMuted = mute;
    }

    public static void SetMusicVolume(float volume)
    {
        MusicVolume = volume;
    }

    public static void SetSoundVolume(float volume)
    {
        SoundVolume = volume;
    }
}
