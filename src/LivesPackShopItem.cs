public class LivesPackShopItem : ShopItem
{
	protected override string UnavailableReason(Inventory inventory)
	{
		return inventory.Lives.IsFull ? "The lives are already full" : null;
	}

	protected override void Deliver(Inventory inventory)
	{
		inventory.Lives.Fill();
	}
}
