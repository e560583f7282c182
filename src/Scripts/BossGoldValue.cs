/// <summary>
/// Computes gold amounts from the player's stage: a base value grows about 1.5% per stage, and the
/// buy and login amounts scale it.
/// </summary>
public class BossGoldValue 
{
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble GoldValueReturn()
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble num = 0.0;
		CodeStage.AntiCheat.ObscuredTypes.ObscuredInt stage = CSingleton<PlayerData>.Instance.Stage;
		// Integer division steps up to the next multiple of ten, so stage 25 becomes 30 and stage
		// 30 becomes 40.
		stage = stage / 10 + 1;
		stage *= 10;
		num = 143.0 * System.Math.Pow(1.0149999856948853, (int)stage);
		num = System.Math.Round((double)num);
		return num;
	}

	public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble BuyGold()
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble num = GoldValueReturn() * 10.0;
		// The "S" 47 ability value acts as a fraction, so 0.2 adds 20%.
		num += num * (float)CSingleton<AccAbility>.Instance.Get_Ability("S", 47);
		return num;
	}

	public CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble LoginGold()
	{
		return GoldValueReturn() * 0.10000000149011612;
	}
}
