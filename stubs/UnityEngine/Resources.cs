// Stand-in for UnityEngine.Resources and TextAsset (Unity engine): assets the host registers, or
// files under a Resources folder beside the program.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private byte[] m_Bytes;

        internal TextAsset(byte[] bytes)
        {
            m_Bytes = bytes;
        }

        public byte[] bytes { get { return m_Bytes; } }
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

        // Host: registers an asset under a path. A GameObject becomes a prefab: it leaves the scene
        // (no messages, not active in the hierarchy) and its copies come out active.
        public static void Register(string path, Object asset)
        {
            if (asset is GameObject go)
            {
                go.m_ActiveSelf = true;
                MarkAsset(go);
            }
            s_Assets[path] = asset;
        }

        private static void MarkAsset(GameObject go)
        {
            go.m_IsAsset = true;
            Engine.s_Objects.Remove(go);
            foreach (Transform child in go.m_Transform.m_Children)
                MarkAsset(child.m_GameObject);
        }

        public static Object Load(string path)
        {
            if (s_Assets.TryGetValue(path, out Object asset))
                return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            foreach (string extension in new[] { ".bytes", ".txt" })
            {
                if (File.Exists(file + extension))
                    return new TextAsset(File.ReadAllBytes(file + extension)) { name = Path.GetFileName(path) };
            }
            return null;
        }
    }
}
