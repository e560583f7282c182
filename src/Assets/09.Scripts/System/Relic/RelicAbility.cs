/*
 * Computes relic stat bonuses, display data and upgrade costs from per-relic constants and the
 * player's saved relic levels. Each public method first calls SelectRelic, which fills a
 * RelicValue from a hard-coded table and reads the current level from PlayerData. It then derives
 * one of these from that level: stat values (Get_Main, Get_Side), display info (Get_RelicInfo),
 * the gold or diamond price of the next level (CostRelic, CostEvolution), gold spent so far
 * (TotalCostRelic), or refunds for lowering a level (Rollback). Every EvolutionLv levels counts as
 * one evolution, and diamond prices come from diaPrice indexed by that evolution count.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class RelicAbility : CSingleton<RelicAbility> {

    // 프리미엄 유적별 가격
    private ObscuredInt[] diaPrice =
                                     { 100, 300, 700, 1500, 3000 };

    // 프리미엄 유적별 개수
    public ObscuredInt[] RelicNum =
                                    { 3, 7, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25, 26 };

    /// <summary>
    /// Main bonus at the relic's saved level. For relic 3 at level 62 this is 3.2, as traced in
    /// GetMainValue.
    /// </summary>
    public ObscuredFloat Get_Main(ObscuredInt relicNum) {
        ObscuredFloat result = 0;

        RelicValue WichRelic = new RelicValue();

        WichRelic = SelectRelic(relicNum);

        result = GetMainValue(WichRelic.RelicLv, WichRelic.Main, WichRelic.EvolutionLv);

        return result;
    }

    /// <summary>
    /// Linear bonus of level × value, plus a flat evolution bonus. Example for relic 3 at level 62:
    /// evo = 62 / 31 = 2, so the result is 62 × 0.05 + evolutionValue[1] × 0.05 = 3.1 + 0.1 = 3.2.
    /// </summary>
    ObscuredFloat GetMainValue(ObscuredInt relicLV,ObscuredFloat value, ObscuredInt EvolutionLv) {
        // Integer division gives completed evolutions. Every relic's MaxLv is exactly five times
        // its EvolutionLv, so at MaxLv evo is 5 and reads the last of the five table entries.
        ObscuredInt evo = relicLV / EvolutionLv;

        ObscuredInt[] evolutionValue = { 1, 2, 3, 4, 5 };

        ObscuredFloat result = 0;

        result = relicLV * value;

        // Below the first evolution there is no extra bonus, and this check keeps evo - 1 from
        // indexing at -1.
        if (evo > 0) { // 진화 횟수모르니까 걍 조건다 넣어줄게

            result += evolutionValue[evo - 1] * value;
        }
 
        return result;
    }

    /// <summary>
    /// Side bonus at the relic's saved level, built the same way as Get_Main but with a steeper
    /// evolution table.
    /// </summary>
    public ObscuredFloat Get_Side(ObscuredInt relicNum) {
        ObscuredFloat result = 0;

        RelicValue WichRelic = new RelicValue();

        WichRelic = SelectRelic(relicNum);

        result = GetSideValue(WichRelic.RelicLv, WichRelic.Side, WichRelic.EvolutionLv);

        return result;
    }

    /// <summary>
    /// Same formula as GetMainValue, but the evolution bonus grows faster.
    /// </summary>
    ObscuredFloat GetSideValue(ObscuredInt relicLV, ObscuredFloat value, ObscuredInt EvolutionLv) {
        ObscuredInt evo = relicLV / EvolutionLv;
        // Cumulative table, so each evolution adds one more unit than the last. Example for relic
        // 9 at level 50: evo = 2, giving 50 × 0.12 + 3 × 0.12 = 6.36.
        ObscuredInt[] evolutionValue = { 1, 3, 6, 10, 15 };
        ObscuredFloat result = 0;

        result = relicLV * value;

        if (evo > 0) { // 진화 횟수모르니까 걍 조건다 넣어줄게
            result += evolutionValue[evo - 1] * value;
        }

        return result;
    }

    /// <summary>
    /// Builds the data for showing a relic: evolution count, displayed level, max level, name,
    /// diamonds spent on evolutions, and a star image name.
    /// </summary>
    public RelicInfo Get_RelicInfo(ObscuredInt relicNum) {
        ObscuredFloat result = 0;

        RelicInfo RelicInfo = new RelicInfo();

        RelicValue WichRelic = new RelicValue();

        WichRelic = SelectRelic(relicNum);

        // Number holds the completed evolution count, not a relic id.
        RelicInfo.Number = Convert.ToInt32(WichRelic.RelicLv) / Convert.ToInt32(WichRelic.EvolutionLv);

        // Each evolution takes up one level, so the shown level leaves those levels out. Example:
        // level 62 with EvolutionLv 31 gives Number 2 and PrintLv 60.
        int printLV = Convert.ToInt32(WichRelic.RelicLv) - RelicInfo.Number;

        RelicInfo.PrintLv = printLV;

        RelicInfo.MaxLv = WichRelic.MaxLv;

        // Compares the raw level with MaxLv, not PrintLv.
        if (WichRelic.RelicLv >= WichRelic.MaxLv) {
            RelicInfo.MaxFlag = true;
        }

        RelicInfo.RelicName = WichRelic.Name;

        // Sums the diamond price of every evolution done so far. For Number 2 this is 100 + 300 =
        // 400.
        for (int i = 0; i < RelicInfo.Number; i++) {
            RelicInfo.TotalDia += diaPrice[i];
        }

        string str = "star";

        // The image index is one past the evolution count, so no evolutions gives "star1" and two
        // gives "star3".
        str = CSingleton<StringManager>.Instance.Concat(str, (RelicInfo.Number + 1).ToString());
        RelicInfo.ImgName = str;

        return RelicInfo;
    }

    /// <summary>
    /// Diamond price of the next level-up when that step is an evolution, otherwise 0.
    /// </summary>
    public ObscuredInt CostEvolution(ObscuredInt relicNum) {
        RelicValue WichRelic = new RelicValue();

        WichRelic = SelectRelic(relicNum);

        ObscuredInt number = WichRelic.RelicLv / WichRelic.EvolutionLv;

        // The next level is an evolution when it is a multiple of EvolutionLv. For relic 3: level
        // 30 → 31 costs diaPrice[0] = 100, level 61 → 62 costs 300, and level 154 → 155 (MaxLv)
        // costs 3000.
        if ((WichRelic.RelicLv + 1) % WichRelic.EvolutionLv == 0) {
            return diaPrice[number];
        }

        return 0;
    }

    /// <summary>
    /// Gold price of the next level: Initial_value × Increment_value^(level − 1 − evolutions).
    /// </summary>
    public ObscuredDouble CostRelic(ObscuredInt relicNum) {
        ObscuredDouble cost = 0;

        RelicValue WichRelic = new RelicValue();

        WichRelic = SelectRelic(relicNum);

        ObscuredInt evolutionNum = WichRelic.RelicLv / WichRelic.EvolutionLv;

        // At level 1 the price is just Initial_value converted to int.
        if (WichRelic.RelicLv == 1) {
            cost = Convert.ToInt32(WichRelic.Initial_value);
        }else {
            // Subtracting evolutions keeps the exponent flat across an evolution step. For relic
            // 3, levels 30 and 31 both use exponent 29, and level 2 costs 25 × 1.4 = 35.
            cost = WichRelic.Initial_value * Math.Pow(WichRelic.Increment_value, WichRelic.RelicLv - 1 - evolutionNum);
            // Math.Round without a mode rounds halves to the nearest even number.
            cost = Math.Round(cost);
        }
        return cost;
    }

    /// <summary>
    /// Returns gold in [0] and diamonds in [1] for lowering the relic from its saved level back to
    /// originLv. Relics 13 and 14 also store the new level.
    /// </summary>
    public ObscuredDouble[] Rollback(ObscuredInt relicidx,ObscuredInt originLv) {
        ObscuredDouble cost = 0;

        ObscuredDouble[] result = { 0, 0 };

        RelicValue WichRelic = new RelicValue();

        WichRelic = SelectRelic(relicidx);
        ObscuredInt relicLv_Cheking = originLv;
        ObscuredInt evolutionNum = 0;

        // Walks the levels from originLv up to one below the saved level. The counter
        // relicLv_Cheking only moves on iterations where i > 1, so level 1 adds nothing.
        for (int i = relicLv_Cheking; i < WichRelic.RelicLv; i++) {
            if(i > 1) {
                evolutionNum = relicLv_Cheking / WichRelic.EvolutionLv;
                // Uses a base of 3, not Initial_value, with the same evolution-adjusted exponent
                // as CostRelic. For relic 13, going from 4 back to 2 adds round(3 × 1.12) = 3 and
                // round(3 × 1.12²) = 4, so result[0] is 7.
                cost = 3 * Math.Pow(WichRelic.Increment_value, relicLv_Cheking - 1 - evolutionNum);
                cost = Math.Round(cost);
                result[0] += cost;
                relicLv_Cheking++;
                
            }
        }
        // Diamonds equal the evolutions paid at the saved level minus those kept at originLv.
        // Relic 13 going from 60 to 20 gives (100 + 300) − 0 = 400.
        ObscuredInt MaxEvolutionNum = (WichRelic.RelicLv / WichRelic.EvolutionLv);//최고치의 진화횟수
        for (int i = 0; i < MaxEvolutionNum; ++i) {
            result[1] += diaPrice[i];
        }
        ObscuredInt OriginEvolutionNum = (originLv / WichRelic.EvolutionLv);//되돌린 레벨의 진화 횟수
        for (int i = 0; i < OriginEvolutionNum; ++i) {
            result[1] -= diaPrice[i];
        }



        // This write must come after the sums above. SelectRelic reads the level from PlayerData,
        // so writing first would make later calls see originLv. Other relic numbers are not
        // written back here.
        if (relicidx == 13) {
            CSingleton<PlayerData>.Instance.Relic13 = originLv;
        } else if (relicidx == 14) {
            CSingleton<PlayerData>.Instance.Relic14 = originLv;
        }
 
        return result;
    }

    /// <summary>
    /// Gold spent to reach the saved level. It adds CostRelic's formula for each level from 1 up to
    /// one below the saved level, leaving out the steps paid in diamonds.
    /// </summary>
    public ObscuredDouble TotalCostRelic(ObscuredInt relicNum) {
        ObscuredDouble totalCost = 0;
        ObscuredDouble cost = 0;

        RelicValue WichRelic = new RelicValue();

        WichRelic = SelectRelic(relicNum);

        ObscuredInt lv = 0;
        ObscuredInt evolutionNum = 0;

        // lv trails i by one, so it runs from 1 to RelicLv − 1. Each value is the price paid to
        // leave that level.
        for (int i = 1; i <= WichRelic.RelicLv; i++) {

            if (i > 1) {
                lv = lv + 1;
                evolutionNum = lv / WichRelic.EvolutionLv;

                // Steps into an evolution level are paid by CostEvolution, so they are skipped.
                // Example for relic 21 at level 4: 200 (lv 1), skip (lv 2 → 3), 200 × 20 = 4000
                // (lv 3), total 4200.
                if ((lv + 1) % WichRelic.EvolutionLv != 0) {
                    cost = WichRelic.Initial_value * Math.Pow(WichRelic.Increment_value, lv - 1 - evolutionNum);
                    cost = Math.Round(cost);
                    totalCost += cost;
                }
                
            }

            
        }

        return totalCost;
    }
    /// <summary>
    /// One relic's constants plus its current level. Main and Side are the bonus per level,
    /// Initial_value and Increment_value set the geometric gold price, and EvolutionLv is the
    /// spacing between evolutions.
    /// </summary>
    class RelicValue {
        public ObscuredInt RelicLv;
        public ObscuredString Name;
        public ObscuredFloat Main;
        public ObscuredFloat Side;
        public ObscuredInt EvolutionLv;
        public ObscuredFloat Initial_value;
        public ObscuredFloat Increment_value;
        public ObscuredInt MaxLv;
    }
 
    /// <summary>
    /// Fills a fresh RelicValue for relic numbers 3, 7 and 9 through 26, the same numbers listed in
    /// RelicNum. Any other number leaves the fields unassigned.
    /// </summary>
    RelicValue SelectRelic(ObscuredInt num) {
        RelicValue result = new RelicValue();
        // Casts the obscured number to a plain int so it can be matched against case constants.
        switch ((int)num) {
            case 3:
                result.Name = CSingleton<StringManager>.Instance.GetString("str_relic3_name");
                // The level is read live from PlayerData on every call, so each result reflects
                // the current saved level.
                result.RelicLv = CSingleton<PlayerData>.Instance.Relic3;
                result.Main = 0.05f; //플레이어의 모든능력치를 상승시킨다. 
                result.Side = 0.25f; //모든 게이지가 차는 속도 추가상승
                // MaxLv is set to five evolutions' worth of levels (5 × 31 = 155), which matches
                // the five diaPrice entries.
                result.EvolutionLv = 31;
                result.Initial_value = 25;
                result.Increment_value = 1.4f;
                result.MaxLv = 155; //해당상점의 최대레벨
                break;
            case 7:
                result.Name = CSingleton<StringManager>.Instance.GetString("str_relic7_name");
                result.RelicLv = CSingleton<PlayerData>.Instance.Relic7;
                result.Main = 0.02f;
                result.Side = 0.2f;
                result.EvolutionLv = 41;
                result.Initial_value = 30;
                result.Increment_value = 1.15f;
                result.MaxLv = 205; //해당상점의 최대레벨
                break;
            case 9:
                result.Name = CSingleton<StringManager>.Instance.GetString("str_relic9_name");
                result.RelicLv = CSingleton<PlayerData>.Instance.Relic9;
                result.Main = 4f;
                result.Side = 0.12f;
                result.EvolutionLv = 25;
                result.Initial_value = 30;
                result.Increment_value = 1.12f;
                result.MaxLv = 125; //해당상점의 최대레벨
                break;
            case 10:
                result.Name = CSingleton<StringManager>.Instance.GetString("str_relic10_name");
                result.RelicLv = CSingleton<PlayerData>.Instance.Relic10;
                result.Main = 8f;
                result.Side = 0.12f;
                result.EvolutionLv = 25;
                result.Initial_value = 30;
                result.Increment_value = 1.12f;
                result.MaxLv = 125; //해당상점의 최대레벨
                break;
            case 11:
                result.Name = CSingleton<StringManager>.Instance.GetString("str_relic11_name");
                result.RelicLv = CSingleton<PlayerData>.Instance.Relic11;
                result.Main = 0.05f;
                result.Side = 0.12f;
                result.EvolutionLv = 41;
                result.Initial_value = 20;
                result.Increment_value = 1.15f;
                result.MaxLv = 205; //해당상점의 최대레벨
                break;
            case 12:
                result.Name = CSingleton<StringManager>.Instance.GetString("str_relic12_name");
                result.RelicLv = CSingleton<PlayerData>.Instance.Relic12;
                result.Main = 1f;
                result.Side = 0.2f;
                result.EvolutionLv = 15;
                result.Initial_value = 30;
                result.Increment_value = 1.7f;
                result.MaxLv = 75; //해당상점의 최대레벨
                break;
            case 13:
                result.Name = CSingleton<StringManager>.Instance.GetString("str_relic13_name");
                result.RelicLv = CSingleton<PlayerData>.Instance.Relic13;
                result.Main = 1f;
                result.Side = 0.12f;
                result.EvolutionLv = 25;
                result.Initial_value = 30;
                result.Increment_value = 1.12f;
                result.MaxLv = 125; //해당상점의 최대레벨
                break;
            case 14:
                result.Name = CSingleton<StringManager>.Instance.GetString("str_relic14_name");
                result.RelicLv = CSingleton<PlayerData>.Instance.Relic14;
                result.Main = 15f;
                result.Side = 0.12f;
                result.EvolutionLv = 26;
                result.Initial_value = 30;
                result.Increment_value = 1.12f;
                result.MaxLv = 130; //해당상점의 최대레벨
                break;
            case 15:
                result.Name = CSingleton<StringManager>.Instance.GetString("str_relic15_name");
                result.RelicLv = CSingleton<PlayerData>.Instance.Relic15;
                result.Main = 1f;
                result.Side = 0.12f;
                result.EvolutionLv = 25;
                result.Initial_value = 30;
                result.Increment_value = 1.12f;
                result.MaxLv = 125; //해당상점의 최대레벨
                break;
            case 16:
                result.Name = CSingleton<StringManager>.Instance.GetString("str_relic16_name");
                result.RelicLv = CSingleton<PlayerData>.Instance.Relic16;
                result.Main = 0.08f;
                result.Side = 0.3f;
                result.EvolutionLv = 4;
                result.Initial_value = 200;
                result.Increment_value = 15;
                result.MaxLv = 20; //해당상점의 최대레벨
                break;
            case 17:
                result.Name = CSingleton<StringManager>.Instance.GetString("str_relic17_name");
                result.RelicLv = CSingleton<PlayerData>.Instance.Relic17;
                result.Main = 0.005f;
                result.Side = 0.2f;
                result.EvolutionLv = 31;
                result.Initial_value = 24;
                result.Increment_value = 1.16f;
                result.MaxLv = 155; //해당상점의 최대레벨
                break;
            case 18:
                result.Name = CSingleton<StringManager>.Instance.GetString("str_relic18_name");
                result.RelicLv = CSingleton<PlayerData>.Instance.Relic18;
                result.Main = 0.005f;
                result.Side = 0.2f;
                result.EvolutionLv = 37;
                result.Initial_value = 22;
                result.Increment_value = 1.13f;
                result.MaxLv = 185; //해당상점의 최대레벨
                break;
            case 19:
                result.Name = CSingleton<StringManager>.Instance.GetString("str_relic19_name");
                result.RelicLv = CSingleton<PlayerData>.Instance.Relic19;
                result.Main = 0.005f;
                result.Side = 0.2f;
                result.EvolutionLv = 31;
                result.Initial_value = 23;
                result.Increment_value = 1.15f;
                result.MaxLv = 155; //해당상점의 최대레벨
                break;
            case 20:
                result.Name = CSingleton<StringManager>.Instance.GetString("str_relic20_name");
                result.RelicLv = CSingleton<PlayerData>.Instance.Relic20;
                result.Main = 0.005f;
                result.Side = 0.2f;
                result.EvolutionLv = 31;
                result.Initial_value = 25;
                result.Increment_value = 1.22f;
                result.MaxLv = 155; //해당상점의 최대레벨
                break;
            case 21:
                result.Name = CSingleton<StringManager>.Instance.GetString("str_relic21_name");
                result.RelicLv = CSingleton<PlayerData>.Instance.Relic21;
                result.Main = 1f;
                result.Side = 0.4f;
                result.EvolutionLv = 3;
                result.Initial_value = 200;
                result.Increment_value = 20;
                result.MaxLv = 15; //해당상점의 최대레벨
                break;
            case 22:
                result.Name = CSingleton<StringManager>.Instance.GetString("str_relic22_name");
                result.RelicLv = CSingleton<PlayerData>.Instance.Relic22;
                result.Main = 0.01f;
                result.Side = 0.3f;
                result.EvolutionLv = 11;
                result.Initial_value = 50;
                result.Increment_value = 1.6f;
                result.MaxLv = 55; //해당상점의 최대레벨
                break;
            case 23:
                result.Name = CSingleton<StringManager>.Instance.GetString("str_relic23_name");
                result.RelicLv = CSingleton<PlayerData>.Instance.Relic23;
                result.Main = 0.01f;
                result.Side = 0.3f;
                result.EvolutionLv = 11;
                result.Initial_value = 50;
                result.Increment_value = 1.6f;
                result.MaxLv = 55; //해당상점의 최대레벨
                break;
            case 24:
                result.Name = CSingleton<StringManager>.Instance.GetString("str_relic24_name");
                result.RelicLv = CSingleton<PlayerData>.Instance.Relic24;
                result.Main = 0.01f;
                result.Side = 0.25f;
                result.EvolutionLv = 9;
                result.Initial_value = 25;
                result.Increment_value = 1.5f;
                result.MaxLv = 45; //해당상점의 최대레벨
                break;
            case 25:
                result.Name = CSingleton<StringManager>.Instance.GetString("str_relic25_name");
                result.RelicLv = CSingleton<PlayerData>.Instance.Relic25;
                result.Main = 0.03f;
                result.Side = 0.15f;
                result.EvolutionLv = 41;
                result.Initial_value = 20;
                result.Increment_value = 1.18f;
                result.MaxLv = 205; //해당상점의 최대레벨
                break;
            case 26:
                result.Name = CSingleton<StringManager>.Instance.GetString("str_relic26_name");
                result.RelicLv = CSingleton<PlayerData>.Instance.Relic26;
                result.Main = 0.03f;
                result.Side = 0.15f;
                result.EvolutionLv = 41;
                result.Initial_value = 20;
                result.Increment_value = 1.18f;
                result.MaxLv = 205; //해당상점의 최대레벨
                break;
        }

        return result;
    }
}
