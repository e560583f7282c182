// Stand-in for Unity's uGUI (UnityEngine.UI): files import the namespace but use nothing from it.
namespace UnityEngine.UI
{
    internal static class NothingUsed
    {
    }
}
