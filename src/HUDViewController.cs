/*
 * Runs the in-game HUD screen. Init loads a mission into the game controller and subscribes to its
 * finish and save-me events, and the view callbacks start and stop the HUD and unpause play. When
 * the mission ends, both subscriptions are dropped and the completed or failed transition screen
 * is pushed. Back, the pause button and losing application focus all pause the game and push the
 * pause screen.
 */
using UnityEngine;

public class HUDViewController : UIViewController
{
	#region 字段
	public BackgroundView background;
    public TransitionScreenViewController levelCompletedCtrl;
    public TransitionScreenViewController levelFailedCtrl;
    public SaveMeViewController saveMeCtrl;
	public PauseViewController pauseCtrl;
	public HUDController hudController;
	public GameController gameController;
	#endregion
	#region 方法
	public void Init(Mission mission)
	{
		Mission = mission;
		gameController.LoadMission(Mission);
		// Init has to run again for each play, because FinishMission removes these handlers.
		gameController.missionFinished += FinishMission;
        gameController.saveMeRequared += ShowSaveMe;
		gameController.PauseGame(false);
	}

	public override void ViewWillAppear ()
	{
		background.SetBackground(Background.Transparent);
		hudController.Init(gameController);
		base.ViewWillAppear();
	}

	public override void ViewDidAppear ()
	{
		gameController.PauseGame(false);
		base.ViewDidAppear();
	}

	public override void ViewWillDisappear ()
	{
		hudController.Terminate();
		base.ViewWillDisappear();
	}

	void FinishMission(MissionResult result)
	{
		// Unsubscribing here keeps a later Init from stacking a second copy of each handler.
		gameController.missionFinished -= FinishMission;
        gameController.saveMeRequared -= ShowSaveMe;

		if (result.Completed)
		{
            navigationController.Push(levelCompletedCtrl);
		}
		else
		{
            navigationController.Push(levelFailedCtrl);
		}
	}

    void ShowSaveMe(int requaredCount, System.Action<bool> completed)
    {
        saveMeCtrl.Init(requaredCount, completed);
    }

	public override void Back ()
	{
		gameController.PauseGame(true);
		navigationController.Push(pauseCtrl);
	}

	public void OnPauseBtn()
	{
		gameController.PauseGame(true);
		navigationController.Push(pauseCtrl);
	}

	void OnApplicationFocus( bool focusStatus )
	{
		// Pauses only when this screen is on top and visible, so losing focus while the pause
		// screen is current does not push it a second time.
		if ( (!focusStatus) && (navigationController.current == this) && (IsVisible))
		{
			OnPauseBtn();
		}
	}
	#endregion
	#region 属性
	public Mission Mission 
	{
		get;
		private set;
	}
	#endregion
}
