/*
 * Counts one consumable and reports each spend or add through the changed action.
 */
using System;

public class ConsumableItem
{
	private readonly Action changed;

	public int Count { get; private set; }

	public ConsumableItem(Action changed)
	{
		this.changed = changed;
	}

	public void Spend(int count)
	{
		Count -= count;
		changed();
	}

	public void Add(int count)
	{
		Count += count;
		changed();
	}
}
