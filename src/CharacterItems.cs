/*
 * Keeps one character item per CharacterType and tracks which one is selected. The changed action
 * is called only when the selection really moves or a character is unlocked.
 */
using System;

public class CharacterItems : InventoryItems<CharacterType, CharacterItem>
{
	private const CharacterType firstType = CharacterType.Boy;

	private readonly Action changed;
	private CharacterType selectedType = firstType;

	/// <summary>
	/// The first character is unlocked and selected, the others locked.
	/// </summary>
	public CharacterItems(Action changed) : base(type => new CharacterItem(type, type == firstType))
	{
		this.changed = changed;
	}

	public CharacterItem Selected
	{
		get { return GetItem(selectedType); }
	}

	public void Select(CharacterType type)
	{
		// Selecting the current character again returns here, so no change is reported.
		if (type == selectedType)
		{
			return;
		}
		selectedType = type;
		changed();
	}

	public void Unlock(CharacterType type)
	{
		GetItem(type).Unlock();
		changed();
	}
}
