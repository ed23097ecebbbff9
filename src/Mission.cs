using System.Collections.Generic;

public class Mission
{
	public Mission(MissionConfig config, Episode episode)
	{
		Config = config;
		Owner = episode;
		Data = new MissionData();
	}

	public Episode Owner
	{
		get;
		private set;
	}

	public MissionConfig Config
	{
		get;
		private set;
	}

	public MissionData Data
	{
		get;
		private set;
	}

	public string ID
	{
		get { return Config.id; }
	}

	public List<TaskConfig> Tasks
	{
		get { return Config.tasks; }
	}

	public bool IsTutorial
	{
		get { return Config.isTutorial; }
	}

	public bool IsUnlocked
	{
		get { return Data.IsUnlocked; }
	}

	/// <summary>
	/// Won at least once.
	/// </summary>
	public bool IsCompleted
	{
		get { return Data.Wins > 0; }
	}

	/// <summary>
	/// The next star to earn: 4 once all three are had.
	/// </summary>
	public int TargetRating
	{
		get { return Data.Raiting + 1; }
	}

	/// <summary>
	/// The score of the next star; with all three had, the three-star score.
	/// </summary>
	public int TargetScore
	{
		get { return Config.starScores[System.Math.Min(TargetRating, 3) - 1]; }
	}

	public void Unlock()
	{
		if (!Data.IsUnlocked)
		{
			Data.IsUnlocked = true;
			Owner.NotifyMissionUnlocked(this);
		}
	}

	/// <summary>
	/// A win is counted and keeps the best rating and score; a failed run changes nothing.
	/// </summary>
	public void SetResult(bool completed, int score, int rating)
	{
		if (!completed)
		{
			return;
		}
		Data.Wins++;
		Data.Raiting = System.Math.Max(Data.Raiting, rating);
		Data.Highscores = System.Math.Max(Data.Highscores, score);
		Owner.NotifyMissionCompleted(this);
	}
}
