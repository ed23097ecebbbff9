/// <summary>
/// Delivers a purchase by filling the inventory's lives up to the maximum.
/// </summary>
public class LivesPackShopItem : ShopItem
{
	protected override void Deliver(Inventory inventory)
	{
		inventory.Lives.Fill();
	}
}
