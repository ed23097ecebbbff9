/// <summary>
/// Delivers a purchase by adding count of its consumable to the inventory.
/// </summary>
public class ConsumableShopItem : ShopItem
{
	public ConsumableType itemType;
	public int count;

	protected override void Deliver(Inventory inventory)
	{
		inventory.Consumables.GetItem(itemType).Add(count);
	}
}
