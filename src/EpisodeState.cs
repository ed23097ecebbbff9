/// <summary>
/// The states an episode moves through, from locked to completed.
/// </summary>
public enum EpisodeState
{
	Locked,
	Available,
	Opened,
	Unlocked,
	Completed
}
