// Stand-in for UnityEngine.WWW (Unity engine): only the type is used, as the argument of
// WWWAsyncCallback and TableManager.ReadTable; no request is made.
namespace UnityEngine
{
    public class WWW
    {
    }
}
