// Stand-in for the Unity editor API (UnityEditor): the namespace is only imported (editor builds).
namespace UnityEditor { internal class Placeholder { } }
