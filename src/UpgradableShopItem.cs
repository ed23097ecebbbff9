/// <summary>
/// Buys the next level: prices[0] buys Level1, prices[1] Level2, and so on.
/// </summary>
public class UpgradableShopItem : ShopItem
{
	public UpgradableType itemType;
	public Money[] prices;

	protected override Money PriceFor(Inventory inventory)
	{
		int level = (int)inventory.Upgrades.GetItem(itemType).Level;
		return level < prices.Length ? prices[level] : null;
	}

	protected override void Deliver(Inventory inventory)
	{
		inventory.Upgrades.GetItem(itemType).LevelUp();
	}
}
