// Stand-in for UnityEngine.SceneManagement.Scene and LoadSceneMode: a loaded scene, known by its name.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }
}
