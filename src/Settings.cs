/// <summary>
/// Sound, music and notification switches, all on by default. IsSilent holds only when sound and
/// music are both off.
/// </summary>
public class Settings
{
	public bool Sound { get; set; }
	public bool Music { get; set; }
	public bool Notifications { get; set; }

	public bool IsSilent
	{
		get { return !Sound && !Music; }
	}

	public Settings()
	{
		Sound = true;
		Music = true;
		Notifications = true;
	}
}
