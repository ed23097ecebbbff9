/// <summary>
/// The player of the running game: one inventory and one set of settings, kept in memory only.
/// </summary>
public static class Player
{
	public static Inventory Inventory { get; private set; }
	public static Settings Settings { get; private set; }

	static Player()
	{
		Inventory = new Inventory();
		Settings = new Settings();
	}
}
