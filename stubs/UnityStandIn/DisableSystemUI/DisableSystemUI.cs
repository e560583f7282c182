// Stand-in for the Android helper that hides the navigation bar (immersive mode): off Android there is no bar to hide.
public static class DisableSystemUI
{
    public static void DisableNavUI()
    {
    }
}
