using System;
using UnityEngine;

/// <summary>
/// Something the shop sells. A coin or clover price is paid from the inventory's wallet, a
/// real-money price through the app store; the kinds only say what is delivered and, if it differs,
/// what it costs.
/// </summary>
public abstract class ShopItem : ScriptableObject
{
	public string Title;
	public string Description;
	public Sprite icon;
	public AudioClip purchaseSound;
	public Money price;

	/// <summary>
	/// Answers at once with the price for Player.Inventory. An item with no price left (a full
	/// upgrade) gets no answer.
	/// </summary>
	public void GetPrice(Action<Money> callback)
	{
		Money cost = PriceFor(Player.Inventory);
		if (cost != null)
		{
			callback(cost);
		}
	}

	public void BeginBuy(Inventory inventory, Action<Receipt> completed)
	{
		Money cost = PriceFor(inventory);
		if (cost.currency == MoneyType.RealMoney)
		{
			Billing.AppStore.Purchase(ProductId, (paid, error) =>
			{
				if (paid)
				{
					Deliver(inventory);
					completed(new Receipt(Receipt.ReceiptStatus.Success, null, null));
				}
				else
				{
					completed(new Receipt(Receipt.ReceiptStatus.NotPaid, cost, error));
				}
			});
			return;
		}

		Money shortage = inventory.Wallet.Withdraw(cost);
		if (shortage != null)
		{
			completed(new Receipt(Receipt.ReceiptStatus.NotEnoughMoney, shortage, "Not enough " + cost.currency + " for " + Title));
			return;
		}
		Deliver(inventory);
		completed(new Receipt(Receipt.ReceiptStatus.Success, null, null));
	}

	/// <summary>
	/// Null when nothing can be paid.
	/// </summary>
	protected virtual Money PriceFor(Inventory inventory)
	{
		return price;
	}

	/// <summary>
	/// The app store's product, needed only for a real-money price.
	/// </summary>
	protected virtual string ProductId
	{
		get { return null; }
	}

	protected abstract void Deliver(Inventory inventory);
}
