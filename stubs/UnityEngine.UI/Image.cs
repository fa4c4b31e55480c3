// Stand-in for UnityEngine.UI.Image (Unity UI): shows a sprite; enabled says whether it is drawn.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        [SerializeField] private Sprite m_Sprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }
    }
}
