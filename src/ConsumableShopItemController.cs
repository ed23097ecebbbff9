/*
 * Shop entry for a consumable that shows how many of that item the inventory holds, refreshed on
 * each inventory update.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConsumableShopItemController : ShopItemController
{
	public Text countText;
	
	public ConsumableShopItem ConsumableShopItem
	{
		get
		{
			return shopItem as ConsumableShopItem;
		}
	}
	
	protected override void UpdateValues(Inventory inv)
	{
		// The count label is optional, and without it the update does nothing.
		if (countText != null)
		{
			countText.text = inv.Consumables.GetItem(ConsumableShopItem.itemType).Count.ToString();
		}
	}
}
