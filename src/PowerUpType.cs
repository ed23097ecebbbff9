/// <summary>
/// One value for each kind of power-up.
/// </summary>
public enum PowerUpType {
	CoinDoubler,
	PiggyBank,
	Bubble,
	Crown,
	Clover,
	WindShoes
}
