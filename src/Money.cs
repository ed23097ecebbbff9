using System;
using System.Globalization;

[Serializable]
public class Money
{
	public float amount;
	public MoneyType currency;
	/// <summary>
	/// The code shown for a real-money price, such as "USD"; empty for coins and clovers.
	/// </summary>
	public string currencyCode;

	/// <summary>
	/// For the data loader.
	/// </summary>
	private Money() : this(0, MoneyType.Coins)
	{
	}

	public Money(float amount, MoneyType currency) : this(amount, currency, string.Empty)
	{
	}

	public Money(float amount, MoneyType currency, string currencyCode)
	{
		this.amount = amount;
		this.currency = currency;
		this.currencyCode = currencyCode;
	}

	public float Amount
	{
		get { return amount; }
	}

	/// <summary>
	/// Coins and clovers as whole numbers, real money with two decimals ("0.99").
	/// </summary>
	public string AmountText
	{
		get
		{
			string format = currency == MoneyType.RealMoney ? "0.00" : "0";
			return amount.ToString(format, CultureInfo.InvariantCulture);
		}
	}
}
