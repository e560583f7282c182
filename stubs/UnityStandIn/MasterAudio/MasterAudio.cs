// Stand-in for the DarkTonic Master Audio asset: files import the namespace but use nothing from it.
namespace DarkTonic.MasterAudio
{
    internal static class NothingUsed
    {
    }
}
