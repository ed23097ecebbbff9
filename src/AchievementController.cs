using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lazy singleton over the shipped Achievements list in Resources.
/// </summary>
public class AchievementController
{
	public const string listAssetName = "Achievements";

	static AchievementController instance;

	private readonly List<Achievement> achievements;

	private AchievementController()
	{
		achievements = Resources.Load<List<Achievement>>(listAssetName);
	}

	public static AchievementController Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new AchievementController();
			}

			return instance;
		}
	}

	/// <summary>
	/// The achievements earned so far: those whose mission has been won.
	/// </summary>
	public List<Achievement> Achievements
	{
		get
		{
			return achievements.FindAll(a =>
			{
				Mission mission = GameScenario.Instance.GetMissionById(a.missionId);
				return mission != null && mission.IsCompleted;
			});
		}
	}
}
