/// <summary>
/// 게임 상수 모음 (enum / int 상수).
/// </summary>

// 재료 목록 순서 (시스템 번호 순) : DataManager.ExecReturnIdx 가 m_Material 인덱스로 바꾼다.
public enum ShopButton
{
    WEAPON_NORMAL, ARMOR_NORMAL, WEAPON_RARE, ARMOR_RARE, WEAPON_LEGEND, ARMOR_LEGEND, ARMOR_SET, WINGS_PRI, TAIL_PRI,
    WEAPON_NORMAL_PR, ARMOR_NORMAL_PR, WEAPON_RARE_PR, ARMOR_RARE_PR, WEAPON_LEGEND_PR, ARMOR_LEGEND_PR, ARMOR_SET_PRI, WING_TAIL_PRI, WINGS_PRIUM_PRI,
    WEAPON_NORMAL_RARE, ARMOR_NORMAL_RARE, WEAPON_RARE_RARE, ARMOR_RARE_RARE, WEAPON_LEGEND_RARE, ARMOR_LEGEND_RARE, ARMOR_SET_RARE, WING_TAIL_RARE, WINGS_PRIUM_RARE,
    WEAPON_NORMAL_LEGEND, ARMOR_NORMAL_LEGEND, WEAPON_RARE_LEGEND, ARMOR_RARE_LEGEND, WEAPON_LEGEND_LEGEND, ARMOR_LEGEND_LEGEND, ARMOR_SET_LEGEND, WING_TAIL_LEGEND, WINGS_PRIUM_LEGEND,
    WEAPON_NORMAL_LEGEND_PR, ARMOR_NORMAL_LEGEND_PR
}

// 악세사리 능력 번호 (Acc 테이블 set_no)
public enum AbilityID
{
    Acc_Add_Enchant = 25,   // 강화 확률 증가
    Acc_Relic = 38,         // 보유 악세사리 수 보너스
    Acc_Dec_Dia = 45,       // 강화 다이아 감소율
    Acc_Add_Catalyst = 47,  // 촉매 확률 증가
}

public static class AccAbiltyType
{
    public const int STR_UP = 15;
    public const int COUNTER = 16;
    public const int IGNORE = 27;
    public const int GOLD_COST = 43;
}

// 광고 보상 시 스킬 / 펫 스킬 발동 (악세사리 능력 번호)
public static class Index
{
    public const int AdSkillStart = 34;
    public const int PetSkillStart = 35;
}

// RelicAbility.Get_Main 유물 번호
public static class MainAbiltyType
{
    public const int SKILL = 7;
    public const int HEALING = 17;
    public const int GOLD_COST = 24;
}

// 전설 유물 리스트 인덱스
public static class ShopSkillType
{
    public const int HEALTH = 0;
    public const int POWER = 1;
    public const int MELEE = 4;
}

public static class CONST
{
    // PlayerData.m_Material 인덱스
    public static class INGREDIENTS_TYPE
    {
        public const int VANILA = 6, SUGAR = 7, CHOCLAT = 8, MILK = 9;
        public const int BREAD = 23, BERRY = 24, ICE = 25, CREAM = 26;
        public const int V_PODA = 32, C_NUT = 33, A_GAR = 34, KESHEW = 35;
        public const int BLUE_M = 10, ORANGE = 11, JELLO = 12, DAIGU = 13, LIME = 14, MINT = 15, R_BEAN = 16, CHERRY = 17;
    }

    // PlayerData.m_Catal 인덱스
    public static class CATALYST_TYPE
    {
        public const int NORMAL_CLICK = 0;
        public const int BID = 1;
        public const int RICH = 2;
    }
}

public enum eAncientRelic
{
    KISSOFDEAD = 2,
}

// 코스튬 BIT_NO
public enum eCostumeConst
{
    COSTUME_SILVER_KNIGHT_SWORD = 1,
    COSTUME_FAIRY_SET = 32,
    COSTUME_STAR_BATTERY_SET = 64,
    COSTUME_PAPER_CUTTER = 1024,
    COSTUME_DENIM_SET = 2048,
    COSTUME_WAKIZASHI = 2048,
    COSTUME_DRAPE_ARMOR = 524288,
    COSTUME_ASSASSIN_SKULL_RIDE = 33554432,
    COSTUME_RIBBON_SWORD = 33554432,
}

// 촉매 슬롯 (PlayerData.m_Catal 인덱스)
public enum eINGSlot
{
    CATAL_BLUE = 0,
    CATAL_PURPLE = 1,
    CATAL_RED = 2,
    CATAL_MAGIC = 3,
}

public enum StringCatalog
{
    Mythril = 3,
}

// PlayerData.SpecialState 비트
public enum SpecialState
{
    MythTake = 2,
}

// 악세사리 연출 (GetEffect.AboutAccessory)
public enum eACCESSORY_STATE
{
    SUCCESS = 0,
    SUCCESS_UP = 2,
    SET = 3,
}

// 운영 이벤트 번호
public enum OurEventState
{
    Diaburst = 4,
}

// 미션 번호 ("D" 타입)
public enum MissionType
{
    DEATH = 8,
}

public class Mission
{
    // 미션 번호 ("S" 타입)
    public enum CONDITION_TYPE
    {
        ARMORCHANGE = 3,
    }
}

public class GoogleEventName
{
    // 순위표 번호 (GPGSManager.ReportScore)
    public enum MONUMENT_type
    {
        BANGCHI = 3,
    }
}
