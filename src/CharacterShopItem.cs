public class CharacterShopItem : ShopItem
{
	public CharacterType itemType;

	protected override string UnavailableReason(Inventory inventory)
	{
		return inventory.Characters.GetItem(itemType).IsUnlocked ? Title + " is already unlocked" : null;
	}

	protected override void Deliver(Inventory inventory)
	{
		inventory.Characters.Unlock(itemType);
	}
}
