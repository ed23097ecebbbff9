/// <summary>
/// What the player has done in a mission.
/// </summary>
public class MissionData
{
	public int Wins { get; set; }
	public int Raiting { get; set; }
	public int Highscores { get; set; }
	public bool IsUnlocked { get; set; }
}
