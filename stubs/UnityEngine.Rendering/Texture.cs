// Stand-in for UnityEngine.Texture, Texture2D and Sprite (Unity engine): images known by name and
// size; they hold no pixels.
namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    // Unity makes sprites from textures; here a sprite is made directly and known by its name.
    public class Sprite : Object
    {
    }
}
