using System;

/// <summary>
/// An achievement of the game service, earned by winning its mission.
/// </summary>
[Serializable]
public class Achievement
{
	public string gpgsID;
	public string missionId;
}
