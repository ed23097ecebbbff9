/*
 * Shop entry using the base behaviour, where inventory updates leave its view unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class WalletShopItemController : ShopItemController
{
	protected override void UpdateValues(Inventory inv)
	{

	}
}
