// Stands in for Unity (UnityEngine.SceneManagement): loading a scene by build index at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.nextScene = sceneBuildIndex;
    }

    public struct Scene
    {
        public string name;
    }

    public enum LoadSceneMode { Single, Additive }
}
