// Stand-in for UnityEngine.Texture, Texture2D and Sprite (Unity engine): images known by name;
// they hold no pixels.
namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
        }
    }

    // Unity makes sprites from textures; here a sprite is made directly and known by its name.
    public class Sprite : Object
    {
    }
}
