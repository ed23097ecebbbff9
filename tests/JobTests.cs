/*
 * Each test plays the built game through Host.Play as its own process. The test feeds in click,
 * key, wait, toggle, scroll, swipe, focus and screen commands, then checks the printed output or
 * the screen dumps that Host.Screens splits out in order. WinFirstMission and WinSecondMission
 * serve as shared prefixes, cut with Take and Skip and extended with Then, so the counts in those
 * calls decide which screen a test stops on. The nested HeroMoveTests runs in-process in the
 * engine collection instead.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game, played through the host from the start screen as a player would.
/// </summary>
public class JobTests
{
	[Fact]
	public void StartScreen_ShowsForestAndCharacter_BackAsksBeforeQuitting()
	{
		// Escape on the start screen opens QuitDialog, and returnBtn closes it. A second Escape
		// followed by quitBtn ends the game.
		var screens = Host.Screens(Host.Play("screen", "key Escape", "screen", "click QuitDialog/returnBtn", "screen",
			"key Escape", "click QuitDialog/quitBtn", "screen"));

		Assert.StartsWith("background: Forest\n[StartScreen]", screens[0]);
		Assert.Contains("text   StartScreen/Boy/name: Boy", screens[0]);
		Assert.Contains("button StartScreen/gPGSBtn", screens[0]);
		Assert.StartsWith("background: Forest\n[QuitDialog]", screens[1]);
		Assert.DoesNotContain("[QuitDialog]", screens[2]);
		// The four screen commands give only three dumps, because the last one, after quitBtn,
		// prints nothing.
		Assert.Equal(3, screens.Count);
	}

	[Fact]
	public void GameServices_SignInHidesTheButton_LevelSelectReportsEarnedAchievements()
	{
		// The game signs in before the first dump, so that dump lacks the start screen's sign-in
		// button. After the first win and the tally, the level select's button prints the earned
		// achievements as the very last line.
		string output = Host.Play(new[] { "click StartScreen/gPGSBtn", "screen" }.Then(Host.WinFirstMission)
			.Then("wait 12", "click LevelCompleted/nextBtn", "wait 1.5", "click LevelSelect/gPGSBtn"));

		Assert.Contains("game services: signed in", output);
		Assert.DoesNotContain("StartScreen/gPGSBtn", Host.Screens(output)[0]);
		Assert.EndsWith("game services: achievements unlocked: achievement_first_steps\n", output);
	}

	[Fact]
	public void LevelSelect_ShowsEpisodesAndMarkers_UnlocksOpenedEpisode_SilentTurnsSoundAndMusicOff()
	{
		// The first dump is the untouched level select: episode 2 is locked at 3 required stars,
		// and lives are full at 5. The next dump follows unlocking episode 1, the mission2 click,
		// the scroll to page 2 and the silent toggle.
		var screens = Host.Screens(Host.Play("click StartScreen/playBtn", "screen",
			"click LevelSelect/Episode1/openedView/unlockBtn", "click LevelSelect/Episode1/unlockedView/mission2",
			"scroll LevelSelect/cubeSideScroll 1", "toggle LevelSelect/silentToggle", "screen",
			"toggle LevelSelect/smallMenuToggle", "click LevelSelect/settingsBtn", "screen",
			"click Settings/closeBtn", "click LevelSelect/Episode1/unlockedView/mission1", "screen"));

		Assert.Contains("LevelSelect/Episode1/openedView/title: Forest Side", screens[0]);
		Assert.Contains("LevelSelect/Episode2/lockedView/description: Complete the Forest Side to reach it", screens[0]);
		Assert.Contains("LevelSelect/Episode2/lockedView/requiredStars: 3", screens[0]);
		Assert.Contains("LevelSelect/Episode2/sideNum: 2", screens[0]);
		Assert.Contains("LevelSelect/starsTexts: 0\n  text   LevelSelect/totalStarsTexts: 12", screens[0]);
		Assert.Contains("LevelSelect/livesCountText: 5\n  text   LevelSelect/livesTimerText: FULL", screens[0]);
		Assert.Contains("marker 1: locked", screens[0]);
		Assert.Contains("marker 1: just unlocked, 0 stars, player here", screens[1]);
		Assert.Contains("button LevelSelect/Episode1/unlockedView/mission1", screens[1]);
		// Only mission1 is listed as a button, even after the mission2 click.
		Assert.DoesNotContain("button LevelSelect/Episode1/unlockedView/mission2", screens[1]);
		Assert.Contains("toggle LevelSelect/pageToggles2 on", screens[1]);
		// In Settings, "on" means off, so the silent toggle shows here as both sound and music
		// toggles on.
		Assert.Contains("toggle Settings/soundToggle on\n  toggle Settings/musicToggle on", screens[2]);
		Assert.Contains("[LevelDescription]", screens[3]);
	}

	[Fact]
	public void Progression_WinUnlocksTheNextMission_EnoughStarsOpenTheNextEpisode()
	{
		// WinSecondMission starts with the same "wait 12", nextBtn and "wait 1.5" steps this chain
		// has already sent, so Skip(3) drops them. The second dump then comes after the second
		// win.
		string output = Host.Play(Host.WinFirstMission.Then("wait 12", "click LevelCompleted/nextBtn", "wait 1.5", "screen")
			.Then(Host.WinSecondMission.Skip(3).ToArray()).Then("wait 12", "click LevelCompleted/nextBtn", "wait 1.5", "screen"));
		var screens = Host.Screens(output);

		// The unlock sound plays in the 1.5 s wait after returning to level select.
		Assert.Contains("> wait 1.5\n♪ missionUnlockedSFX", output);
		Assert.Contains("marker 2: just unlocked", screens[0]);
		Assert.Contains("LevelSelect/Episode2/lockedView/title", screens[0]);
		Assert.Contains("LevelSelect/Episode2/openedView/title: Stone Side", screens[1]);
		// The first two missions bring 3 stars, which meets episode 2's requirement of 3 shown
		// earlier, so it opens.
		Assert.Contains("LevelSelect/starsTexts: 3", screens[1]);
	}

	[Fact]
	public void LevelDescription_ShowsTheMission_PlayStartsTheRunOrOpensTheLivesStore()
	{
		var commands = new List<string> { "click StartScreen/playBtn", "click LevelSelect/Episode1/openedView/unlockBtn",
			"click LevelSelect/Episode1/unlockedView/mission1", "screen", "click LevelDescription/playBtn", "screen" };
		// Lives start at 5, and each give-up costs one. The run after the fifth give-up cannot
		// start, so the last playBtn click opens the Lives store instead.
		for (int life = 0; life < 5; life++)
		{
			commands.AddRange(new[] { "click HUD/pauseBtn", "click Pause/giveUpBtn", "wait 0.1", "click LevelFailed/retryBtn", "click LevelDescription/playBtn" });
		}
		var screens = Host.Screens(Host.Play(commands.Then("screen")));

		Assert.Contains("LevelDescription/levelTitle: First Steps", screens[0]);
		Assert.Contains("LevelDescription/targetScore: 500", screens[0]);
		Assert.Contains("image  LevelDescription/star1", screens[0]);
		Assert.Contains("LevelDescription/task3/award/amountText: 200\n  text   LevelDescription/task3/descriptionText: Reach the x8 multiplier", screens[0]);
		Assert.Contains("LevelDescription/highscoreTextTemp: 0", screens[0]);
		Assert.Contains("[HUD]", screens[1]);
		Assert.Contains("[Lives]", screens[2]);
	}

	[Fact]
	public void Run_KeysAndSwipesMoveTheHero_CoinsAndBonusesAreTaken_TheFinishWins()
	{
		// The two swipes are inserted right after playBtn. The first moves to lane 0, as the dump
		// shows, and the second returns to lane 1 before the remaining mission steps run.
		var commands = Host.WinFirstMission.Take(4).Concat(new[] { "swipe -40 5", "screen", "swipe 40 -5" }).Concat(Host.WinFirstMission.Skip(4));
		string output = Host.Play(commands.ToArray());

		Assert.Contains("run: lane 0", Host.Screens(output)[0]);
		foreach (var sound in new[] { "shiftLeftSFX", "coinKeepSFXs", "crownPickUpSFX", "jumpSFX", "rollSFXs", "faceJumpSFX" })
		{
			Assert.Contains("♪ " + sound, output);
		}
		Assert.Contains("analytics: Mission_1_1_Completed", output);
		// The missing frontal impact sound shows that the swipes did not make the hero run into
		// anything.
		Assert.DoesNotContain("impactFrontSFX", output);
	}

	[Fact]
	public void Hud_ShowsScoreMultiplierCoinsProgress_TaskPopUp_PowerUpTimeLeft()
	{
		// Take(4) ends on playBtn. The first dump is taken at the run's start, and the second 1.5
		// s in, after the crown pickup has completed the x2 task.
		string output = Host.Play(Host.WinFirstMission.Take(4).Then("screen", "wait 1.5", "screen"));
		var screens = Host.Screens(output);

		Assert.Contains("HUD/multiplierText: x1", screens[0]);
		Assert.DoesNotContain("taskPopUp", screens[0]);
		Assert.Contains("♪ crownPickUpSFX\n♪ taskCompletedSFX", output);
		Assert.Contains("HUD/descriptionText: Reach the x2 multiplier", screens[1]);
		Assert.Contains("HUD/stateImage [Completed]", screens[1]);
		Assert.Contains("HUD/multiplierText: x2\n  text   HUD/coinsText: 2", screens[1]);
		Assert.Contains("HUD/crown/progressBar 98%", screens[1]);
		Assert.Contains("HUD/missionProgressBar 25%", screens[1]);
		Assert.Contains("HUD/windShoesContText: 0", screens[1]);
	}

	[Fact]
	public void Pause_ByButtonBackOrFocus_ResumeThroughTimeOut_GiveUpFails()
	{
		// Each pause comes from a different source: the button, focus off and Escape. After
		// resumeBtn, the HUD only returns after a short wait, hence "wait 0.1" before the dump.
		var screens = Host.Screens(Host.Play(Host.WinFirstMission.Take(4).Then("click HUD/pauseBtn", "screen",
			"click Pause/resumeBtn", "wait 0.1", "screen", "focus off", "screen", "click Pause/resumeBtn", "wait 0.1",
			"key Escape", "screen", "click Pause/giveUpBtn", "wait 0.1", "screen")));

		Assert.Contains("[Pause]", screens[0]);
		Assert.Contains("[HUD]", screens[1]);
		Assert.Contains("[Pause]", screens[2]);
		Assert.Contains("[Pause]", screens[3]);
		Assert.Contains("[LevelFailed]", screens[4]);
	}

	[Fact]
	public void Death_ReviveSpendsItsCost_ElseTheSaveMeDialogOffersAPack_TutorialSetsBack()
	{
		// With three SaveMe items bought, the test idles through mission 2. The dump at 2.5 s
		// shows the run still going in lane 1 with no dialog, and the third dump shows the dialog.
		var screens = Host.Screens(Host.Play(Host.WinFirstMission.Then("wait 12", "click LevelCompleted/nextBtn", "wait 1.5",
			"toggle LevelSelect/smallMenuToggle", "click LevelSelect/shopBtn", "click Shop/3SaveMe/buyButton", "click Shop/backBtn",
			"click LevelSelect/Episode1/unlockedView/mission2", "click LevelDescription/playBtn", "wait 2.5", "screen", "wait 2", "screen",
			"wait 2", "screen")));
		// In the first mission, idling gives the tutorial. The distance to the wall grows from 0.5
		// to 3.8 between the two dumps, because the run is set back.
		var tutorial = Host.Screens(Host.Play(Host.WinFirstMission.Take(4).Then("wait 2", "screen", "wait 1", "screen")));

		Assert.DoesNotContain("[SaveMe]", screens[0]);
		Assert.Contains("run: lane 1, height 0.0\n", screens[0]);
		Assert.DoesNotContain("[SaveMe]", screens[1]);
		Assert.Contains("SaveMe/titleText: 8 Save Me", screens[2]);
		Assert.Contains("run: lane 1, height 0.0, down\nahead: Wall lane 1 in 0.5", tutorial[0]);
		Assert.Contains("run: lane 1, height 0.0\nahead: Wall lane 1 in 3.8", tutorial[1]);
	}

	[Fact]
	public void LevelCompleted_TalliesScoreCoinsTasksAndStars_KeepsTheBest_PaysTheWallet()
	{
		// The dump right after the win shows the tally at 0 and 0. After 14 s it shows the final
		// figures. Retry and the shop then show that the best score was kept and the coins were
		// paid.
		string output = Host.Play(Host.WinFirstMission.Then("screen", "wait 14", "screen", "click LevelCompleted/retryBtn", "screen",
			"click LevelDescription/backBtn", "toggle LevelSelect/smallMenuToggle", "click LevelSelect/shopBtn", "screen"));
		var screens = Host.Screens(output);

		Assert.Contains("analytics: Mission_1_1_Completed\nanalytics: Mission_1_1_FirstTimeCompleted", output);
		Assert.Contains("LevelCompleted/scoreText: 0\n  text   LevelCompleted/coinsText: 0", screens[0]);
		Assert.Contains("LevelCompleted/scoreText: 1382\n  text   LevelCompleted/coinsText: 59", screens[1]);
		Assert.Contains("image  LevelCompleted/starImages2", screens[1]);
		Assert.DoesNotContain("starImages3", screens[1]);
		Assert.Contains("LevelCompleted/task1/stateImage [Completed]", screens[1]);
		Assert.Contains("LevelDescription/highscoreTextTemp: 1382", screens[2]);
		Assert.Contains("image  LevelDescription/star3", screens[2]);
		Assert.Contains("Shop/coinsAmountText: 59", screens[3]);
	}

	[Fact]
	public void LevelFailed_ShowsScoreAndCoins_CostsALife_PaysTheWallet()
	{
		// The test gives up 1.5 s into the run with 134 points and 3 coins. Closing LevelFailed
		// leaves 4 lives, and the 3 coins reach the wallet.
		string output = Host.Play(Host.WinFirstMission.Take(4).Then("wait 1.5", "click HUD/pauseBtn", "click Pause/giveUpBtn", "wait 0.1", "screen",
			"click LevelFailed/closeBtn", "toggle LevelSelect/smallMenuToggle", "screen", "click LevelSelect/shopBtn", "screen"));
		var screens = Host.Screens(output);

		Assert.Contains("analytics: Mission_1_1_Failed", output);
		Assert.Contains("LevelFailed/scoreText: 134", screens[0]);
		Assert.Contains("LevelFailed/coinsText: 3", screens[0]);
		Assert.Contains("LevelSelect/livesCountText: 4", screens[1]);
		Assert.Contains("Shop/coinsAmountText: 3", screens[2]);
	}

	[Fact]
	public void Stores_BuyAndSelectACharacter_AShortageSuggestsAPack_RealMoneyComesBackUnpaid()
	{
		// The first win pays 59 coins, and Girl leaves 9, so she costs 50 here. Robot is priced in
		// Clover, so its buy fails and opens Suggestion. The pack bought there comes back unpaid,
		// so the clovers stay at 0.
		string output = Host.Play(Host.WinFirstMission.Then("wait 12", "click LevelCompleted/nextBtn", "toggle LevelSelect/smallMenuToggle",
			"click LevelSelect/charactersBtn", "click Characters/Girl/buyButton", "screen", "click Characters/Robot/buyButton", "screen",
			"click Suggestion/buyButton", "screen", "click Suggestion/backBtn", "click Characters/backBtn", "click LevelSelect/backBtn", "screen"));
		var screens = Host.Screens(output);

		Assert.Contains("Characters/Girl/selectedView/label: Selected", screens[0]);
		Assert.Contains("Characters/coinsAmountText: 9", screens[0]);
		Assert.Contains("Receipt error:Not enough Clover for Robot", output);
		Assert.Contains("[Suggestion]", screens[1]);
		Assert.Contains("Suggestion/currencyCode: USD\n  text   Suggestion/amount: 0.99\n  text   Suggestion/titleText: 5 Clovers", screens[1]);
		Assert.Contains("billing: android.test.purchased not paid", output);
		Assert.Contains("Suggestion/cloversAmountText: 0", screens[2]);
		Assert.Contains("StartScreen/Girl/name: Girl", screens[3]);
	}

	[Fact]
	public void Lives_AFailedRunCostsOne_OneComesBackPerInterval_AVideoGivesOne()
	{
		// Take(3) stops on LevelDescription, so each give-up sequence begins by pressing play.
		var giveUp = new[] { "click LevelDescription/playBtn", "click HUD/pauseBtn", "click Pause/giveUpBtn", "wait 0.1", "click LevelFailed/retryBtn" };
		var screens = Host.Screens(Host.Play(Host.WinFirstMission.Take(3).Concat(giveUp).Concat(giveUp)
			.Concat(new[] { "click LevelDescription/backBtn", "screen", "wait 60", "screen", "wait 240", "screen",
				"toggle LevelSelect/smallMenuToggle", "click LevelSelect/livesBtn", "click Lives/freeLifeBtn", "screen" }).ToArray()));

		// Two give-ups leave 3 lives, with 5 minutes to the next one. After 60 s the timer shows
		// 04:00. After 240 s more, one life has returned and the timer restarts at 05:00. The
		// free-life video then fills the lives back to 5.
		Assert.Contains("LevelSelect/livesCountText: 3\n  text   LevelSelect/livesTimerText: 05:00", screens[0]);
		Assert.Contains("LevelSelect/livesTimerText: 04:00", screens[1]);
		Assert.Contains("LevelSelect/livesCountText: 4\n  text   LevelSelect/livesTimerText: 05:00", screens[2]);
		Assert.Contains("Lives/countText: 5", screens[3]);
		Assert.Contains("Lives/timerText: FULL!", screens[3]);
	}

	[Fact]
	public void Settings_TogglesMeanOff_ShowsTheVersion_PrivacyOpensTheReviewPage()
	{
		// The sound toggle starts "off", which here means sound is playing. After both toggles are
		// switched, the level select's silent toggle shows on.
		string output = Host.Play("click StartScreen/settingsBtn", "screen", "toggle Settings/soundToggle", "toggle Settings/musicToggle",
			"click Settings/privacyBtn", "click Settings/closeBtn", "click StartScreen/playBtn", "screen");
		var screens = Host.Screens(output);

		Assert.Contains("Settings/versionText: Version: 1.0.0 Build: 1", screens[0]);
		Assert.Contains("toggle Settings/soundToggle off", screens[0]);
		Assert.Contains("store: review page opened", output);
		Assert.Contains("toggle LevelSelect/silentToggle on", screens[1]);
	}

	[Fact]
	public void Tips_TheLevelDescriptionShowsATipFromTheShippedTerms()
	{
		var screen = Host.Screens(Host.Play(Host.WinFirstMission.Take(3).Then("screen")))[0];
		// The test reads the shipped terms file from the test's working directory.
		var terms = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText("Resources/Terms.json"));

		// The tip is the text after the first ": ", and the limit of 2 keeps any colon inside the
		// tip itself. It must equal one of the values whose key starts with "Hint".
		string tip = screen.Split('\n').Single(l => l.Contains("LevelDescription/tipText: ")).Split(": ", 2)[1];
		Assert.Contains(tip, terms.Where(t => t.Key.StartsWith("Hint")).Select(t => t.Value));
	}

	[Collection("engine")]
	public class HeroMoveTests
	{
		[Fact]
		public void HeroMove_RunsBoostsStopsJumpsAndRollsOverACubePosition()
		{
			var cube = new GameObject("cube").AddComponent<Cube>();
			var move = new HeroMove(new CubePosition(cube, new StartPoint { blockId = 0, entrySide = 0, line = 1 }));

			move.Run();
			move.Update(1);
			// Each Update(1) moves the hero by its current speed: 10.5 running, then 30 more after
			// Boost. Stop then holds the distance at 40.5.
			Assert.Equal(10.5f, move.Distance);
			move.Boost();
			move.Update(1);
			Assert.Equal(40.5f, move.Distance);
			move.Stop();
			move.Update(1);
			Assert.Equal(40.5f, move.Distance);

			move.Jump();
			move.Update(0.1f);
			float jumpHeight = move.Height;
			move.Roll();
			move.Update(0.1f);
			// Roll brings the jumping hero straight back to height 0. BigJump then climbs higher
			// in the same 0.1 s than Jump did.
			Assert.Equal(0, move.Height);
			move.BigJump();
			move.Update(0.1f);
			Assert.True(jumpHeight > 0 && move.Height > jumpHeight);

			move.ShiftLeft();
			// ShiftLeft changes lane at once. The hero's Position equals the cube root point with
			// no time passing.
			Assert.Equal(0, move.CubePosition.Line);
			Assert.Equal(move.CubePosition.RootPoint.Position, move.Position);
		}
	}
}
