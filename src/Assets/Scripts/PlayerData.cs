/*
 * Holds the player's game state in one CSingleton, using anti-cheat ObscuredTypes values so that
 * memory holds no plain copies. Most properties follow one pattern: the setter stores the value in
 * a private backing field and writes it at once to ObscuredPrefs under a fixed key. Two read
 * styles coexist. Most getters return the in-memory field, which starts at its declared default,
 * while a later group (EnemyNumber, id, GName, SaveCount, the flag and statistic counters, the
 * skill timers and others) reads ObscuredPrefs on every get. A few setters also drive the UI, but
 * only while the loaded scene is named MainScene: Gold, Dia, Key and Honor refresh IdleGameManager
 * labels, and Stage recomputes InitStage and refreshes Menu. SetGold, SetDia, SetKey, PlusIngre
 * and PlusCatal wrap the raw properties and arrays with rounding, clamping, mission and mileage
 * bookkeeping, random bonuses and per-index save keys.
 */
#region Using

using UnityEngine;
using System;
using System.Linq;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
#endregion

/// <summary>
/// 플레이어 정보
/// </summary>
public class PlayerData : CSingleton< PlayerData >
{
    /// <summary>
    /// 테스트 트리거
    /// </summary>
    public Int16 TestScore;
    /// <summary>
    /// Scroe, plutime and attend are plain public fields with no prefs key, so their values last
    /// only as long as the singleton instance and are never written to storage by this class.
    /// </summary>
    public Int16 Scroe;
    public double plutime;
    public int attend;
    /// <summary>
    /// m_GameVersion and AppVersion are set from literals at construction and no code here writes
    /// them to ObscuredPrefs. Changing the literals is the only way their values change within this
    /// class.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredString m_GameVersion = (CodeStage.AntiCheat.ObscuredTypes.ObscuredString)"6.1.1";
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt AppVersion = (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt)84;

    /// <summary>
    /// This field is written by the EnemyNumber setter, but the getter never reads it. The stored
    /// prefs value is the only source for reads.
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _EnemyNumber = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt EnemyNumber
    {
        // The getter goes to ObscuredPrefs on every read, with no explicit default. If the key
        // "EnemyNumber" has never been set, the read falls back to the library's integer default,
        // which is 0.
        get { return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("EnemyNumber"); }
        set
        {
            _EnemyNumber = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("EnemyNumber", _EnemyNumber);
        }
    }

    /// <summary>
    /// 환생
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Rebirth = 1;

    /// <summary>
    /// Rebirth starts at 1 in memory. Its getter returns only the backing field, so a value saved
    /// under "Rebirth" in an earlier session appears here only after something assigns this
    /// property again.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Rebirth
    {
        get { return _Rebirth; }
        set
        {
            _Rebirth = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Rebirth", _Rebirth);
        }
    }

    /// <summary>
    /// 현재 스테이지
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Stage = 1;

    /// <summary>
    /// Stage is the only property whose setter changes another persisted property. Every assignment
    /// writes "Stage", then recomputes and saves InitStage, and then, on MainScene, asks Menu to
    /// redraw. The steps run in that order, so the menu already sees the new InitStage.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Stage
    {
        get { return _Stage; }
        set
        {
            _Stage = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Stage", _Stage);

            // Integer division drops the ones digit, so this yields the first stage of the current
            // block of ten. For example, Stage 23 gives 23/10 = 2, then 2*10+1 = 21. The InitStage
            // setter also persists the result under "InitStage".
            InitStage = (ObscuredInt)(((int)_Stage / 10) * 10 + 1); 
            // Multiples of ten are moved back one block so that they stay with the block they end.
            // Stage 30 gives 31 on the line above, and this correction turns it into 21, the same
            // as stages 21 to 29. Stage 10 gives 1. Stage 0 also passes this test and gives 1-10 =
            // -9.
            if (_Stage % 10 == 0)
                InitStage = (ObscuredInt)((int)InitStage - 10);

            // The menu refresh runs only when the loaded scene is named MainScene, because
            // Menu.Instance is only touched in that scene. Setting Stage from any other scene just
            // stores the value and InitStage.
            if ("MainScene" == Application.loadedLevelName)
            {
                Menu.Instance.printItem1ValueMenu();
            }
        }
    }

    /// <summary>
    /// 스테이지 -1 값
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _InitStage = 1;

    /// <summary>
    /// InitStage is usually written only as a side effect of the Stage setter, but it also has a
    /// public setter. Assigning it directly persists whatever is given, even if that does not match
    /// Stage.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt InitStage
    {
        get { return _InitStage; }
        set
        {
            _InitStage = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("InitStage", _InitStage);
        }
    }

    /// <summary>
    /// 스테이지 리셋 횟수
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _StageResetCnt = 0;

    /// <summary>
    /// StageResetCnt has no prefs write, unlike its neighbours. Its count is kept only in memory
    /// and starts again at 0 whenever the singleton is created.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt StageResetCnt
    {
        get { return _StageResetCnt; }
        set
        {
            _StageResetCnt = value;
        }
    }

    /// <summary>
    /// 팀 레벨
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Teamlv = 1;

    /// <summary>
    /// Teamlv starts at 1, not 0, and is saved under "Teamlv" on every assignment. Like most
    /// properties here, the getter reads only the in-memory field.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Teamlv
    {
        get { return _Teamlv; }
        set
        {
            _Teamlv = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Teamlv", _Teamlv);
        }
    }

    /// <summary>
    /// 킹 스킬등급
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _TeamSkill1 = 0;

    /// <summary>
    /// TeamSkill1, TeamSkill2 and TeamSkill3 are three integer grades, each saved under a key that
    /// matches its property name. All three start at 0.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt TeamSkill1
    {
        get { return _TeamSkill1; }
        set
        {
            _TeamSkill1 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("TeamSkill1", _TeamSkill1);
        }
    }

    /// <summary>
    /// 물약사용
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _TeamSkill2 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt TeamSkill2
    {
        get { return _TeamSkill2; }
        set
        {
            _TeamSkill2 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("TeamSkill2", _TeamSkill2);
        }
    }

    /// <summary>
    /// 황금몬스터
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _TeamSkill3 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt TeamSkill3
    {
        get { return _TeamSkill3; }
        set
        {
            _TeamSkill3 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("TeamSkill3", _TeamSkill3);
        }
    }

    /// <summary>
    /// The three TStime values are floats saved with ObscuredPrefs.SetFloat under "TStime1" to
    /// "TStime3". No other code in this class reads or changes them.
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat _TStime1 = 0f;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat TStime1
    {
        get { return _TStime1; }
        set
        {
            _TStime1 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetFloat("TStime1", _TStime1);
        }
    }

    CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat _TStime2 = 0f;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat TStime2
    {
        get { return _TStime2; }
        set
        {
            _TStime2 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetFloat("TStime2", _TStime2);
        }
    }

    CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat _TStime3 = 0f;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat TStime3
    {
        get { return _TStime3; }
        set
        {
            _TStime3 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetFloat("TStime3", _TStime3);
        }
    }

    /// <summary>
    /// 종료 시간 저장
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _SavedTime = 0;

    /// <summary>
    /// SavedTime is an int saved under "SavedTime". The class does no time conversion, so the
    /// caller decides what unit the number is in.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt SavedTime
    {
        get { return _SavedTime; }
        set
        {
            _SavedTime = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("SavedTime", _SavedTime);
        }
    }


    /// <summary>
    /// 배경 이미지 넘버
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _BGImgNumber = 0;

    /// <summary>
    /// BGImgNumber uses the key "BGImgNumber" and reads from memory. BgNum, further down, uses a
    /// separate key "BgNum" and reads from prefs, so the two values are stored and read
    /// independently.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt BGImgNumber
    {
        get { return _BGImgNumber; }
        set
        {
            _BGImgNumber = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("BGImgNumber", _BGImgNumber);
        }
    }

    /// <summary>
    /// 골드
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble _Gold = 0;

    /// <summary>
    /// Gold is a double, so it can go far past the int range used by Dia. Assigning it directly
    /// skips the rounding and zero clamp that SetGold applies.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Gold
    {
        get { return _Gold; }
        set
        {
            _Gold = value;
            // The value is written to prefs before the label refresh below. Because of that order,
            // the on-screen text is drawn after the stored value has already changed.
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetDouble("Gold", _Gold);

            // The gold label is refreshed only in MainScene, where IdleGameManager.Instance is
            // expected. In other scenes the assignment just updates memory and prefs.
            if ("MainScene" == Application.loadedLevelName)
                IdleGameManager.Instance.Label_Gold_Print();
        }
    }

    /// <summary>
    /// 골드 증감 (반올림, 0 미만 방지)
    /// </summary>
    public void SetGold(CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble _value)
    {
        // The amount is rounded to a whole number before it is added. Math.Round rounds midpoints
        // to the nearest even number, so 2.5 becomes 2 and 3.5 becomes 4. Negative amounts are
        // rounded the same way and are subtracted.
        _value = Math.Round((double)_value);
        // This goes through the Gold setter, so the new total is saved and, on MainScene, the
        // label is redrawn before the clamp check runs.
        Gold += _value;

        // Balances below zero are clamped after the add, not before it. For example, with 100 gold
        // and an amount of -150.4, rounding gives -150, the total briefly becomes -50, and then
        // this sets 0. The setter therefore runs twice, saving and refreshing twice.
        if (Gold < 0d)
            Gold = 0d;
    }

    /// <summary>
    /// Dia
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Dia = 0;

    /// <summary>
    /// Dia is an int, so large diamond totals are limited to the int range, unlike Gold and Key,
    /// which are doubles.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Dia
    {
        get { return _Dia; }
        set
        {
            _Dia = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Dia", _Dia);
            // As with Gold, the diamond label is refreshed only in MainScene, after the new value
            // has been saved.
            if ("MainScene" == Application.loadedLevelName)
                IdleGameManager.Instance.Label_Dia_Print();

        }
    }

    /// <summary>
    /// 다이아 증감 (미션 갱신 후 반영, 사용시 마일리지 적립)
    /// </summary>
    public void SetDia(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _value)
    {
        // Only strictly positive amounts count as gains. Zero falls into the else branch and is
        // treated like a spend of nothing: no mileage, a mission-4 report of 0, and Dia += 0.
        if (_value > 0)
        {
            // The balance is not changed here directly. Dia is updated inside the callback passed
            // to GameDataManager.UpdateMission, so diamonds are added only if and when that call
            // invokes the callback. Gains report to mission 5 with the absolute amount.
            GameDataManager.UpdateMission(5, "D", Math.Abs((int)_value), () =>
            {
                Dia += _value;
            });
        }
        else
        {
            // Mileage is one tenth of the amount spent, rounded with midpoints to even. For
            // example, -25 gives 2.5, which rounds to 2; -35 gives 3.5, which rounds to 4; -7
            // gives 1; -4 gives 0.
            ObscuredInt mileage = (int)Math.Round((double)(Math.Abs((int)_value) / 10f));
            // Mileage is credited to DataManager right away, before UpdateMission is called. It
            // therefore does not depend on whether or when the callback that takes the diamonds
            // runs.
            CSingleton<DataManager>.Instance.Mileage += mileage;

            // Spends report the absolute amount to mission 4. The callback adds the negative
            // _value, so it lowers Dia by that amount. No clamp at zero exists here, unlike
            // SetGold.
            GameDataManager.UpdateMission(4, "D", Math.Abs((int)_value), () =>
            {
                Dia += _value;
            });
        }
    }

    /// <summary>
    /// _Key is a double, like _Gold, and starts at 0. It is written only through the Key setter.
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble _Key = 0d;
    /// <summary>
    /// Key holds the current spendable balance, while TotalKey below only ever receives the same
    /// increments through SetKey. Assigning Key directly does not touch TotalKey.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble Key
    {
        get { return _Key; }
        set
        {
            _Key = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetDouble("Key", _Key);

            // The key label is refreshed only in MainScene, after the value has been saved under
            // "Key".
            if ("MainScene" == Application.loadedLevelName)
                IdleGameManager.Instance.Label_Key_Print();
        }
    }

    /// <summary>
    /// SetKey returns the amount it was given, not the amount actually added. A caller passing 3.7
    /// gets 3.7 back, while Key and TotalKey each grow by 3.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble SetKey(CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble _value)
    {
        // Math.Floor rounds toward negative infinity, so fractions are dropped for gains but grow
        // for losses. For example, 3.7 adds 3, and -2.3 subtracts 3. Each of these two lines goes
        // through a setter, so two prefs keys are written per call.
        Key += (ObscuredDouble)Math.Floor((double)_value);
        // TotalKey receives the same floored amount as Key, including negative amounts, so it is
        // lowered too when SetKey is called with a loss.
        TotalKey += (ObscuredDouble)Math.Floor((double)_value);

        return _value;
    }



    /// <summary>
    /// TotalKey has no UI refresh, unlike Key. It is only saved under "TotalKey".
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble _TotalKey = 0d;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble TotalKey
    {
        get { return _TotalKey; }
        set
        {
            _TotalKey = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetDouble("TotalKey", _TotalKey);
        }
    }


    /// <summary>
    /// T포인트
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Tpoint = 0;

    /// <summary>
    /// Tpoint is an int saved under "Tpoint". This class has no helper that adjusts it, so callers
    /// assign the full new value.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Tpoint
    {
        get { return _Tpoint; }
        set
        {
            _Tpoint = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Tpoint", _Tpoint);
        }
    }

    /// <summary>
    /// 명예
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Honor = 0;

    /// <summary>
    /// Honor is the fourth property whose setter refreshes a MainScene display, here through
    /// IdleGameManager.Print_Honor after saving "Honor".
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Honor
    {

        get { return _Honor; }
        set
        {
            _Honor = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Honor", _Honor);
            if ("MainScene" == Application.loadedLevelName)
                IdleGameManager.Instance.Print_Honor();
        }
    }



    /// <summary>
    /// K펫
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _KPet = 0;

    /// <summary>
    /// KPet, SPet, APet, WPet and DPet are five integer pet levels saved under keys that match
    /// their names. DPet is also the index used by DPetValue.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt KPet
    {
        get { return _KPet; }
        set
        {
            _KPet = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("KPet", _KPet);
        }
    }

    /// <summary>
    /// S펫
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _SPet = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt SPet
    {
        get { return _SPet; }
        set
        {
            _SPet = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("SPet", _SPet);
        }
    }
    /// <summary>
    /// A펫
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _APet = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt APet
    {
        get { return _APet; }
        set
        {
            _APet = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("APet", _APet);
        }
    }
    /// <summary>
    ///  W펫
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _WPet = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt WPet
    {
        get { return _WPet; }
        set
        {
            _WPet = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("WPet", _WPet);
        }
    }

    /// <summary>
    /// D펫
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _DPet = 0;

    /// <summary>
    /// DPet must stay between 0 and 15 whenever DPetValue is called, because that method uses it
    /// directly as an index into a 16-entry table.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt DPet
    {
        get { return _DPet; }
        set
        {
            _DPet = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("DPet", _DPet);
        }
    }

    /// <summary>
    /// Team Skill 2번  TeamSkillCheck => 팀스킬 사용중일 때 확인용
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _TeamSkill2Flag = false;

    /// <summary>
    /// TeamSkill2Flag and TeamSkill3Flag are memory-only, with no prefs write. They always start
    /// false when the singleton is created.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool TeamSkill2Flag
    {
        get { return _TeamSkill2Flag; }
        set
        {
            _TeamSkill2Flag = value;
        }
    }

    /// <summary>
    /// Team Skill 3번  TeamSkillCheck => 팀스킬 사용중일 때 확인용
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _TeamSkill3Flag = false;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool TeamSkill3Flag
    {
        get { return _TeamSkill3Flag; }
        set
        {
            _TeamSkill3Flag = value;
        }
    }

    /// <summary>
    /// 상점 체크 버프1
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _ShopRaward = 0;

    /// <summary>
    /// The stored keys are spelled "ShopRaward" and "ShopRaward2", exactly as the property names
    /// are. Changing the spelling would make later reads use a different key from the one earlier
    /// saves used.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ShopRaward
    {
        get { return _ShopRaward; }
        set
        {
            _ShopRaward = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ShopRaward", _ShopRaward);
        }
    }

    /// <summary>
    /// 상점 체크 버프2
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _ShopRaward2 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ShopRaward2
    {
        get { return _ShopRaward2; }
        set
        {
            _ShopRaward2 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ShopRaward2", _ShopRaward2);
        }
    }

    /// <summary>
    /// 상점 체크 보상3
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _ShopItem = 0;

    /// <summary>
    /// ShopReward3 stores its value in the field _ShopItem but saves it under the key
    /// "ShopReward3". The field name and the key differ, and only the key matters for storage.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ShopReward3
    {
        get { return _ShopItem; }
        set
        {
            _ShopItem = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ShopReward3", _ShopItem);
        }
    }

    /// <summary>
    /// 남은시간 세이브
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _VipTime1 = 0;

    /// <summary>
    /// VipTime1 is an int saved under "VipTime1". The class does no time arithmetic on it.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt VipTime1
    {
        get { return _VipTime1; }
        set
        {
            _VipTime1 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("VipTime1", _VipTime1);

        }
    }

    /// <summary>
    /// Vip 상태
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _VipState = 0;

    /// <summary>
    /// VipState is an int saved under "VipState". This class does not define the meaning of its
    /// values.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt VipState
    {
        get { return _VipState; }
        set
        {
            _VipState = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("VipState", _VipState);
        }
    }

    /// <summary>
    /// 유물 1번
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Relic1 = 0;

    /// <summary>
    /// Relic1 through Relic26 all follow one pattern: an int starting at 0, saved under "Relic"
    /// plus its number. Adding another relic means repeating this block with a new key.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Relic1
    {
        get { return _Relic1; }
        set
        {
            _Relic1 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Relic1", _Relic1);
        }
    }

    /// <summary>
    /// 유물 2번
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Relic2 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Relic2
    {
        get { return _Relic2; }
        set
        {
            _Relic2 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Relic2", _Relic2);
        }
    }

    /// <summary>
    /// 유물 3번
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Relic3 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Relic3
    {
        get { return _Relic3; }
        set
        {
            _Relic3 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Relic3", _Relic3);
        }
    }

    /// <summary>
    /// 유물 4번
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Relic4 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Relic4
    {
        get { return _Relic4; }
        set
        {
            _Relic4 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Relic4", _Relic4);
        }
    }

    /// <summary>
    /// 유물 5번
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Relic5 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Relic5
    {
        get { return _Relic5; }
        set
        {
            _Relic5 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Relic5", _Relic5);
        }
    }

    /// <summary>
    /// 유물 6번
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Relic6 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Relic6
    {
        get { return _Relic6; }
        set
        {
            _Relic6 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Relic6", _Relic6);
        }
    }

    /// <summary>
    /// 유물 7번
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Relic7 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Relic7
    {
        get { return _Relic7; }
        set
        {
            _Relic7 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Relic7", _Relic7);
        }
    }

    /// <summary>
    /// 유물 8번
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Relic8 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Relic8
    {
        get { return _Relic8; }
        set
        {
            _Relic8 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Relic8", _Relic8);
        }
    }

    /// <summary>
    /// 유물 9번
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Relic9 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Relic9
    {
        get { return _Relic9; }
        set
        {
            _Relic9 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Relic9", _Relic9);
        }
    }

    /// <summary>
    /// 유물 10번
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Relic10 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Relic10
    {
        get { return _Relic10; }
        set
        {
            _Relic10 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Relic10", _Relic10);
        }
    }

    /// <summary>
    /// 유물 11번
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Relic11 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Relic11
    {
        get { return _Relic11; }
        set
        {
            _Relic11 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Relic11", _Relic11);
        }
    }

    /// <summary>
    /// 유물 12번
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Relic12 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Relic12
    {
        get { return _Relic12; }
        set
        {
            _Relic12 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Relic12", _Relic12);
        }
    }

    /// <summary>
    /// 유물 13번
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Relic13 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Relic13
    {
        get { return _Relic13; }
        set
        {
            _Relic13 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Relic13", _Relic13);
        }
    }

    /// <summary>
    /// 유물 14번
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Relic14 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Relic14
    {
        get { return _Relic14; }
        set
        {
            _Relic14 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Relic14", _Relic14);
        }
    }
    /// <summary>
    /// 유물 15번
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Relic15 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Relic15
    {
        get { return _Relic15; }
        set
        {
            _Relic15 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Relic15", _Relic15);
        }
    }
    /// <summary>
    /// 유물 16번
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Relic16 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Relic16
    {
        get { return _Relic16; }
        set
        {
            _Relic16 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Relic16", _Relic16);
        }
    }

    /// <summary>
    /// 유물 17번
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Relic17 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Relic17
    {
        get { return _Relic17; }
        set
        {
            _Relic17 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Relic17", _Relic17);
        }
    }

    /// <summary>
    /// 유물 18번
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Relic18 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Relic18
    {
        get { return _Relic18; }
        set
        {
            _Relic18 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Relic18", _Relic18);
        }
    }

    /// <summary>
    /// 유물 19번
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Relic19 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Relic19
    {
        get { return _Relic19; }
        set
        {
            _Relic19 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Relic19", _Relic19);
        }
    }

    /// <summary>
    /// 유물 20번
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Relic20 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Relic20
    {
        get { return _Relic20; }
        set
        {
            _Relic20 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Relic20", _Relic20);
        }
    }

    /// <summary>
    /// 유물 21번
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Relic21 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Relic21
    {
        get { return _Relic21; }
        set
        {
            _Relic21 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Relic21", _Relic21);
        }
    }

    /// <summary>
    /// 유물 22번
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Relic22 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Relic22
    {
        get { return _Relic22; }
        set
        {
            _Relic22 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Relic22", _Relic22);
        }
    }

    /// <summary>
    /// 유물 23번
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Relic23 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Relic23
    {
        get { return _Relic23; }
        set
        {
            _Relic23 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Relic23", _Relic23);
        }
    }

    /// <summary>
    /// 유물 24번
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Relic24 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Relic24
    {
        get { return _Relic24; }
        set
        {
            _Relic24 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Relic24", _Relic24);
        }
    }

    /// <summary>
    /// 유물 25번
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Relic25 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Relic25
    {
        get { return _Relic25; }
        set
        {
            _Relic25 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Relic25", _Relic25);
        }
    }

    /// <summary>
    /// 유물 26번
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Relic26 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Relic26
    {
        get { return _Relic26; }
        set
        {
            _Relic26 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Relic26", _Relic26);
        }
    }
    #region 유물 층수 저장

    /// <summary>
    /// 유물 조각 3
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _RelicSequence_3 = 0;

    /// <summary>
    /// The RelicSequence_ properties exist only for numbers 3, 7 and 9 through 26. Each is saved
    /// under "RelicSequence_" plus that number, with the underscore included.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt RelicSequence_3
    {
        get { return _RelicSequence_3; }
        set
        {
            _RelicSequence_3 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("RelicSequence_3", _RelicSequence_3);
        }
    }

    /// <summary>
    /// 유물 조각 7
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _RelicSequence_7 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt RelicSequence_7
    {
        get { return _RelicSequence_7; }
        set
        {
            _RelicSequence_7 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("RelicSequence_7", _RelicSequence_7);
        }
    }

    /// <summary>
    /// 유물 조각 9
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _RelicSequence_9 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt RelicSequence_9
    {
        get { return _RelicSequence_9; }
        set
        {
            _RelicSequence_9 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("RelicSequence_9", _RelicSequence_9);
        }
    }

    /// <summary>
    /// 유물 조각 10
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _RelicSequence_10 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt RelicSequence_10
    {
        get { return _RelicSequence_10; }
        set
        {
            _RelicSequence_10 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("RelicSequence_10", _RelicSequence_10);
        }
    }

    /// <summary>
    /// 유물 조각 11
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _RelicSequence_11 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt RelicSequence_11
    {
        get { return _RelicSequence_11; }
        set
        {
            _RelicSequence_11 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("RelicSequence_11", _RelicSequence_11);
        }
    }

    /// <summary>
    /// 유물 조각 12
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _RelicSequence_12 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt RelicSequence_12
    {
        get { return _RelicSequence_12; }
        set
        {
            _RelicSequence_12 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("RelicSequence_12", _RelicSequence_12);
        }
    }

    /// <summary>
    /// 유물 조각 13
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _RelicSequence_13 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt RelicSequence_13
    {
        get { return _RelicSequence_13; }
        set
        {
            _RelicSequence_13 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("RelicSequence_13", _RelicSequence_13);
        }
    }

    /// <summary>
    /// 유물 조각 14
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _RelicSequence_14 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt RelicSequence_14
    {
        get { return _RelicSequence_14; }
        set
        {
            _RelicSequence_14 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("RelicSequence_14", _RelicSequence_14);
        }
    }

    /// <summary>
    /// 유물 조각 15
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _RelicSequence_15 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt RelicSequence_15
    {
        get { return _RelicSequence_15; }
        set
        {
            _RelicSequence_15 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("RelicSequence_15", _RelicSequence_15);
        }
    }

    /// <summary>
    /// 유물 조각 16
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _RelicSequence_16 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt RelicSequence_16
    {
        get { return _RelicSequence_16; }
        set
        {
            _RelicSequence_16 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("RelicSequence_16", _RelicSequence_16);
        }
    }

    /// <summary>
    /// 유물 조각 17
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _RelicSequence_17 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt RelicSequence_17
    {
        get { return _RelicSequence_17; }
        set
        {
            _RelicSequence_17 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("RelicSequence_17", _RelicSequence_17);
        }
    }

    /// <summary>
    /// 유물 조각 18
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _RelicSequence_18 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt RelicSequence_18
    {
        get { return _RelicSequence_18; }
        set
        {
            _RelicSequence_18 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("RelicSequence_18", _RelicSequence_18);
        }
    }

    /// <summary>
    /// 유물 조각 19
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _RelicSequence_19 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt RelicSequence_19
    {
        get { return _RelicSequence_19; }
        set
        {
            _RelicSequence_19 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("RelicSequence_19", _RelicSequence_19);
        }
    }
    /// <summary>
    /// 유물 조각 20
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _RelicSequence_20 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt RelicSequence_20
    {
        get { return _RelicSequence_20; }
        set
        {
            _RelicSequence_20 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("RelicSequence_20", _RelicSequence_20);
        }
    }
    /// <summary>
    /// 유물 조각 21
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _RelicSequence_21 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt RelicSequence_21
    {
        get { return _RelicSequence_21; }
        set
        {
            _RelicSequence_21 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("RelicSequence_21", _RelicSequence_21);
        }
    }
    /// <summary>
    /// 유물 조각 22
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _RelicSequence_22 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt RelicSequence_22
    {
        get { return _RelicSequence_22; }
        set
        {
            _RelicSequence_22 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("RelicSequence_22", _RelicSequence_22);
        }
    }
    /// <summary>
    /// 유물 조각 23
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _RelicSequence_23 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt RelicSequence_23
    {
        get { return _RelicSequence_23; }
        set
        {
            _RelicSequence_23 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("RelicSequence_23", _RelicSequence_23);
        }
    }
    /// <summary>
    /// 유물 조각 24
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _RelicSequence_24 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt RelicSequence_24
    {
        get { return _RelicSequence_24; }
        set
        {
            _RelicSequence_24 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("RelicSequence_24", _RelicSequence_24);
        }
    }

    /// <summary>
    /// 유물 조각 25
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _RelicSequence_25 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt RelicSequence_25
    {
        get { return _RelicSequence_25; }
        set
        {
            _RelicSequence_25 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("RelicSequence_25", _RelicSequence_25);
        }
    }

    /// <summary>
    /// 유물 조각 26
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _RelicSequence_26 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt RelicSequence_26
    {
        get { return _RelicSequence_26; }
        set
        {
            _RelicSequence_26 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("RelicSequence_26", _RelicSequence_26);
        }
    }
    #endregion
    /// <summary>
    /// 유물 조각 3
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Item3 = 0;

    /// <summary>
    /// Item3 to Item11 are separate ints saved under "Item" plus their number. They are independent
    /// of the m_Material array and of the ItemCnt properties below.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Item3
    {
        get { return _Item3; }
        set
        {
            _Item3 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Item3", _Item3);
        }
    }

    /// <summary>
    /// 유물 조각 4
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Item4 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Item4
    {
        get { return _Item4; }
        set
        {
            _Item4 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Item4", _Item4);
        }
    }

    /// <summary>
    /// 유물 조각 5
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Item5 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Item5
    {
        get { return _Item5; }
        set
        {
            _Item5 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Item5", _Item5);
        }
    }

    /// <summary>
    /// 유물 조각 6
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Item6 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Item6
    {
        get { return _Item6; }
        set
        {
            _Item6 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Item6", _Item6);
        }
    }

    /// <summary>
    /// 유물 조각 7
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Item7 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Item7
    {
        get { return _Item7; }
        set
        {
            _Item7 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Item7", _Item7);
        }
    }

    /// <summary>
    /// 유물 조각 8
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Item8 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Item8
    {
        get { return _Item8; }
        set
        {
            _Item8 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Item8", _Item8);
        }
    }

    /// <summary>
    /// 유물 조각 9
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Item9 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Item9
    {
        get { return _Item9; }
        set
        {
            _Item9 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Item9", _Item9);
        }
    }

    /// <summary>
    /// 유물 조각 10
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Item10 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Item10
    {
        get { return _Item10; }
        set
        {
            _Item10 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Item10", _Item10);
        }
    }

    /// <summary>
    /// 유물 조각 11
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Item11 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Item11
    {
        get { return _Item11; }
        set
        {
            _Item11 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Item11", _Item11);
        }
    }



    /// <summary>
    /// HP 스토어
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble _EHpStore = 0;

    /// <summary>
    /// EHpStore is a double saved under "EHpStore", so it can hold values beyond the int range.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble EHpStore
    {
        get { return _EHpStore; }
        set
        {
            _EHpStore = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetDouble("EHpStore", _EHpStore);
        }
    }

    /// <summary>
    /// K_Weapon 강화 레벨
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _KWeaponLV = 0;

    /// <summary>
    /// Each of the five letters K, S, W, A and D has a WeaponLV level, a Power value and a Dieflag,
    /// each saved under its own property name. All levels start at 0.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt KWeaponLV
    {
        get { return _KWeaponLV; }
        set
        {
            _KWeaponLV = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("KWeaponLV", _KWeaponLV);
        }
    }

    /// <summary>
    /// K_Weapon 공격력
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _KPower = 1;

    /// <summary>
    /// KPower starts at 1, while SPower, WPower, APower and DPower start at 0. Code that checks for
    /// a zero power will see different results for K on a fresh instance.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt KPower
    {
        get { return _KPower; }
        set
        {
            _KPower = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("KPower", _KPower);
        }
    }

    /// <summary>
    /// K_Weapon 부활 체크
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _KDieflag = false;

    /// <summary>
    /// The Dieflag properties are bools saved with SetBool. They start false, and only the setters
    /// change them.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool KDieflag
    {
        get { return _KDieflag; }
        set
        {
            _KDieflag = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("KDieflag", _KDieflag);
        }
    }

    /// <summary>
    /// S_Weapon 강화 레벨
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _SWeaponLV = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt SWeaponLV
    {
        get { return _SWeaponLV; }
        set
        {
            _SWeaponLV = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("SWeaponLV", _SWeaponLV);
        }
    }

    /// <summary>
    /// S_Weapon 공격력
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _SPower = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt SPower
    {
        get { return _SPower; }
        set
        {
            _SPower = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("SPower", _SPower);
        }
    }

    /// <summary>
    /// S_Weapon 부활 체크
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _SDieflag = false;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool SDieflag
    {
        get { return _SDieflag; }
        set
        {
            _SDieflag = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("SDieflag", _SDieflag);
        }
    }

    /// <summary>
    /// W_Weapon 강화 레벨
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _WWeaponLV = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt WWeaponLV
    {
        get { return _WWeaponLV; }
        set
        {
            _WWeaponLV = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("WWeaponLV", _WWeaponLV);
        }
    }

    /// <summary>
    /// W_Weapon 공격력
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _WPower = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt WPower
    {
        get { return _WPower; }
        set
        {
            _WPower = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("WPower", _WPower);
        }
    }

    /// <summary>
    /// W_Weapon 부활 체크
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _WDieflag = false;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool WDieflag
    {
        get { return _WDieflag; }
        set
        {
            _WDieflag = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("WDieflag", _WDieflag);
        }
    }

    /// <summary>
    /// A_Weapon 강화 레벨
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _AWeaponLV = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt AWeaponLV
    {
        get { return _AWeaponLV; }
        set
        {
            _AWeaponLV = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("AWeaponLV", _AWeaponLV);
        }
    }

    /// <summary>
    /// A_Weapon 공격력
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _APower = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt APower
    {
        get { return _APower; }
        set
        {
            _APower = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("APower", _APower);
        }
    }

    /// <summary>
    /// A_Weapon 부활 체크
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _ADieflag = false;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool ADieflag
    {
        get { return _ADieflag; }
        set
        {
            _ADieflag = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("ADieflag", _ADieflag);
        }
    }

    /// <summary>
    /// D_Weapon 강화 레벨
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _DWeaponLV = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt DWeaponLV
    {
        get { return _DWeaponLV; }
        set
        {
            _DWeaponLV = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("DWeaponLV", _DWeaponLV);
        }
    }

    /// <summary>
    /// D_Weapon 공격력
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _DPower = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt DPower
    {
        get { return _DPower; }
        set
        {
            _DPower = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("DPower", _DPower);
        }
    }

    /// <summary>
    /// D_Weapon 부활 체크
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _DDieflag = false;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool DDieflag
    {
        get { return _DDieflag; }
        set
        {
            _DDieflag = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("DDieflag", _DDieflag);
        }
    }

    /// <summary>
    /// K_HP 스토어
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble _KHpStore = 0;

    /// <summary>
    /// KHpStore, SHpStore, AHpStore, WHpStore and DHpStore are doubles saved under their property
    /// names, matching the per-letter layout of the weapon blocks above.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble KHpStore
    {
        get { return _KHpStore; }
        set
        {
            _KHpStore = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetDouble("KHpStore", _KHpStore);
        }
    }

    /// <summary>
    /// S_HP 스토어
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble _SHpStore = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble SHpStore
    {
        get { return _SHpStore; }
        set
        {
            _SHpStore = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetDouble("SHpStore", _SHpStore);
        }
    }

    /// <summary>
    /// A_HP 스토어
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble _AHpStore = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble AHpStore
    {
        get { return _AHpStore; }
        set
        {
            _AHpStore = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetDouble("AHpStore", _AHpStore);
        }
    }

    /// <summary>
    /// W_HP 스토어
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble _WHpStore = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble WHpStore
    {
        get { return _WHpStore; }
        set
        {
            _WHpStore = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetDouble("WHpStore", _WHpStore);
        }
    }

    /// <summary>
    /// D_HP 스토어
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble _DHpStore = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble DHpStore
    {
        get { return _DHpStore; }
        set
        {
            _DHpStore = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetDouble("DHpStore", _DHpStore);
        }
    }

    /// <summary>
    /// CouponNumber is an int saved under "CouponNumber". This class does not validate it.
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _CouponNumber = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt CouponNumber
    {
        get { return _CouponNumber; }
        set
        {
            _CouponNumber = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("CouponNumber", _CouponNumber);
        }
    }

    #region 다이아 보상 
    // 다이아 100
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Dia100Stage = 0;
    /// <summary>
    /// The nine Dia...Stage properties are ints starting at 0, each saved under its own name, from
    /// "Dia100Stage" to "Dia3000Stage".
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Dia100Stage
    {
        get { return _Dia100Stage; }
        set
        {
            _Dia100Stage = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Dia100Stage", _Dia100Stage);
        }
    }

    // 다이아 500
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Dia500Stage = 0;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Dia500Stage
    {
        get { return _Dia500Stage; }
        set
        {
            _Dia500Stage = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Dia500Stage", _Dia500Stage);
        }
    }

    // 다이아 1000
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Dia1000Stage = 0;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Dia1000Stage
    {
        get { return _Dia1000Stage; }
        set
        {
            _Dia1000Stage = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Dia1000Stage", _Dia1000Stage);
        }
    }

    // 다이아 1200
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Dia1200Stage = 0;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Dia1200Stage
    {
        get { return _Dia1200Stage; }
        set
        {
            _Dia1200Stage = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Dia1200Stage", _Dia1200Stage);
        }
    }

    // 다이아 1400
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Dia1400Stage = 0;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Dia1400Stage
    {
        get { return _Dia1400Stage; }
        set
        {
            _Dia1400Stage = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Dia1400Stage", _Dia1400Stage);
        }
    }

    // 다이아 1600
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Dia1600Stage = 0;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Dia1600Stage
    {
        get { return _Dia1600Stage; }
        set
        {
            _Dia1600Stage = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Dia1600Stage", _Dia1600Stage);
        }
    }

    // 다이아 2000
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Dia2000Stage = 0;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Dia2000Stage
    {
        get { return _Dia2000Stage; }
        set
        {
            _Dia2000Stage = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Dia2000Stage", _Dia2000Stage);
        }
    }

    // 다이아 2500
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Dia2500Stage = 0;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Dia2500Stage
    {
        get { return _Dia2500Stage; }
        set
        {
            _Dia2500Stage = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Dia2500Stage", _Dia2500Stage);
        }
    }

    // 다이아 3000
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Dia3000Stage = 0;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Dia3000Stage
    {
        get { return _Dia3000Stage; }
        set
        {
            _Dia3000Stage = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Dia3000Stage", _Dia3000Stage);
        }
    }

    #endregion

    /// <summary>
    /// 광고 보고 모험 시작 진행을 봤는지 안봤는지
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _TipWoman = false;

    /// <summary>
    /// TipWoman is a bool saved under "TipWoman". It starts false in memory.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool TipWoman
    {
        get { return _TipWoman; }
        set
        {
            _TipWoman = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("TipWoman", _TipWoman);
        }
    }

    /// <summary>
    /// Pet1purchase is a public field, not a property, so assigning it is never saved by this
    /// class.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Pet1purchase = 0;


    /// <summary>
    /// 무기 공격력 밸류
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] _WeaponValue =  {0,50,100,150,200,250,300,400,500,600,800,1000,1250,1500,1750,2000,2400,3000,3800,5000,0};
    /// <summary>
    /// WeaponValue has only a getter, which returns the array itself, not a copy. Any element a
    /// caller assigns changes the table for every later reader. Such changes are kept only in
    /// memory. The table has 21 entries, indices 0 to 20, and index 20 holds 0.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] WeaponValue
    {
        get { return _WeaponValue; }
        
    }

    /// <summary>
    /// 무기 업글 필요 인쇄 수
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] _WeaponUpPrint =  {0,50,100,150,200,300,500,1000,1300,1600,2000,2760,3120,3600,3600};
    /// <summary>
    /// WeaponUpPrint has 15 entries, indices 0 to 14, and the last two are equal. Like WeaponValue,
    /// the getter returns the live array, and nothing here saves it.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] WeaponUpPrint
    {
        get { return _WeaponUpPrint; }
    }

    /// <summary>
    /// 펫 강화 수치 밸류  0~6단계
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat[] _PetPowerValue = {0f,1.5f,3f,5f,10f,20f,20f};
    /// <summary>
    /// PetPowerValue has 7 float entries, indices 0 to 6, and the last two are equal, so the
    /// highest step adds nothing over the one before it. The getter returns the live array.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat[] PetPowerValue
    {
        get { return _PetPowerValue; }
    }

    /// <summary>
    /// PC에서 펫1 구매 체크 flag
    /// </summary>
    ObscuredBool _pet1 = false;
    /// <summary>
    /// pet1 and Tskill are written with the short ObscuredPrefs name, but they behave the same as
    /// the fully qualified properties: the value is saved on set and the getter reads from memory.
    /// </summary>
    public ObscuredBool pet1
    {
        get { return _pet1; }
        set
        {
            _pet1 = value;
            ObscuredPrefs.SetBool("pet1", _pet1);
        }
    }

    /// <summary>
    /// 펫1에서 팀스킬 사용가능체크
    /// </summary>
    ObscuredBool _Tskill = false;
    public ObscuredBool Tskill
    {
        get { return _Tskill; }
        set
        {
            _Tskill = value;
            ObscuredPrefs.SetBool("Tskill", _Tskill);
        }
    }

    /// <summary>
    /// 새 팀원 방문 횟수
    /// </summary>
    public ObscuredInt TeamShield = 0;


    /// <summary>
    /// _id is assigned by the setter, but the getter below does not read it.
    /// </summary>
    ObscuredString _id = string.Empty;

    public ObscuredString id
    {
        // Reads go to ObscuredPrefs each time, with an explicit empty-string default. An account
        // with no stored "id" therefore reads as empty, not null.
        get { return ObscuredPrefs.GetString("id", string.Empty); }
        set
        {
            _id = value;
            ObscuredPrefs.SetString("id", _id);
        }
    }


    ObscuredString _GName = string.Empty;

    public ObscuredString GName
    {
        // GName follows the same pattern as id: it is saved under "GName" and read back from
        // prefs, defaulting to an empty string.
        get { return ObscuredPrefs.GetString("GName", string.Empty); }
        set
        {
            _GName = value;
            ObscuredPrefs.SetString("GName", _GName);
        }
    }

    /// <summary>
    /// TipWeaponNum, TipPetNum, TipVipNum and TipNewAssistant are public fields with no prefs key,
    /// so they reset with each new instance.
    /// </summary>
    public ObscuredInt TipWeaponNum = 0;
    public ObscuredInt TipPetNum = 0;
    public ObscuredInt TipVipNum = 0;
    public ObscuredBool TipNewAssistant = false;


    // 성장 아이템-무기(손가락)
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _CostumeK = 0;

    /// <summary>
    /// CostumeK to CostumeD and ClothesK to ClothesD are ten ints for the five letters, each saved
    /// under its own property name and starting at 0.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt CostumeK
    {
        get { return _CostumeK; }
        set
        {
            _CostumeK = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("CostumeK", _CostumeK);
        }
    }

    // 성장 아이템-무기(대검)
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _CostumeS = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt CostumeS
    {
        get { return _CostumeS; }
        set
        {
            _CostumeS = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("CostumeS", _CostumeS);
        }
    }

    // 성장 아이템-무기(거인칼)
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _CostumeA = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt CostumeA
    {
        get { return _CostumeA; }
        set
        {
            _CostumeA = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("CostumeA", _CostumeA);
        }
    }

    // 성장 아이템-무기(마법검)
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _CostumeW = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt CostumeW
    {
        get { return _CostumeW; }
        set
        {
            _CostumeW = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("CostumeW", _CostumeW);
        }
    }

    // 성장 아이템-무기(절)
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _CostumeD = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt CostumeD
    {
        get { return _CostumeD; }
        set
        {
            _CostumeD = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("CostumeD", _CostumeD);
        }
    }

    // 성장 아이템-의상(손가락)
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _ClothesK = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ClothesK
    {
        get { return _ClothesK; }
        set
        {
            _ClothesK = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ClothesK", _ClothesK);
        }
    }

    // 성장 아이템-의상(대검)
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _ClothesS = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ClothesS
    {
        get { return _ClothesS; }
        set
        {
            _ClothesS = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ClothesS", _ClothesS);
        }
    }

    // 성장 아이템-의상(거인칼)
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _ClothesA = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ClothesA
    {
        get { return _ClothesA; }
        set
        {
            _ClothesA = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ClothesA", _ClothesA);
        }
    }

    // 성장 아이템-의상(마법검)
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _ClothesW = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ClothesW
    {
        get { return _ClothesW; }
        set
        {
            _ClothesW = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ClothesW", _ClothesW);
        }
    }

    // 성장 아이템-의상(절)
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _ClothesD = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ClothesD
    {
        get { return _ClothesD; }
        set
        {
            _ClothesD = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ClothesD", _ClothesD);
        }
    }

    //S펫사용여부
    CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _SpetSkill = false;

    /// <summary>
    /// SpetSkill and ApetSkill are memory-only bools. Their setters do not write to prefs.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool SpetSkill
    {
        get { return _SpetSkill; }
        set
        {
            _SpetSkill = value;
        }
    }

    //A펫사용여부
    CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _ApetSkill = false;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool ApetSkill
    {
        get { return _ApetSkill; }
        set
        {
            _ApetSkill = value;
        }
    }

    // 스토리보정
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _StoryStore = 0;

    /// <summary>
    /// StoryStore is an int saved under "StoryStore". This class does not read it.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt StoryStore
    {
        get { return _StoryStore; }
        set
        {
            _StoryStore = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("StoryStore", _StoryStore);
        }
    }

    // 킹펫 스킬타임 체크
    CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat _KPetSkillTime = 0f;

    /// <summary>
    /// The five PetSkillTime floats are saved under their property names with SetFloat on every
    /// assignment, so a value updated every frame is written to prefs every frame.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat KPetSkillTime
    {
        get { return _KPetSkillTime; }
        set
        {
            _KPetSkillTime = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetFloat("KPetSkillTime", _KPetSkillTime);

        }
    }

    // 천사펫 스킬타임 체크
    CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat _SPetSkillTime = 0f;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat SPetSkillTime
    {
        get { return _SPetSkillTime; }
        set
        {
            _SPetSkillTime = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetFloat("SPetSkillTime", _SPetSkillTime);

        }
    }

    // 요정펫 스킬타임 체크
    CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat _APetSkillTime = 0f;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat APetSkillTime
    {
        get { return _APetSkillTime; }
        set
        {
            _APetSkillTime = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetFloat("APetSkillTime", _APetSkillTime);

        }
    }

    // 마법사펫 스킬타임 체크
    CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat _WPetSkillTime = 0f;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat WPetSkillTime
    {
        get { return _WPetSkillTime; }
        set
        {
            _WPetSkillTime = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetFloat("WPetSkillTime", _WPetSkillTime);

        }
    }

    // 수호펫 스킬타임 체크
    CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat _DPetSkillTime = 0f;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat DPetSkillTime
    {
        get { return _DPetSkillTime; }
        set
        {
            _DPetSkillTime = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetFloat("DPetSkillTime", _DPetSkillTime);

        }
    }

    /// <summary>
    /// 마법사 펫 구매 여부
    /// </summary>
    public ObscuredBool WpetSkill = false;


    // 무기등급 수치
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _KSwordLV = 0;

    /// <summary>
    /// KSwordLV to DSwordLV are ints saved under their names. They are separate from the WeaponLV
    /// and CSword properties with the same letters.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt KSwordLV
    {
        get { return _KSwordLV; }
        set
        {
            _KSwordLV = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("KSwordLV", _KSwordLV);
        }
    }

    // 무기등급 수치
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _SSwordLV = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt SSwordLV
    {
        get { return _SSwordLV; }
        set
        {
            _SSwordLV = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("SSwordLV", _SSwordLV);
        }
    }

    // 무기등급 수치
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _ASwordLV = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ASwordLV
    {
        get { return _ASwordLV; }
        set
        {
            _ASwordLV = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ASwordLV", _ASwordLV);
        }
    }

    // 무기등급 수치
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _WSwordLV = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt WSwordLV
    {
        get { return _WSwordLV; }
        set
        {
            _WSwordLV = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("WSwordLV", _WSwordLV);
        }
    }

    // 무기등급 수치
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _DSwordLV = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt DSwordLV
    {
        get { return _DSwordLV; }
        set
        {
            _DSwordLV = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("DSwordLV", _DSwordLV);
        }
    }

    /// <summary>
    /// 신성한 가루
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _MagicPowder = 0;

    /// <summary>
    /// MagicPowder is an int saved under "MagicPowder" that starts at 0, with no helper for adding
    /// to it.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt MagicPowder
    {
        get { return _MagicPowder; }
        set
        {
            _MagicPowder = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("MagicPowder", _MagicPowder);
        }
    }

    /// <summary>
    /// 튜토리얼
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Tuto = 0;

    /// <summary>
    /// Tuto is an int saved under "Tuto". NewTuto, further down, uses the separate key "NewTuto".
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Tuto
    {
        get { return _Tuto; }
        set
        {
            _Tuto = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Tuto", _Tuto);
        }
    }

    /// <summary>
    /// 로그인 중인지 체크
    /// </summary>
    public ObscuredBool LoginFlag = false;

    /// <summary>
    /// 접속 보상 시간
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt LoginReward
    {
        // LoginReward has no backing field at all: both get and set go straight to ObscuredPrefs
        // under "LoginReward". A missing key reads as the library's integer default.
        get { return ObscuredPrefs.GetInt("LoginReward"); }
        set { ObscuredPrefs.SetInt("LoginReward", value); }
    }

    CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat _Bufftime2 = 0f;

    /// <summary>
    /// Bufftime2 to Bufftime4 are floats saved with SetFloat, and their getters read from memory.
    /// There is no Bufftime1 in this class.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat Bufftime2
    {
        get { return _Bufftime2; }
        set
        {
            _Bufftime2 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetFloat("Bufftime2", _Bufftime2);
        }
    }

    CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat _Bufftime3 = 0f;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat Bufftime3
    {
        get { return _Bufftime3; }
        set
        {
            _Bufftime3 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetFloat("Bufftime3", _Bufftime3);
        }
    }

    CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat _Bufftime4 = 0f;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat Bufftime4
    {
        get { return _Bufftime4; }
        set
        {
            _Bufftime4 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetFloat("Bufftime4", _Bufftime4);
        }
    }

    /// <summary>
    /// 유물 초기화
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _RelicSetFlag = false;

    /// <summary>
    /// RelicSetFlag is a bool saved under "RelicSetFlag" that starts false.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool RelicSetFlag
    {
        get { return _RelicSetFlag; }
        set
        {
            _RelicSetFlag = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("RelicSetFlag", _RelicSetFlag);
        }
    }

    /// <summary>
    /// 유물 중복 제거 Flag
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredString _RelicArry = string.Empty;
    /// <summary>
    /// RelicArry is a single ObscuredString saved under "RelicArry". LoadRelicArry below is a plain
    /// 20-slot string array that has no prefs key and is not filled by this class.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredString RelicArry
    {
        get { return _RelicArry; }
        set
        {
            _RelicArry = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("RelicArry", _RelicArry);
        }
    }

    /// <summary>
    /// 저장시 사용할 유물 배열
    /// </summary>
    public string[] LoadRelicArry = new string[20];

    /// <summary>
    /// 베스트기록
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _BestStage = 0;

    /// <summary>
    /// BestStage is not updated automatically when Stage changes. Callers must assign it
    /// themselves.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt BestStage
    {
        get { return _BestStage; }
        set
        {
            _BestStage = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("BestStage", _BestStage);
        }
    }

    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _BackBtnCnt = 0;

    /// <summary>
    /// BackBtnCnt is an int saved under "BackBtnCnt".
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt BackBtnCnt
    {
        get { return _BackBtnCnt; }
        set
        {
            _BackBtnCnt = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("BackBtnCnt", _BackBtnCnt);
        }
    }

    CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _OtherDunjeon = false;

    /// <summary>
    /// OtherDunjeon is saved as a bool under "OtherDunjeon", while DungeonNumber below is a plain
    /// public field and is not saved.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool OtherDunjeon
    {
        get { return _OtherDunjeon; }
        set
        {
            _OtherDunjeon = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("OtherDunjeon", _OtherDunjeon);
        }
    }
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt DungeonNumber = 0;

    /// <summary>
    /// 성장재료
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _ItemCnt1 = 0; // 일반몹재료

    /// <summary>
    /// ItemCnt1 to ItemCnt7 are ints saved under their property names. They are separate from the
    /// m_Material array that PlusIngre updates.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ItemCnt1
    {
        get { return _ItemCnt1; }
        set
        {
            _ItemCnt1 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ItemCnt1", _ItemCnt1);
        }
    }
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _ItemCnt2 = 0; // 보스몹재료

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ItemCnt2
    {
        get { return _ItemCnt2; }
        set
        {
            _ItemCnt2 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ItemCnt2", _ItemCnt2);
        }
    }
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _ItemCnt3 = 0;//검 천검재  S
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ItemCnt3
    {
        get { return _ItemCnt3; }
        set
        {
            _ItemCnt3 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ItemCnt3", _ItemCnt3);
        }
    }

    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _ItemCnt4 = 0; // 검 만능재 A

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ItemCnt4
    {
        get { return _ItemCnt4; }
        set
        {
            _ItemCnt4 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ItemCnt4", _ItemCnt4);
        }
    }
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _ItemCnt5 = 0;//검 성수재  W
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ItemCnt5
    {
        get { return _ItemCnt5; }
        set
        {
            _ItemCnt5 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ItemCnt5", _ItemCnt5);
        }
    }

    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _ItemCnt6 = 0; // 검 연옥재 D
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ItemCnt6
    {
        get { return _ItemCnt6; }
        set
        {
            _ItemCnt6 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ItemCnt6", _ItemCnt6);
        }
    }

    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _ItemCnt7 = 0; // 유물 조각
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ItemCnt7
    {
        get { return _ItemCnt7; }
        set
        {
            _ItemCnt7 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ItemCnt7", _ItemCnt7);
        }
    }

    /// <summary>
    /// 도전과제용 배틀타임
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat _PlayTime = 0f;

    /// <summary>
    /// PlayTime is a float saved under "PlayTime" on every assignment, so code that adds frame time
    /// to it writes to prefs each time it does so.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat PlayTime
    {
        get { return _PlayTime; }
        set
        {
            _PlayTime = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetFloat("PlayTime", _PlayTime);
        }
    }

    /// <summary>
    /// The BangChi fields are public, with no prefs keys. BangChiState matters beyond storage:
    /// PlusIngre runs its ability-12 doubling roll only while it is true.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat BangChiTime = 0f;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat BangChiTime2 = 0f;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt BangChiKillCnt = 0;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble BangChiGold = 0;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt BangChiDia = 0;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt BangChiHonor = 0;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble BangChiKey = 0;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool BangChiState = false;

    /// <summary>
    /// 총금액용 등급
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _KSC = 0;

    /// <summary>
    /// KSC, SSC, ASC, WSC and DSC are ints saved under their names, following the same five-letter
    /// layout as the other groups.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt KSC
    {
        get { return _KSC; }
        set
        {
            _KSC = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("KSC", _KSC);
        }
    }
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _SSC = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt SSC
    {
        get { return _SSC; }
        set
        {
            _SSC = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("SSC", _SSC);
        }
    }
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _ASC = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ASC
    {
        get { return _ASC; }
        set
        {
            _ASC = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ASC", _ASC);
        }
    }
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _WSC = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt WSC
    {
        get { return _WSC; }
        set
        {
            _WSC = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("WSC", _WSC);
        }
    }
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _DSC = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt DSC
    {
        get { return _DSC; }
        set
        {
            _DSC = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("DSC", _DSC);
        }
    }



    /// <summary>
    /// The table is rebuilt on each call, and DPet is used as an index without a range check.
    /// Values 0 to 15 are valid, and anything else throws IndexOutOfRangeException. For example,
    /// DPet = 3 returns 250 and DPet = 15 returns 75.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt DPetValue()
    {
        // The entries never increase from one index to the next, so a higher DPet always returns
        // the same or a smaller value.
        CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] value = { 300, 300, 275, 250, 250, 225, 200, 200, 175, 150, 150, 125, 100, 100, 75, 75 };
        return value[DPet];
    }


    /// <summary>
    /// 자동사냥
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _AutoFlagK = true;

    /// <summary>
    /// The AutoFlag bools all start true in memory and are saved under their own names when they
    /// are set.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool AutoFlagK
    {
        get { return _AutoFlagK; }
        set
        {
            _AutoFlagK = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("AutoFlagK", _AutoFlagK);
        }
    }

    CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _AutoFlagS = true;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool AutoFlagS
    {
        get { return _AutoFlagS; }
        set
        {
            _AutoFlagS = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("AutoFlagS", _AutoFlagS);
        }
    }

    CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _AutoFlagA = true;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool AutoFlagA
    {
        get { return _AutoFlagA; }
        set
        {
            _AutoFlagA = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("AutoFlagA", _AutoFlagA);
        }
    }

    CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _AutoFlagW = true;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool AutoFlagW
    {
        get { return _AutoFlagW; }
        set
        {
            _AutoFlagW = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("AutoFlagW", _AutoFlagW);
        }
    }

    CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _AutoFlagD = true;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool AutoFlagD
    {
        get { return _AutoFlagD; }
        set
        {
            _AutoFlagD = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("AutoFlagD", _AutoFlagD);
        }
    }

    /// <summary>
    /// 반격
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _CounterFlagK = true;

    /// <summary>
    /// Among the CounterFlag bools, only CounterFlagK starts true. S, A, W and D start false.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool CounterFlagK
    {
        get { return _CounterFlagK; }
        set
        {
            _CounterFlagK = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("CounterFlagK", _CounterFlagK);
        }
    }

    CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _CounterFlagS = false;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool CounterFlagS
    {
        get { return _CounterFlagS; }
        set
        {
            _CounterFlagS = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("CounterFlagS", _CounterFlagS);
        }
    }

    CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _CounterFlagA = false;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool CounterFlagA
    {
        get { return _CounterFlagA; }
        set
        {
            _CounterFlagA = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("CounterFlagA", _CounterFlagA);
        }
    }

    CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _CounterFlagW = false;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool CounterFlagW
    {
        get { return _CounterFlagW; }
        set
        {
            _CounterFlagW = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("CounterFlagW", _CounterFlagW);
        }
    }

    CodeStage.AntiCheat.ObscuredTypes.ObscuredBool _CounterFlagD = false;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool CounterFlagD
    {
        get { return _CounterFlagD; }
        set
        {
            _CounterFlagD = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("CounterFlagD", _CounterFlagD);
        }
    }

    /// <summary>
    /// Team 스킬 트리거
    /// </summary>
    public ObscuredBool PetSkillReadyK = false;
    /// <summary>
    /// The PetSkillReady bools are public fields with no prefs keys, so they reset to false with
    /// each instance.
    /// </summary>
    public ObscuredBool PetSkillReadyS = false;
    public ObscuredBool PetSkillReadyA = false;
    public ObscuredBool PetSkillReadyW = false;
    public ObscuredBool PetSkillReadyD = false;


    /// <summary>
    /// CSwordK to CSwordD are ints saved under their property names and start at 0.
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _CSwordK = 0;

    /// <summary>
    /// 컬러 무기 도감
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt CSwordK
    {
        get { return _CSwordK; }
        set
        {
            _CSwordK = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("CSwordK", _CSwordK);
        }
    }

    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _CSwordS = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt CSwordS
    {
        get { return _CSwordS; }
        set
        {
            _CSwordS = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("CSwordS", _CSwordS);
        }
    }

    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _CSwordA = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt CSwordA
    {
        get { return _CSwordA; }
        set
        {
            _CSwordA = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("CSwordA", _CSwordA);
        }
    }

    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _CSwordW = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt CSwordW
    {
        get { return _CSwordW; }
        set
        {
            _CSwordW = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("CSwordW", _CSwordW);
        }
    }

    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _CSwordD = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt CSwordD
    {
        get { return _CSwordD; }
        set
        {
            _CSwordD = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("CSwordD", _CSwordD);
        }
    }

    /// <summary>
    /// 층수 판매계정 체크
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _LockFlag400 = 0;

    /// <summary>
    /// LockFlag400 is an int saved under "LockFlag400" that starts at 0.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt LockFlag400
    {
        get { return _LockFlag400; }
        set
        {
            _LockFlag400 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("LockFlag400", _LockFlag400);
        }
    }

    /// <summary>
    /// 게임을 벗어남 체크
    /// </summary>
    public ObscuredBool AppBackGround = false;

    /// <summary>
    /// SavedDate starts as "0,0,0", a string with three comma-separated fields. Any parser of the
    /// stored value must accept this initial form as well.
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredString _SavedDate = "0,0,0";

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredString SavedDate
    {
        get { return _SavedDate; }
        set
        {
            _SavedDate = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("SavedDate", _SavedDate);
        }
    }

    /// <summary>
    /// 스테이지 보상
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _GetStage60 = 0;

    /// <summary>
    /// GetStage60 and GetStage200 are ints saved under their names and start at 0.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GetStage60
    {
        get { return _GetStage60; }
        set
        {
            _GetStage60 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("GetStage60", _GetStage60);
        }
    }

    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _GetStage200 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GetStage200
    {
        get { return _GetStage200; }
        set
        {
            _GetStage200 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("GetStage200", _GetStage200);
        }
    }

    //튜토리얼완료용
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _ReBuy1 = 0;

    /// <summary>
    /// ReBuy1 and ReBuy2 are ints saved under "ReBuy1" and "ReBuy2".
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ReBuy1
    {
        get { return _ReBuy1; }
        set
        {
            _ReBuy1 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ReBuy1", _ReBuy1);
        }
    }

    //튜토리얼완료용
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _ReBuy2 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt ReBuy2
    {
        get { return _ReBuy2; }
        set
        {
            _ReBuy2 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("ReBuy2", _ReBuy2);
        }
    }

    /// <summary>
    /// 출석체크
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _AttendDate = 0;

    /// <summary>
    /// AttendDate is an int saved under "AttendDate". AttendLV and AttendValue, further down, use
    /// other keys and read from prefs.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt AttendDate
    {
        get { return _AttendDate; }
        set
        {
            _AttendDate = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("AttendDate", _AttendDate);
        }
    }
    /// <summary>
    /// 아이템 박스
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _BokgiCnt = -1;

    /// <summary>
    /// BokgiCnt starts at -1, not 0, so code that compares it with zero sees a fresh instance as
    /// below zero.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt BokgiCnt
    {
        get { return _BokgiCnt; }
        set
        {
            _BokgiCnt = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("BokgiCnt", _BokgiCnt);
        }
    }


    /// <summary>
    /// ItemCntLotto
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _Ingredient_18 = 0;

    /// <summary>
    /// Ingredient_18 has its own backing field, separate from m_Material[18], which PlusIngre
    /// updates.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Ingredient_18
    {
        get { return _Ingredient_18; }
        set
        {
            _Ingredient_18 = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Ingredient_18", _Ingredient_18);
        }
    }

    /// <summary>
    /// 성장보험
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _InsuranceK = 0;

    /// <summary>
    /// InsuranceK to InsuranceD are ints saved under their property names.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt InsuranceK
    {
        get { return _InsuranceK; }
        set
        {
            _InsuranceK = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("InsuranceK", _InsuranceK);
        }
    }

    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _InsuranceS = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt InsuranceS
    {
        get { return _InsuranceS; }
        set
        {
            _InsuranceS = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("InsuranceS", _InsuranceS);
        }
    }

    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _InsuranceA = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt InsuranceA
    {
        get { return _InsuranceA; }
        set
        {
            _InsuranceA = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("InsuranceA", _InsuranceA);
        }
    }

    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _InsuranceW = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt InsuranceW
    {
        get { return _InsuranceW; }
        set
        {
            _InsuranceW = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("InsuranceW", _InsuranceW);
        }
    }

    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _InsuranceD = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt InsuranceD
    {
        get { return _InsuranceD; }
        set
        {
            _InsuranceD = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("InsuranceD", _InsuranceD);
        }
    }

    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _NewTuto = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt NewTuto
    {
        get { return _NewTuto; }
        set
        {
            _NewTuto = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("NewTuto", _NewTuto);
        }
    }

    /// <summary>
    /// 성장팩 보상
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _GrowUpPack = 3;

    /// <summary>
    /// GrowUpPack starts at 3 in memory, while GrowUpPack2 to GrowUpPack4 read from prefs and fall
    /// back to 0 when their keys are absent.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GrowUpPack
    {
        get { return _GrowUpPack; }
        set
        {
            _GrowUpPack = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("GrowUpPack", _GrowUpPack);
        }
    }

    ObscuredInt _userNo = 0;

    public ObscuredInt UserNo
    {
        get { return _userNo; }
        set
        {
            _userNo = value;
            // The prefs key is "user_no", not the property name UserNo, so any code that reads
            // this value directly must use that key.
            ObscuredPrefs.SetInt("user_no", _userNo);
        }
    }


    /// <summary>
    /// 특별세션
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _SpecialState = 0;
    /// <summary>
    /// SpecialState is an int saved under "SpecialState".
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt SpecialState
    {
        get { return _SpecialState; }
        set
        {
            _SpecialState = value;
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("SpecialState", _SpecialState);
        }
    }

    /// <summary>
    /// 전투 시간값 임시 저장용
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat m_PlaytimeSave = 0;
    CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat m_BangChitimmeSave = 0;

    /// <summary>
    /// PTsvae and BTsave are saved under keys spelled exactly as the property names, including
    /// "PTsvae". Their getters read the in-memory fields.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat PTsvae
    {
        get { return m_PlaytimeSave; }
        set
        {
            m_PlaytimeSave = value;
            ObscuredPrefs.SetFloat("PTsvae", m_PlaytimeSave);
        }
    }

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat BTsave
    {
        get { return m_BangChitimmeSave; }
        set
        {
            m_BangChitimmeSave = value;
            ObscuredPrefs.SetFloat("BTsave", m_BangChitimmeSave);
        }
    }


    /// <summary>
    /// 세이브카운트, 총6개
    /// MySQL 핸들링 자동화용
    /// </summary>
    /// 기본값 1
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_SaveCnt = 1;
    /// <summary>
    /// m_SaveCnt is written by the setter, but reads ignore it.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt SaveCount
    {
        // Reads come from prefs with an explicit default of 1, so a player with no saved
        // "SaveCount" reads as 1, not 0.
        get { return ObscuredPrefs.GetInt("SaveCount", 1); }
        set
        {
            m_SaveCnt = value;
            ObscuredPrefs.SetInt("SaveCount", m_SaveCnt);
        }
    }


    /// <summary>
    /// 게임 배경
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _BgNum = 0;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt BgNum
    {
        // BgNum reads "BgNum" from prefs with default 0, so its value survives restarts without
        // being reassigned. This differs from BGImgNumber above.
        get { return ObscuredPrefs.GetInt("BgNum", 0); }
        set
        {
            _BgNum = value;
            ObscuredPrefs.SetInt("BgNum", _BgNum);
        }
    }

    /// <summary>
    /// 게임 초기화
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredBool m_SetupGame = false;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool Setup
    {
        // Setup reads "Setup" from prefs with default false, so it stays false until something
        // assigns true.
        get { return ObscuredPrefs.GetBool("Setup", false); }
        set
        {
            m_SetupGame = value;
            ObscuredPrefs.SetBool("Setup", m_SetupGame);
        }
    }


    CodeStage.AntiCheat.ObscuredTypes.ObscuredBool m_Story_Progolue = false;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool StoryPrologue
    {
        get
        {
            // StoryPrologue uses GetBool with no explicit default, so a missing key reads as the
            // library's bool default, which is false.
            return ObscuredPrefs.GetBool("StoryPrologue");
        }
        set
        {
            m_Story_Progolue = value;
            ObscuredPrefs.SetBool("StoryPrologue", m_Story_Progolue);
        }
    }

    /// <summary>
    /// 성장 활성화 - 총 4게임 분량
    /// 0이면 폐쇄, 1이면 활성화
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_GrowupBitFlag = 0; // 1/F 2/S 4/A 8/W
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Bitflag_growup
    {
        // The growth flags are saved under the key "m_GrowupBitFlag", which includes the m_
        // prefix, and read back from prefs each time. Callers combine or test bits with the values
        // noted on the field.
        get { return ObscuredPrefs.GetInt("m_GrowupBitFlag"); }
        set
        {
            m_GrowupBitFlag = value;
            ObscuredPrefs.SetInt("m_GrowupBitFlag", value);
        }
    }

    /// <summary>
    /// 출석체크 레벨
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_AttendLV = 0;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt AttendLV
    {
        // AttendLV is saved and read under "m_AttendLV". The setter saves value directly, not the
        // field.
        get { return ObscuredPrefs.GetInt("m_AttendLV"); }
        set
        {
            m_AttendLV = value;
            ObscuredPrefs.SetInt("m_AttendLV", value);
        }
    }


    /// <summary>
    /// 성장팩 보상 2
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _GrowUpPack2 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GrowUpPack2
    {
        // GrowUpPack2, 3 and 4 are saved under keys that start with an underscore, such as
        // "_GrowUpPack2". They read back from prefs each time, defaulting to 0.
        get { return ObscuredPrefs.GetInt("_GrowUpPack2"); }
        set
        {
            _GrowUpPack2 = value;
            ObscuredPrefs.SetInt("_GrowUpPack2", value);
        }
    }
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _GrowUpPack3 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GrowUpPack3
    {
        get { return ObscuredPrefs.GetInt("_GrowUpPack3"); }
        set
        {
            _GrowUpPack3 = value;
            ObscuredPrefs.SetInt("_GrowUpPack3", value);
        }
    }
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt _GrowUpPack4 = 0;

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt GrowUpPack4
    {
        get { return ObscuredPrefs.GetInt("_GrowUpPack4"); }
        set
        {
            _GrowUpPack4 = value;
            ObscuredPrefs.SetInt("_GrowUpPack4", value);
        }
    }

    /// <summary>
    /// 팀동료 활성화 Flag
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_EquipedPet = 0;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt EquipedPet
    {
        // EquipedPet is saved and read under "m_EquipedPet", so the stored value is the only
        // source for reads.
        get { return ObscuredPrefs.GetInt("m_EquipedPet"); }
        set
        {
            m_EquipedPet = value;
            ObscuredPrefs.SetInt("m_EquipedPet", m_EquipedPet);
        }
    }


    /// <summary>
    /// 대박 몹 이벤트 발동 유무 체크
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_JackpotMon = 0;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt JackpotMon
    {
        // JackpotMon uses the key "JackpotMon", without the m_ prefix its field has, and reads
        // from prefs on every get.
        get { return ObscuredPrefs.GetInt("JackpotMon"); }
        set
        {
            m_JackpotMon = value;
            ObscuredPrefs.SetInt("JackpotMon", m_JackpotMon);
        }
    }


    # region Event 유틸리티 저장변수
    /// <summary>
    /// 이벤트 유틸리티 비트 저장변수
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_SystemFlag = 0; // 4바이트 저장, 총 32개의 플러그 사용 가능

    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt SYSTEM_FLAG
    {
        // SYSTEM_FLAG packs up to 32 flags into one int under "m_SystemFlag". Setting one flag
        // means reading this value, changing the bit and assigning the whole int back.
        get { return ObscuredPrefs.GetInt("m_SystemFlag"); }
        set
        {
            m_SystemFlag = value;
            ObscuredPrefs.SetInt("m_SystemFlag", value);
        }
    }

    /// <summary>
    /// 대기시간 초기화 트리거
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_WaitTimeReset = 0;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt WAITTIME_RESET
    {
        // WAITTIME_RESET reads "m_WaitTimeReset" with an explicit default of 0 and casts the
        // result to ObscuredInt.
        get { return (ObscuredInt)ObscuredPrefs.GetInt("m_WaitTimeReset", 0); }
        set
        {
            m_WaitTimeReset = value;
            ObscuredPrefs.SetInt("m_WaitTimeReset", value);
        }
    }

    /// <summary>
    /// 당겨진 대기시간 저장변수
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat m_TotalWaitTime = 0f;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat TotalWaitTime
    {
        // TotalWaitTime reads "m_TotalWaitTime" as a float each time, and the setter saves the
        // assigned value under the same key.
        get { return (ObscuredFloat)ObscuredPrefs.GetFloat("m_TotalWaitTime"); }
        set
        {
            m_TotalWaitTime = value;
            ObscuredPrefs.SetFloat("m_TotalWaitTime", value);
        }
    }

    /// <summary>
    /// 플레이어 통계 체크 변수
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_KillNormalMonster = 0;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt KillNormalMonster
    {
        // KillNormalMonster, KillBossMonster, TotalAllDie and TotalBangchi are counters under keys
        // with the m_ prefix. Incrementing one with ++ or += reads from prefs and then writes
        // back.
        get { return ObscuredPrefs.GetInt("m_KillNormalMonster"); }
        set
        {
            m_KillNormalMonster = value;
            ObscuredPrefs.SetInt("m_KillNormalMonster", value);
        }
    }

    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_KillBossMonster = 0;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt KillBossMonster
    {
        get { return ObscuredPrefs.GetInt("m_KillBossMonster"); }
        set
        {
            m_KillBossMonster = value;
            ObscuredPrefs.SetInt("m_KillBossMonster", value);
        }
    }
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_TotalAllDie = 0;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt TotalAllDie
    {
        get { return ObscuredPrefs.GetInt("m_TotalAllDie"); }
        set
        {
            m_TotalAllDie = value;
            ObscuredPrefs.SetInt("m_TotalAllDie", value);
        }
    }

    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_TotalBangchi = 0;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt TotalBangchi
    {
        get { return ObscuredPrefs.GetInt("m_TotalBangchi"); }
        set
        {
            m_TotalBangchi = value;
            ObscuredPrefs.SetInt("m_TotalBangchi", value);
        }
    }

    /// <summary>
    /// 1일 1회 무료 룰렛
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_RouletteFree = 0;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt RouletteFree
    {
        // RouletteFree is saved and read under "m_RouletteFree". Nothing in this class resets it
        // by date.
        get { return ObscuredPrefs.GetInt("m_RouletteFree"); }
        set
        {
            m_RouletteFree = value;
            ObscuredPrefs.SetInt("m_RouletteFree", value);
        }
    }

    /// <summary>
    /// 유틸리티 평가 변수
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_AttendValue = 0; // 출석체크
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt AttendValue
    {
        // AttendValue, AcquireValue and Get are saved and read under keys with the m_ prefix, such
        // as "m_Get" for Get.
        get { return ObscuredPrefs.GetInt("m_AttendValue"); }
        set
        {
            m_AttendValue = value;
            ObscuredPrefs.SetInt("m_AttendValue", value);
        }
    }
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_AcquireValue = 0; // 룰렛
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt AcquireValue
    {
        get { return ObscuredPrefs.GetInt("m_AcquireValue"); }
        set
        {
            m_AcquireValue = value;
            ObscuredPrefs.SetInt("m_AcquireValue", value);
        }
    }
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_Get = 0; // 보물찾기
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Get
    {
        get { return ObscuredPrefs.GetInt("m_Get"); }
        set
        {
            m_Get = value;
            ObscuredPrefs.SetInt("m_Get", value);
        }
    }
    #endregion
    /// <summary>
    /// 주간퀘스트
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_WeekMissionTime = 0;
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt WeekMissionTime
    {
        // WeekMissionTime is saved and read under "m_WeekMissionTime". This class does not compare
        // it with any clock.
        get { return ObscuredPrefs.GetInt("m_WeekMissionTime"); }
        set
        {
            m_WeekMissionTime = value;
            ObscuredPrefs.SetInt("m_WeekMissionTime", value);
        }
    }
    /// <summary>
    /// m_PromiseFlag has no backing field, and despite its m_ prefix it is a public property. It is
    /// saved and read under "PromiseFlag".
    /// </summary>
    public ObscuredInt m_PromiseFlag // ObscuredInt 저장
    {
        get
        {
            return ObscuredPrefs.GetInt("PromiseFlag");
        }
        set
        {
            ObscuredPrefs.SetInt("PromiseFlag", value);
        }
    }
    /// <summary>
    /// m_StoyOneView has no backing field. It is saved and read under "StoyOneView", defaulting to
    /// 0.
    /// </summary>
    public ObscuredInt m_StoyOneView
    {
        get
        {
            return ObscuredPrefs.GetInt("StoyOneView", 0);
        }
        set
        {
            ObscuredPrefs.SetInt("StoyOneView", value);
        }
    }

    /// <summary>
    /// SaveGameFlag has no backing field: both get and set use "SaveGameFlag" directly, and a
    /// missing key reads as false.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool SaveGameFlag
    {
        get
        {
            return ObscuredPrefs.GetBool("SaveGameFlag", false);
        }
        set
        {
            ObscuredPrefs.SetBool("SaveGameFlag", value);
        }
    }

    /// <summary>
    /// RebirthFlag is stored only in prefs under "RebirthFlag", with default false. It is separate
    /// from the Rebirth count above.
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool RebirthFlag
    {
        get
        {
            return ObscuredPrefs.GetBool("RebirthFlag", false);
        }
        set
        {
            ObscuredPrefs.SetBool("RebirthFlag", value);
        }
    }



    /// <summary>
    /// 동급 인원 등장 체크
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool m_Init = false;



    /// <summary>
    /// 킹 스킬 작용시간
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat KSkillTimer
    {
        get
        {
            // The five SkillTimer properties have no backing fields. Each get and set goes to
            // prefs under the property's name, defaulting to 0f, so a timer changed every frame is
            // written every frame.
            return ObscuredPrefs.GetFloat("KSkillTimer", 0f);

        }
        set
        {
            ObscuredPrefs.SetFloat("KSkillTimer", value);

        }
    }


    /// <summary>
    /// 천사 스킬 작용시간
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat SSkillTimer
    {
        get
        {
            return ObscuredPrefs.GetFloat("SSkillTimer", 0f);

        }
        set
        {
            ObscuredPrefs.SetFloat("SSkillTimer", value);

        }
    }


    /// <summary>
    /// 요정 스킬 작용시간
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat ASkillTimer
    {
        get
        {
            return ObscuredPrefs.GetFloat("ASkillTimer", 0f);

        }
        set
        {
            ObscuredPrefs.SetFloat("ASkillTimer", value);

        }
    }


    /// <summary>
    /// 마법사 스킬 작용시간
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat WSkillTimer
    {
        get
        {
            return ObscuredPrefs.GetFloat("WSkillTimer", 0f);

        }
        set
        {
            ObscuredPrefs.SetFloat("WSkillTimer", value);

        }
    }


    /// <summary>
    /// 수호님 스킬 작용시간
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat DSkillTimer
    {
        get
        {
            return ObscuredPrefs.GetFloat("DSkillTimer", 0f);

        }
        set
        {
            ObscuredPrefs.SetFloat("DSkillTimer", value);

        }
    }

    #region 로그인 자동 활성 플래그
    /// <summary>
    /// 로그인 자동으로 활성화 할껀지 결정
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool LoginAutoActive
    {
        get
        {
            // LoginAutoActive is the only prefs-backed bool here whose default is true, so
            // automatic login is treated as on until something saves false.
            return ObscuredPrefs.GetBool("LoginAutoActive", true);

        }
        set
        {
            ObscuredPrefs.SetBool("LoginAutoActive", value);

        }
    }
    #endregion

    #region 랜덤박스
    /// <summary>
    /// 랜덤박스 획득 숫자 저장
    /// </summary>
    public ObscuredInt[] NowArmorIdx = new ObscuredInt[5];
    /// <summary>
    /// 상점 및 장착여부
    /// </summary>
    public ObscuredBool[] NowArmorFlag = new ObscuredBool[5];

    /// <summary>
    /// 상점 아이템 개방 숫자 저장 (무기 페이지)
    /// </summary>
    public ObscuredInt[] NowSwordIdx = new ObscuredInt[5];
    /// <summary>
    /// 상점 및 장착 여부
    /// </summary> 
    public ObscuredBool[] NowSwordFlag = new ObscuredBool[5];

    /// <summary>
    /// 재료
    /// 0 - 목소리 1 - 심장 2 - 상점재료1  3 - 상점재료2 4 - 상점재료3
    /// 5 - 가루 6 - 자연의 목소리 7 - 자연의 심장  8 - 자연의 가루 
    /// 9 - 이계인의 목소리 10 - 이계인의 심장 11 - 이계인의 가루 
    /// 12 - 성법사의 심장 13 - 성법사의 가루 14 - 수호님의 심장 
    /// 15 - 수호님의 가루 16 - 9급 몬스터 목소리 
    /// 17 - 9급  몬스터 심장 18 - 9급 몬스터 가루
    /// </summary>
    public ObscuredInt[] m_Material = new ObscuredInt[39];

    /// <summary>
    /// m_Catal has four slots, indices 0 to 3. PlusCatal saves each slot under a key numbered one
    /// higher than its index.
    /// </summary>
    public ObscuredInt[] m_Catal = new ObscuredInt[4];


    /// <summary>
    /// 최초 골드 받았나
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_GoldinitFlag = 0;
    /// <summary>
    /// 최초 유물 초기화
    /// </summary>
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_RelicInitFlag = 0;


    /// <summary>
    /// 재재료 획득 기능
    /// </summary>
    /// <param name="idx"></param>
    /// <param name="cnt"></param>
    /// <param name="type"></param>
    public void PlusIngre(ObscuredInt idx, ObscuredInt cnt, ObscuredInt type)
    {
        // 버프 보유중이라면 100% 더 획득
        if (true == Item.Instance.m_Ingre2Flag)
            cnt *= 2;

        //유물1 2배 확률
        if (CSingleton<PlayerData>.Instance.BangChiState == true)
        {
            // Random.Range with int arguments excludes the upper bound, so randValue falls between
            // 0 and 99. A check below passes when randValue is less than ability*100. For example,
            // an ability of 0.25 passes for 0 to 24, a 25% chance. An ability of 1 or more always
            // doubles, and 0 or less never does.
            int randValue = UnityEngine.Random.Range(0, 100);

            // Only type 0 and type 1 reach a roll. Any other type skips both doubling chances,
            // though random numbers are still drawn.
            if (type == 0) // K
            {
                // This chance uses ability 12 of K for type 0, and the next branch uses ability 12
                // of S for type 1. It applies only while BangChiState is true.
                if (randValue < AccAbility.Instance.Get_Ability("K", 12) * 100f)
                {
                    cnt *= 2;
                }
            }
            else if (type == 1) // S
            {
                if (randValue < AccAbility.Instance.Get_Ability("S", 12) * 100f)
                {
                    cnt *= 2;
                }
            }
        }
        //유물 37 2배 확률
        {
            // This block runs on every call, whatever BangChiState is. Its chance uses ability 37
            // of A for type 0 and of D for type 1. The buff, the first roll and this roll can each
            // double the count, so the final count can be up to 8 times the input.
            int randValue = UnityEngine.Random.Range(0, 100);

            if (type == 0) // K
            {
                if (randValue < AccAbility.Instance.Get_Ability("A", 37) * 100f)
                {
                    cnt *= 2;
                }
            }
            else if (type == 1) // S
            {
                if (randValue < AccAbility.Instance.Get_Ability("D", 37) * 100f)
                {
                    cnt *= 2;
                }
            }
        }

        // idx must be between 0 and 38 for m_Material. Anything else throws before the save and
        // the display call run.
        m_Material[idx] += cnt;
        
        // The key is built with StringManager.Concat from the "Ingredient_" prefix and the index's
        // text, so each material slot has its own stored value.
        ObscuredString key = CSingleton<StringManager>.Instance.Concat("Ingredient_", idx.ToString());
        // The running total is saved, not the increment, so the stored value always matches
        // m_Material[idx] after each call.
        ObscuredPrefs.SetInt(key, m_Material[idx]);
        // 인게임 표시
        MemoryPool.Instance.CallIngredient(idx, cnt);

    }
    /// <summary>
    /// 오버로딩 2개 인수만 받는 함수 type 재료는 구분 필요 없으니 고정 2번째 인수 cnt param
    /// </summary>
    /// <param name="idx"></param>
    /// <param name="_num"></param>
    public void PlusIngre(ObscuredInt idx, ObscuredInt _num)
    {
            // This overload adds _num exactly as given: no buff, no relic rolls and no on-screen
            // pop-up. It saves under the same "Ingredient_" key as the other overload.
            m_Material[idx] += _num;
            ObscuredString key = CSingleton<StringManager>.Instance.Concat("Ingredient_", idx.ToString());
            ObscuredPrefs.SetInt(key, m_Material[idx]);
    }

    // 촉매 획득에 관련된 부분
    public void PlusCatal(ObscuredInt idx, ObscuredInt _num, ObscuredBool _item)
    {
        // idx must be between 0 and 3 for m_Catal. _num is added without any bonus.
        m_Catal[idx] += _num;

        // The saved key uses idx+1, so slot 0 is stored under the key built with 1 and slot 3
        // under the one built with 4. Any code that reads these keys must shift the index the same
        // way.
        ObscuredString key = CSingleton<StringManager>.Instance.Concat("Catalyst_", (idx + 1).ToString());
        ObscuredPrefs.SetInt(key, m_Catal[idx]);
    }
    #endregion

    /// <summary>
    /// 랜덤 상자 가능 숫자
    /// </summary>
    public ObscuredInt StoryBook = 0;

    /// <summary>
    /// ImsiData, TExitstr, Skill3second, Saccrue, severTestStr and AutoSaveTime are public fields
    /// with no prefs keys. Skill3second starts true and the rest start empty or at 0.
    /// </summary>
    public ObscuredInt ImsiData = 0;
    public string TExitstr = string.Empty;
    public ObscuredBool Skill3second = true;
    public ObscuredInt Saccrue = 0;
    public string severTestStr = string.Empty;
    public ObscuredInt AutoSaveTime = 0;

}
