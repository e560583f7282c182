/*
 * Computes rebirth key amounts from the player's stage and relic levels. RelicCaculate is the
 * core: it turns a stage into a step count and compounds a base of 100 over those steps.
 * Relic1_Puls, Relic1_Puls2 and BossKillKey scale its result, and QuestReward repeats the same
 * stage reduction at a fixed rate. Every method reads the shared PlayerData singleton, and the
 * relic methods also read AccAbility, so results reflect that state at call time.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class RelicKeyCalculate
{
    public RelicKeyCalculate() { }

    /// <summary>
    /// A param_stage of 0 or less means the player's current stage. Stages up to 100 yield 0. Above
    /// that, the step count is (stage − 1) / 10 − 10, so stages 101–110 give 0 steps and stage 150
    /// gives 4. Each step computes Result × k + 5 starting from 100, so 4 steps at k = 1.05 go 110,
    /// 120.5, 131.525, 143.10, which rounds to 143.
    /// </summary>
    public ObscuredDouble RelicCaculate(int param_stage = 0)
    {
        ObscuredDouble Result = 100f;


        ObscuredInt stage = 0;

        if(param_stage <= 0)
        {
            stage = CSingleton<PlayerData>.Instance.Stage;
        }
        else
        {
            stage = param_stage;
        }


        int exchangeStage = 100;

        if (stage > exchangeStage)
        {
            stage = stage - 1;
            stage = (stage / 10) - exchangeStage / 10;
        }
        else
        {
            return 0.0f;
        }

        ObscuredFloat k = 1.05f;


        // The rate is chosen by step count, not raw stage. k first rises to 1.055 once steps
        // exceed 1000, which needs stage 10111 or more, and reaches 1.1 at 10000 steps.
        if (stage >= 10000)
        {
            k = 1.1f;
        }
        else if (stage > 9000)
        {
            k = 1.095f;
        }
        else if (stage > 8000)
        {
            k = 1.09f;
        }
        else if (stage > 7000)
        {
            k = 1.085f;
        }
        else if (stage > 6000)
        {
            k = 1.08f;
        }
        else if (stage > 5000)
        {
            k = 1.075f;
        }
        else if (stage > 4000)
        {
            k = 1.07f;
        }
        else if (stage > 3000)
        {
            k = 1.065f;
        }
        else if (stage > 2000)
        {
            k = 1.06f;
        }
        else if (stage > 1000)
        {
            k = 1.055f;
        }


        // Costs one iteration per step, that is, per 10 stages above 110.
        for (int i = 0; i < stage; ++i)
        {
            Result = Result * k + 5.0f;
        }

        Result = System.Math.Round(Result);

        return Result;
    }


    /// <summary>
    /// The base is 0.1 per Relic1 level. Each Relic1 threshold met, checked from 50 down to 5,
    /// multiplies the running total by one plus its Get_Ability value, so the bonuses compound.
    /// Relic4 then adds 5% per level, and its thresholds compound in the same way. For example,
    /// Relic1 3 and Relic4 0 meet no threshold and give 0.3; with RelicCaculate at 143 that is
    /// 42.9, which rounds to 43.
    /// </summary>
    public ObscuredDouble Relic1_Puls()
    {
        ObscuredDouble result_add = 0;

        result_add = CSingleton<PlayerData>.Instance.Relic1 * 0.1f;

        if (CSingleton<PlayerData>.Instance.Relic1 >= 50)
        {
            result_add += result_add * (float)CSingleton<AccAbility>.Instance.Get_Ability("D", 50);
        }

        if (CSingleton<PlayerData>.Instance.Relic1 >= 40)
        {
            result_add += result_add * (float)CSingleton<AccAbility>.Instance.Get_Ability("W", 50);
        }

        if (CSingleton<PlayerData>.Instance.Relic1 >= 25)
        {
            result_add += result_add * (float)CSingleton<AccAbility>.Instance.Get_Ability("A", 50);
        }

        if (CSingleton<PlayerData>.Instance.Relic1 >= 10)
        {
            result_add += result_add * (float)CSingleton<AccAbility>.Instance.Get_Ability("S", 50);
        }
        if (CSingleton<PlayerData>.Instance.Relic1 >= 5)
        {
            result_add += result_add * (float)CSingleton<AccAbility>.Instance.Get_Ability("K", 50);
        }

        result_add = result_add + result_add * (CSingleton<PlayerData>.Instance.Relic4 * 0.05f);


        if (CSingleton<PlayerData>.Instance.Relic4 >= 20)
        {
            result_add += result_add * (float)CSingleton<AccAbility>.Instance.Get_Ability("D", 48);
        }

        if (CSingleton<PlayerData>.Instance.Relic4 >= 15)
        {
            result_add += result_add * (float)CSingleton<AccAbility>.Instance.Get_Ability("W", 48);
        }

        if (CSingleton<PlayerData>.Instance.Relic4 >= 10)
        {
            result_add += result_add * (float)CSingleton<AccAbility>.Instance.Get_Ability("A", 48);
        }

        if (CSingleton<PlayerData>.Instance.Relic4 >= 7)
        {
            result_add += result_add * (float)CSingleton<AccAbility>.Instance.Get_Ability("S", 48);
        }

        if (CSingleton<PlayerData>.Instance.Relic4 >= 3)
        {
            result_add += result_add * (float)CSingleton<AccAbility>.Instance.Get_Ability("K", 48);
        }


        ObscuredDouble result = 0;

        result = RelicCaculate() * result_add;

        result = System.Math.Round(result);

        return result;
    }

    /// <summary>
    /// The factor is Relic5 times the stage's whole hundreds times 0.01: stage 250 with Relic5 4
    /// gives 2 × 4 × 0.01 = 0.08. The Relic5 thresholds then compound on it before it scales
    /// RelicCaculate.
    /// </summary>
    public ObscuredDouble Relic1_Puls2()
    {
        ObscuredFloat result_add1 = 0;


        result_add1 = CSingleton<PlayerData>.Instance.Stage/100;

        result_add1 = CSingleton<PlayerData>.Instance.Relic5 * result_add1;

        result_add1 = result_add1 * 0.01f;



        if (CSingleton<PlayerData>.Instance.Relic5 >= 20)
        {
            result_add1 += result_add1 * (float)CSingleton<AccAbility>.Instance.Get_Ability("D", 49);


        }

        if (CSingleton<PlayerData>.Instance.Relic5 >= 15)
        {
            result_add1 += result_add1 * (float)CSingleton<AccAbility>.Instance.Get_Ability("W", 49);
        }

        if (CSingleton<PlayerData>.Instance.Relic5 >= 10)
        {
            result_add1 += result_add1 * (float)CSingleton<AccAbility>.Instance.Get_Ability("A", 49);
        }

        if (CSingleton<PlayerData>.Instance.Relic5 >= 7)
        {
            result_add1 += result_add1 * (float)CSingleton<AccAbility>.Instance.Get_Ability("S", 49);
        }

        if (CSingleton<PlayerData>.Instance.Relic5 >= 3)
        {
            result_add1 += result_add1 * (float)CSingleton<AccAbility>.Instance.Get_Ability("K", 49);
        }


        ObscuredDouble result = 0;

        result = RelicCaculate() * result_add1;

        result = System.Math.Round(result);

        return result;
    }

    /// <summary>
    /// Half a percent of RelicCaculate for the stage, rounded up, so any stage that gives a nonzero
    /// base yields at least 1: 143 × 0.005 = 0.715 becomes 1. A stage of 0 means the current stage,
    /// and stages up to 100 give 0.
    /// </summary>
    public ObscuredDouble BossKillKey(int stage = 0)
    {
        ObscuredDouble result = RelicCaculate(stage);

        result = result * 0.005f; result = System.Math.Ceiling(result);


        return result;

    }

    /// <summary>
    /// Uses _num + 1 as the stage, with the same step reduction but a fixed rate of 1.05, then
    /// divides by 3. Stages up to 100 return 1. For example, _num 149 gives 4 steps, and 143.10 / 3
    /// = 47.70 rounds to 48.
    /// </summary>
    public ObscuredDouble QuestReward(ObscuredInt _num)
    {
        ObscuredDouble result = 100;

        ObscuredInt stage = _num + 1;

        if (stage > 100)
        {
            stage = stage - 1;
            stage = stage / 10 - 10;
        }
        else
        {
            return 1.0;
        }


        for (int i = 0; i < stage; ++i)
        {
            result = result * 1.05f + 5.0f;
        }

        result = result / 3;

        result = System.Math.Round(result);

        return result;

    }
}
