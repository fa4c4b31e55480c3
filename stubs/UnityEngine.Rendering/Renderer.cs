// Stand-in for UnityEngine.Renderer, MeshRenderer and SpriteRenderer (Unity engine): they hold
// their materials and sprite; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private Material[] m_Materials = new Material[0];
        [System.NonSerialized] private bool m_Instanced;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        // As in Unity, the first read gives this renderer its own copies of the shared materials;
        // later reads give the same copies.
        public Material[] materials
        {
            get
            {
                if (!m_Instanced)
                {
                    Material[] copies = new Material[m_Materials.Length];
                    for (int i = 0; i < copies.Length; i++)
                    {
                        if (m_Materials[i] != null)
                        {
                            copies[i] = new Material(m_Materials[i]);
                            copies[i].name = m_Materials[i].name + " (Instance)";
                        }
                    }
                    m_Materials = copies;
                    m_Instanced = true;
                }
                return (Material[])m_Materials.Clone();
            }
            set
            {
                m_Materials = (Material[])value.Clone();
                m_Instanced = true;
            }
        }

        public Material material
        {
            get
            {
                Material[] all = materials;
                return all.Length > 0 ? all[0] : null;
            }
            set { materials = new Material[] { value }; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] private Sprite m_Sprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }
    }
}
