/*
 * Splits a seconds count into hour, minute, second or day, hour, minute arrays, formats a
 * localized day-hour-minute string, and rebuilds a seconds value from a date array.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class ItemTimer
{
    // 연금제단
    const int GOLD = 0;
    /// <summary>
    /// These constants serve only as slot indices in itemtimer: GEM holds hours, GOLD minutes and
    /// BP seconds.
    /// </summary>
    const int BP = 1;
    const int GEM = 2;

    /// <summary>
    /// For example, 3725 seconds gives hours 1 at GEM, minutes 2 at GOLD and seconds 5 at BP. Hours
    /// are not capped at 24.
    /// </summary>
    public ObscuredInt[] itemtimer(ObscuredFloat time)
    {
        ObscuredInt[] date = new ObscuredInt[3] { 0, 0, 0 };        
        date[GEM] = (int)(time / 3600);
        date[GOLD] = (int)(((time % 3600) / 60));
        date[BP] = (int)((time) % 60);
        return date;
    }
    public ObscuredInt[] EventPackageTimer(ObscuredFloat time)
    {
        ObscuredInt[] date = new ObscuredInt[4] { 0, 0, 0, 0 };
        ObscuredInt dayVariation = 86400;
        date[0] = (int)(time / dayVariation);
        date[1] = (int)((time - date[0] * dayVariation) / 3600);
        date[2] = (int)((time - date[0] * dayVariation - date[1] * 3600) / 60);
        date[3] = (int)((time) % 60);
        return date;
    }
    public ObscuredString PlayTimeTimer(ObscuredFloat time)
    {
        ObscuredInt[] date = new ObscuredInt[3] { 0, 0, 0 };
        ObscuredString str = string.Empty;
        date[0] = (int)(time / 86400);
        date[1] = (int)((time - date[0] * 60 * 60 * 24) / 3600);
        date[2] = (int)((time - date[0] * 60 * 60 * 24 - date[1] * 3600) / 60);
        str = string.Format(CSingleton<StringManager>.Instance.GetString("str_day_hour_minute"), date[0], date[1], date[2]);
        return str;
    }
    public ObscuredInt[] PlayTimeString(ObscuredFloat time)
    {
        ObscuredInt[] date = new ObscuredInt[3] { 0, 0, 0 };
        date[0] = (int)(time / 86400);
        date[1] = (int)((time - date[0] * 60 * 60 * 24) / 3600);
        date[2] = (int)((time - date[0] * 60 * 60 * 24 - date[1] * 3600) / 60);
        return date;
    }
    public ObscuredFloat DateToTimestamp(ObscuredInt[] date)
    {
        ObscuredInt dayVariation = 86400;
        ObscuredFloat day = (float)(int)date[0] * (int)dayVariation;
        ObscuredFloat hour = ((int)date[1] * 3600) + ((int)date[0] / dayVariation);
        ObscuredFloat minutes = ((int)date[2] * 60) +  (((int)date[1] / 3600) * ((int)date[0] / dayVariation));
        return day + hour + minutes;
    }
}
