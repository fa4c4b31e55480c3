// Stand-in for UnityEngine.SceneManagement (Unity engine): the code names the namespace but calls
// none of its members, so SceneManager is empty.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
