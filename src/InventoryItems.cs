using System;
using System.Collections.Generic;

/// <summary>
/// One item for every value of the enum TType.
/// </summary>
public class InventoryItems<TType, TItem> where TType : struct, Enum
{
	private readonly Dictionary<TType, TItem> items = new Dictionary<TType, TItem>();

	public InventoryItems(Func<TType, TItem> createItem)
	{
		foreach (TType type in Enum.GetValues(typeof(TType)))
		{
			items[type] = createItem(type);
		}
	}

	public TItem GetItem(TType type)
	{
		return items[type];
	}
}
