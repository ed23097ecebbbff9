/// <summary>
/// A pack of coins or clovers, usually sold for real money through the app store product.
/// </summary>
public class WalletShopItem : ShopItem
{
	public Money amount;
	public InAppProduct product;

	protected override string ProductId
	{
		get { return product.ProductID; }
	}

	protected override void Deliver(Inventory inventory)
	{
		inventory.Wallet.Deposit(amount);
	}
}
