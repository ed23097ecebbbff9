/*
 * Holds the player's characters, consumables, upgrades, lives and wallet. Every change that any of
 * them reports becomes one onUpdated call carrying the whole inventory.
 */
using System;

public class Inventory
{
	/// <summary>
	/// Raised after any change in any part.
	/// </summary>
	public Action<Inventory> onUpdated;

	public CharacterItems Characters { get; private set; }
	public InventoryItems<ConsumableType, ConsumableItem> Consumables { get; private set; }
	public InventoryItems<UpgradableType, UpgradableItem> Upgrades { get; private set; }
	public Lives Lives { get; private set; }
	public Wallet Wallet { get; private set; }

	public Inventory()
	{
		// Each part gets RaiseUpdated as its changed action, so listeners subscribe once here
		// rather than on each part.
		Characters = new CharacterItems(RaiseUpdated);
		Consumables = new InventoryItems<ConsumableType, ConsumableItem>(type => new ConsumableItem(RaiseUpdated));
		Upgrades = new InventoryItems<UpgradableType, UpgradableItem>(type => new UpgradableItem(RaiseUpdated));
		Lives = new Lives(RaiseUpdated);
		Wallet = new Wallet(RaiseUpdated);
	}

	private void RaiseUpdated()
	{
		// With no listener, changes are still kept; they are just not reported.
		if (onUpdated != null)
		{
			onUpdated(this);
		}
	}
}
