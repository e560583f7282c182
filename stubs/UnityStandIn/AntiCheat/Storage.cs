// Stand-in for CodeStage Anti-Cheat Toolkit's Storage namespace: the game imports it but uses nothing from it
// (this toolkit version keeps ObscuredPrefs in ObscuredTypes); the class only makes the namespace exist.
namespace CodeStage.AntiCheat.Storage
{
    internal static class NamespaceMarker
    {
    }
}
