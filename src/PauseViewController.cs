/*
 * Pause screen that shows the mission title, the highscore, the hero's current score and coins,
 * and the task list from the game controller. Resume and Back push the time-out transition screen
 * rather than going back, and Give Up hands over to the game controller.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PauseViewController : UIViewController 
{
	#region 字段
	public TransitionScreenViewController timeOutScreen;
    public TransitionScreenViewController levelFailedTransitionScreen;
	public GameController gameController;
	public Text levelTitle;
	public Text coinsText;
	public Text scoreText;
	public List<TaskView> taskViews;
	public Text highscoreTextTemp;
	#endregion
	#region 方法
	public override void ViewWillAppear ()
	{
		highscoreTextTemp.text = gameController.CurrentMission.Data.Highscores.ToString();
		levelTitle.text = gameController.CurrentMission.Config.Title;
		scoreText.text = gameController.Hero.Score.Score.ToString();
		coinsText.text = gameController.Hero.CoinKeeper.Amount.ToString();
		
		for (int i = 0; i < gameController.Tasks.Count; i++)
		{
			taskViews[i].SetTask(gameController.Tasks[i]);
		}

		base.ViewWillAppear();
	}

	public void OnResumeBtn()
	{
		Back();
	}

	public override void Back ()
	{
		// Resuming goes through the time-out screen instead of returning straight to the previous
		// screen.
		navigationController.Push(timeOutScreen);
	}

	public void OnGiveUpBtn()
	{
		gameController.GiveUp();
	}
	#endregion
}
