/// <summary>
/// Names the four upgrades whose levels the shop raises by type.
/// </summary>
public enum UpgradableType
{
	Bubble,
	Coins2X,
	Crown,
	PiggyBank
}
