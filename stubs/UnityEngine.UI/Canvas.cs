// Stand-in for UnityEngine.Canvas (Unity UI): the root of a UI hierarchy; the code only finds it.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
    }
}
