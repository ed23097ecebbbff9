/// <summary>
/// HeroPowerUp indexes its durations by the value, so the levels stay 0..5.
/// </summary>
public enum UpgradableLevel
{
	Level0 = 0,
	Level1 = 1,
	Level2 = 2,
	Level3 = 3,
	Level4 = 4,
	Level5 = 5
}
