/*
 * Tracks one upgrade's level, starting at Level0; each LevelUp raises it one step and then invokes
 * the changed callback.
 */
using System;

public class UpgradableItem
{
	private readonly Action changed;

	public UpgradableLevel Level { get; private set; }

	public bool IsFullUpgraded
	{
		get { return Level == UpgradableLevel.Level5; }
	}

	public UpgradableItem(Action changed)
	{
		this.changed = changed;
		Level = UpgradableLevel.Level0;
	}

	public void LevelUp()
	{
		Level++;
		changed();
	}
}
