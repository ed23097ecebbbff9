/*
 * Shop entry for an upgrade that shows its level as toggles and hides the buy button at the last
 * level.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradableShopItemController : ShopItemController
{
	public Toggle[] levelToggles;
	
	public UpgradableShopItem UpgradableShopItem
	{
		get
		{
			return shopItem as UpgradableShopItem;
		}
	}
	
	protected override void UpdateValues(Inventory inv)
	{
		int level = (int)inv.Upgrades.GetItem(UpgradableShopItem.itemType).Level;
		for (int i = 0; i < levelToggles.Length; ++i)
		{
			// The first level toggles are on, e.g. level 2 with five toggles turns on toggles 0
			// and 1.
			levelToggles[i].isOn = i < level;
		}
		
		if (inv.Upgrades.GetItem(UpgradableShopItem.itemType).IsFullUpgraded)
		{
			buyButton.gameObject.SetActive(false);
		}
		else
		{
			buyButton.gameObject.SetActive(true);
			// The price is fetched again on each update while the item can still be upgraded.
			UpdatePrice();
		}
	}
}
