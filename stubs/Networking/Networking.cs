// Stand-in for UnityEngine.Networking: the namespace is only imported (Android builds).
namespace UnityEngine.Networking { internal class Placeholder { } }
