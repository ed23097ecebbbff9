/*
 * Shows the title, score, coins and highscore of a failed mission from the game controller, then
 * unloads the mission once the screen is visible. Retry returns to the level description screen;
 * Close and Back both return to level select.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelFailedViewController : UIViewController 
{
	#region 字段
	public LevelSelectViewController levelSelectCtrl;
    public LevelDescriptionViewController levelDescriptionController;
	public BackgroundView background;
	public GameController gameController;
	public Text titleText;
	public Text scoreText;
	public Text coinsText;
    public Text highscoreTextTemp;
	#endregion
	#region 方法
	public override void ViewWillAppear()
	{
		background.SetBackground(Background.Space);
		// All mission data is read here, before ViewDidAppear unloads the mission.
		highscoreTextTemp.text = gameController.CurrentMission.Data.Highscores.ToString();
		titleText.text = gameController.CurrentMission.Config.Title;
		scoreText.text = gameController.MissionResult.Score.ToString();
		coinsText.text = gameController.MissionResult.Coins.ToString();
		base.ViewWillAppear();
	}

	public override void ViewDidAppear()
	{
		gameController.UnloadMission();
		base.ViewDidAppear();
	}

	public void OnRetryBtn()
	{		
		navigationController.Back(levelDescriptionController);
	}

	public void OnCloseBtn()
	{
		Back();
	}

	public override void Back()
	{
		navigationController.Back(levelSelectCtrl);
	}
	#endregion
}
