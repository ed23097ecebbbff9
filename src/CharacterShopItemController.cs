/*
 * Shop entry for a character that switches between buy, select and selected views from the
 * inventory, and selects the character by itself once a purchase unlocks it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterShopItemController : ShopItemController
{
	public Button selectBtn;
	public GameObject selectedView;
	
	public CharacterShopItem CharacterShopItem
	{
		get
		{
			return shopItem as CharacterShopItem;
		}
	}
	
	public void OnSelectBtn()
	{
		inventory.Characters.Select(CharacterShopItem.itemType);
	}
	
	/// <summary>
	/// The three views never overlap: a locked character shows only buy, an unlocked one that is
	/// not chosen shows select, and an unlocked chosen one shows the selected marker.
	/// </summary>
	protected override void UpdateValues(Inventory inv)
	{
		bool unlocked = inv.Characters.GetItem(CharacterShopItem.itemType).IsUnlocked;
		bool selected = inv.Characters.Selected.ItemType == CharacterShopItem.itemType;
		selectBtn.gameObject.SetActive(!selected && unlocked);
		selectedView.gameObject.SetActive(selected && unlocked);
		buyButton.gameObject.SetActive(!unlocked);
	}
	
	protected override void OnReceipt(Receipt r)
	{
		// The base call runs first, so ReceiptReceived listeners see the receipt before this
		// auto-select happens.
		base.OnReceipt(r);
		if (inventory.Characters.GetItem(CharacterShopItem.itemType).IsUnlocked)
		{
			inventory.Characters.Select(CharacterShopItem.itemType);
		}
	}
}
