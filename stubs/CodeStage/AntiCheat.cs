// Stand-in for the CodeStage Anti-Cheat Toolkit: its namespaces are only imported.
namespace CodeStage.AntiCheat.ObscuredTypes { internal class Placeholder { } }
namespace CodeStage.AntiCheat.Storage { internal class Placeholder { } }
