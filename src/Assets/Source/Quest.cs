/*
 * A value record for one quest: identity and text (number, name, type, info), goal and progress
 * counters, reward type, count and step, and open, ready and step flags. All fields are held as
 * obscured types. A default instance has zeros and null strings.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public struct Quest
{
    private ObscuredInt no;
    private ObscuredString name;
    private ObscuredString type;
    private ObscuredString info;
    private ObscuredInt goal;
    private ObscuredInt goal_step;
    private ObscuredInt cnt;
    private ObscuredString reward_type;
    private ObscuredInt reward_cnt;
    private ObscuredInt reward_step;
    private ObscuredInt open;
    private ObscuredInt ready;
    private ObscuredInt step;

    public ObscuredInt NO { get { return no; } set { no = value; } }
    public ObscuredString NAME { get { return name; } set { name = value; } }
    public ObscuredString TYPE { get { return type; } set { type = value; } }
    public ObscuredString INFO { get { return info; } set { info = value; } }
    public ObscuredInt GOAL { get { return goal; } set { goal = value; } }
    /// <summary>
    /// The abbreviated properties map to the full field names: G_STEP is goal_step, and R_TYPE,
    /// R_CNT and R_STEP are the reward fields.
    /// </summary>
    public ObscuredInt G_STEP { get { return goal_step; } set { goal_step = value; } }
    public ObscuredInt CNT { get { return cnt; } set { cnt = value; } }
    public ObscuredString R_TYPE { get { return reward_type; } set { reward_type = value; } }
    public ObscuredInt R_CNT { get { return reward_cnt; } set { reward_cnt = value; } }
    public ObscuredInt R_STEP { get { return reward_step; } set { reward_step = value; } }
    public ObscuredInt OPEN { get { return open; } set { open = value; } }
    public ObscuredInt READY { get { return ready; } set { ready = value; } }
    /// <summary>
    /// Since Quest is a struct, updates such as CNT or STEP made through a copy must be written
    /// back to wherever the quest is stored.
    /// </summary>
    public ObscuredInt STEP { get { return step; } set { step = value; } }
}
