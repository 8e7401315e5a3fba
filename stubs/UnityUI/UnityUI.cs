// Stand-in for Unity UI (UnityEngine.UI): the namespace is only imported.
namespace UnityEngine.UI { internal class Placeholder { } }
