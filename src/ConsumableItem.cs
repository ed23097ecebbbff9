using System;

public class ConsumableItem
{
	private readonly Action changed;

	public int Count { get; private set; }

	public ConsumableItem(Action changed)
	{
		this.changed = changed;
	}

	/// <summary>
	/// Spends at most what there is; the count never goes below zero.
	/// </summary>
	public void Spend(int count)
	{
		int spent = Math.Min(count, Count);
		if (spent <= 0)
		{
			return;
		}
		Count -= spent;
		changed();
	}

	public void Add(int count)
	{
		if (count <= 0)
		{
			return;
		}
		Count += count;
		changed();
	}
}
