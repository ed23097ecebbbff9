using System;
using System.Collections.Generic;

[Serializable]
public class MissionConfig
{
	public string id;
	public string missionName;
	public string Title;
	public bool isTutorial;
	public StartPoint startPoint;
	public int finishTileId;
	/// <summary>
	/// The scores that earn one, two and three stars.
	/// </summary>
	public int[] starScores;
	public List<TaskConfig> tasks;
	public List<MissionScheme> schemes;

	/// <summary>
	/// The scheme of a block entered from that side; a block the mission does not name gets an empty
	/// one.
	/// </summary>
	public MissionScheme GetScheme(int blockId, int entrySide)
	{
		MissionScheme scheme = schemes.Find(s => s.blockId == blockId && s.entrySide == entrySide);
		return scheme ?? new MissionScheme { blockId = blockId, entrySide = entrySide };
	}
}
