/// <summary>
/// Delivers a purchase by unlocking its character in the buyer's inventory.
/// </summary>
public class CharacterShopItem : ShopItem
{
	public CharacterType itemType;

	protected override void Deliver(Inventory inventory)
	{
		inventory.Characters.Unlock(itemType);
	}
}
