using System;

/// <summary>
/// The player's coins and clovers. Real money is never kept here.
/// </summary>
public class Wallet
{
	private readonly Action changed;

	public Money CoinBalance { get; private set; }
	public Money CloverBalance { get; private set; }

	public Wallet(Action changed)
	{
		this.changed = changed;
		CoinBalance = new Money(0, MoneyType.Coins);
		CloverBalance = new Money(0, MoneyType.Clover);
	}

	/// <summary>
	/// Adds to the balance of the money's currency.
	/// </summary>
	public void Deposit(Money money)
	{
		SetBalance(money.currency, GetBalance(money.currency).amount + money.amount);
		changed();
	}

	/// <summary>
	/// Takes the price from the matching balance and returns null; when the balance is short, takes
	/// nothing and returns the amount still missing, in the price's currency.
	/// </summary>
	public Money Withdraw(Money price)
	{
		float balance = GetBalance(price.currency).amount;
		if (price.amount > balance)
		{
			return new Money(price.amount - balance, price.currency, price.currencyCode);
		}
		if (price.amount > 0)
		{
			SetBalance(price.currency, balance - price.amount);
			changed();
		}
		return null;
	}

	private Money GetBalance(MoneyType currency)
	{
		return currency == MoneyType.Coins ? CoinBalance : CloverBalance;
	}

	/// <summary>
	/// A new Money each time, so a balance read earlier keeps its value.
	/// </summary>
	private void SetBalance(MoneyType currency, float amount)
	{
		if (currency == MoneyType.Coins)
		{
			CoinBalance = new Money(amount, MoneyType.Coins);
		}
		else
		{
			CloverBalance = new Money(amount, MoneyType.Clover);
		}
	}
}
