/*
 * A value record for one roulette entry: number, name, path and an integer time.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public struct Roulette
{
    private ObscuredInt no;
    private ObscuredString name;
    private ObscuredString path;
    private ObscuredInt time;

    public ObscuredInt NO { get { return no; } set { no = value; } }
    public ObscuredString NAME { get { return name; } set { name = value; } }
    public ObscuredString PATH { get { return path; } set { path = value; } }
    public ObscuredInt TIME { get { return time; } set { time = value; } }
}
