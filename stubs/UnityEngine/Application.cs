// Stand-in for UnityEngine.Application and SystemLanguage (Unity engine): settings from the environment
// (UNITY_PERSISTENT_DATA_PATH, UNITY_SYSTEM_LANGUAGE), Quit for the frame loop, OpenURL on the console.
using System;
using System.IO;

namespace UnityEngine
{
    public enum SystemLanguage
    {
        English = 10,
        Korean = 23
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                return string.IsNullOrEmpty(path) ? Path.Combine(Directory.GetCurrentDirectory(), "SaveData") : path;
            }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                string name = Environment.GetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE");
                return Enum.TryParse(name, true, out SystemLanguage language) ? language : SystemLanguage.English;
            }
        }

        // Ends the frame loop (Engine.QuitRequested) and saves PlayerPrefs, as quitting does.
        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.QuitRequested = true;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }
    }
}
