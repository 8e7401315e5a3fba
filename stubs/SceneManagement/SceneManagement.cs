// Stand-in for UnityEngine.SceneManagement: the namespace is only imported.
namespace UnityEngine.SceneManagement { internal class Placeholder { } }
