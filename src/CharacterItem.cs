public class CharacterItem
{
	public CharacterType ItemType { get; private set; }
	public bool IsUnlocked { get; private set; }

	public CharacterItem(CharacterType itemType, bool isUnlocked)
	{
		ItemType = itemType;
		IsUnlocked = isUnlocked;
	}

	/// <summary>
	/// Through CharacterItems.Unlock, which reports the change.
	/// </summary>
	internal void Unlock()
	{
		IsUnlocked = true;
	}
}
