// Stand-in for UnityEngine.Material (Unity engine): a shader and its colour properties, kept in a
// dictionary; a new material has "_Color" white.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private Shader m_Shader;
        private readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();

        public Material(Shader shader)
        {
            m_Shader = shader;
            name = shader != null ? shader.name : "";
            m_Colors["_Color"] = Color.white;
        }

        public Material(Material source)
        {
            m_Shader = source.m_Shader;
            name = source.name;
            m_Colors = new Dictionary<string, Color>(source.m_Colors);
        }

        // Builds the material from shader source; the shader is named by the source's
        // Shader "name" header.
        public Material(string contents)
            : this(Shader.Find(ShaderName(contents)))
        {
        }

        private static string ShaderName(string contents)
        {
            int start = contents.IndexOf('"') + 1;
            int end = contents.IndexOf('"', start);
            return contents.Substring(start, end - start);
        }

        public Shader shader
        {
            get { return m_Shader; }
            set { m_Shader = value; }
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public bool HasProperty(string name)
        {
            return m_Colors.ContainsKey(name);
        }

        public Color GetColor(string name)
        {
            Color value;
            m_Colors.TryGetValue(name, out value);
            return value;
        }

        public void SetColor(string name, Color value)
        {
            m_Colors[name] = value;
        }

        public bool SetPass(int pass)
        {
            return true;
        }
    }
}
