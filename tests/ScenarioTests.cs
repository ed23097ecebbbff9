/*
 * Exercises scenario progression on a scenario of two episodes with two missions each, driven only
 * through Episode.Unlock, Mission.SetResult and GameScenario.Update. Event handlers collect
 * missionUnlocked, episodeStateUpdated and missionCompleted so each test can check which
 * transitions fired and in what order. The helpers fix star thresholds at 100, 200 and 300 per
 * mission, and the stars needed for the second episode are set per test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

public class ScenarioTests
{
	static GameScenario Scenario(int starsForSecond)
	{
		var config = new GameScenarioConfig { episodes = new List<EpisodeConfig> { Ep(0), Ep(starsForSecond) } };
		// The GameScenario constructor is non-public, so reflection with NonPublic | Instance is
		// used, passing the config as its only argument.
		return (GameScenario)Activator.CreateInstance(typeof(GameScenario), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { config }, null);
	}

	static EpisodeConfig Ep(int stars)
	{
		var missions = new List<MissionConfig>();
		// Every mission gets thresholds 100/200/300 and an empty task list, so ratings below
		// depend only on score.
		for (int i = 0; i < 2; i++) missions.Add(new MissionConfig { starScores = new[] { 100, 200, 300 }, tasks = new List<TaskConfig>() });
		return new EpisodeConfig { starsToUnlock = stars, missions = missions };
	}

	[Fact]
	public void FirstEpisodeIsOpenedButItsMissionsWaitForUnlock()
	{
		var s = Scenario(3);
		Episode e = s.Episodes[0];
		Assert.Equal(EpisodeState.Opened, e.State);
		Assert.Equal(EpisodeState.Locked, s.Episodes[1].State);
		Assert.False(e.Missions[0].IsUnlocked);
		var unlocked = new List<Mission>();
		var changed = new List<Episode>();
		s.missionUnlocked += (sc, ep, m) => unlocked.Add(m);
		s.episodeStateUpdated += (sc, ep) => changed.Add(ep);

		// Unlocking the still-locked second episode is expected to raise no missionUnlocked event.
		s.Episodes[1].Unlock();
		Assert.Empty(unlocked);
		e.Unlock();
		Assert.Equal(EpisodeState.Unlocked, e.State);
		Assert.Equal(new[] { e.Missions[0] }, unlocked);
		Assert.Equal(new[] { e }, changed);
		Assert.False(e.Missions[1].IsUnlocked);
	}

	[Fact]
	public void WinningAMissionUnlocksTheNextOnUpdate()
	{
		var s = Scenario(3);
		Episode e = s.Episodes[0];
		e.Unlock();
		var unlocked = new List<Mission>();
		s.missionUnlocked += (sc, ep, m) => unlocked.Add(m);
		// SetResult on its own leaves the next mission locked; the unlock only happens in Update.
		e.Missions[0].SetResult(true, 150, 1);
		Assert.False(e.Missions[1].IsUnlocked);
		s.Update();
		Assert.True(e.Missions[1].IsUnlocked);
		Assert.Equal(new[] { e.Missions[1] }, unlocked);
	}

	[Fact]
	public void NextEpisodeIsAvailableAfterThePreviousIsCompletedAndOpensWithEnoughStars()
	{
		// Four stars are needed here: after ratings 1 and 2 the total is 3, so e1 is only
		// Available; raising mission 1 to rating 3 gives 1 + 3 = 4 and opens it.
		var s = Scenario(4);
		Episode e0 = s.Episodes[0], e1 = s.Episodes[1];
		var changed = new List<Episode>();
		s.episodeStateUpdated += (sc, ep) => changed.Add(ep);
		e0.Unlock();
		e0.Missions[0].SetResult(true, 100, 1);
		s.Update();
		Assert.Equal(EpisodeState.Locked, e1.State);

		e0.Missions[1].SetResult(true, 200, 2);
		s.Update();
		Assert.Equal(EpisodeState.Completed, e0.State);
		Assert.Equal(3, s.StarsCount);
		Assert.Equal(EpisodeState.Available, e1.State);

		e0.Missions[1].SetResult(true, 300, 3);
		s.Update();
		Assert.Equal(EpisodeState.Opened, e1.State);
		Assert.False(e1.Missions[0].IsUnlocked);
		// e1 is reported once for Available and once for Opened.
		Assert.Equal(2, changed.Count(ep => ep == e1));
		// changed[0] is e0 from its Unlock, so e0 must be reported again later, when it becomes
		// Completed.
		Assert.Contains(e0, changed.Skip(1));
	}

	[Fact]
	public void AWinKeepsTheBestRatingAndHighScore()
	{
		var s = Scenario(3);
		Mission m = s.Episodes[0].Missions[0];
		int completed = 0;
		s.missionCompleted += (sc, ep, mi) => completed++;
		// The later, weaker win still counts as a win and fires missionCompleted, but rating and
		// high score keep the best values of 3 and 300.
		m.SetResult(true, 300, 3);
		m.SetResult(true, 150, 1);
		Assert.Equal(2, m.Data.Wins);
		Assert.Equal(3, m.Data.Raiting);
		Assert.Equal(300, m.Data.Highscores);
		Assert.Equal(2, completed);
	}

	[Fact]
	public void AFailedRunChangesNothing()
	{
		var s = Scenario(3);
		Mission m = s.Episodes[0].Missions[0];
		m.SetResult(true, 100, 1);
		int completed = 0;
		s.missionCompleted += (sc, ep, mi) => completed++;
		// A failed run is ignored even with a higher score and rating: wins, rating, high score,
		// stars and events stay as they were.
		m.SetResult(false, 999, 3);
		Assert.Equal(1, m.Data.Wins);
		Assert.Equal(1, m.Data.Raiting);
		Assert.Equal(100, m.Data.Highscores);
		Assert.Equal(1, s.StarsCount);
		Assert.Equal(0, completed);
	}

	[Fact]
	public void TargetIsTheNextStarAndFourOnceAllThreeAreHad()
	{
		Mission m = Scenario(3).Episodes[0].Missions[0];
		// The target is the next star above the current rating; after rating 3 it becomes 4 while
		// the score stays at the top threshold of 300.
		Assert.Equal(1, m.TargetRating);
		Assert.Equal(100, m.TargetScore);
		m.SetResult(true, 200, 2);
		Assert.Equal(3, m.TargetRating);
		Assert.Equal(300, m.TargetScore);
		m.SetResult(true, 300, 3);
		Assert.Equal(4, m.TargetRating);
		Assert.Equal(300, m.TargetScore);
	}

	[Fact]
	public void ResultRatingCountsStarScoresReachedOnlyOnACompletedRun()
	{
		Mission m = Scenario(3).Episodes[0].Missions[0];
		// Rating counts the thresholds reached: 200 gives 2, 99 gives 0 and 5000 gives 3. With
		// false as the second argument the result is 0 regardless of score.
		Assert.Equal(2, new MissionResult(m, true, 0, 0, 200, 0).Rating);
		Assert.Equal(0, new MissionResult(m, true, 0, 0, 99, 0).Rating);
		Assert.Equal(3, new MissionResult(m, true, 0, 0, 5000, 0).Rating);
		Assert.Equal(0, new MissionResult(m, false, 0, 0, 5000, 0).Rating);
	}
}
