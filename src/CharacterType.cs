/// <summary>
/// One per hero prefab, in the order of GameController.heroPrefabs.
/// </summary>
public enum CharacterType
{
	Boy,
	Girl,
	Robot
}
