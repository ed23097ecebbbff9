/// <summary>
/// PriceView indexes its currency icons by the value.
/// </summary>
public enum MoneyType
{
	Coins,
	Clover,
	RealMoney
}
