// 안드로이드 내비게이션 바 숨김 (몰입 모드). 안드로이드가 아닌 곳에는 숨길 바가 없다
public static class DisableSystemUI
{
    public static void DisableNavUI()
    {
    }
}
