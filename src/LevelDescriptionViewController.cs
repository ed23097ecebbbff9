/*
 * Pre-mission screen. Init stores the mission and resets the task scroll, and ViewWillAppear fills
 * the title, target, stars, highscore and task list from it. The wind-shoes count follows
 * inventory updates while the screen is shown. Play starts the mission on the HUD only when a life
 * is available; otherwise it opens the lives store.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LevelDescriptionViewController : UIViewController
{
	public HUDViewController hudController;
	public StoreViewController livesDialog;

    public Text levelTitle;
    public MissionStarsView starsView;
    public MissionTargetView targetView;
    public List<TaskView> taskViews;
	public ScrollRectPages tasksScroll;
    public Text windShoesCountText;

	public Text highscoreTextTemp;

	public Mission Mission { get; private set; }

	/// <summary>
	/// Must run before the screen appears, because ViewWillAppear reads Mission without a null
	/// check.
	/// </summary>
	public void Init(Mission mission)
	{
		Mission = mission;
		tasksScroll.SetPage(0, false);
	}

	public override void ViewWillAppear()
	{
        levelTitle.text = Mission.Config.Title;
        targetView.UpdateValues(Mission);
        starsView.UpdateValues(Mission.Data.Raiting);
		highscoreTextTemp.text = Mission.Data.Highscores.ToString();

		// taskViews needs at least as many entries as the mission has tasks.
		for (int i = 0; i < Mission.Tasks.Count; i++)
		{
			taskViews[i].SetTask(Mission.Tasks[i]);
		}

        UpdateValues(Player.Inventory);
        // Subscribed here and removed in ViewWillDisappear, so each appearance adds exactly one
        // handler.
        Player.Inventory.onUpdated += UpdateValues;
		base.ViewWillAppear();
	}

	public override void ViewDidAppear()
	{
		base.ViewDidAppear();
	}

	public override void ViewWillDisappear()
	{
        Player.Inventory.onUpdated -= UpdateValues;
		base.ViewWillDisappear();
	}

	public override void ViewDidDisappear()
	{
		base.ViewDidDisappear();
	}
    
    public void UpdateValues(Inventory inv)
    {
        windShoesCountText.text = inv.Consumables.GetItem(ConsumableType.WindShoes).Count.ToString();
    }

	public void OnPlayBtn()
	{
		// This method spends no life; it only checks the count before handing the mission to the
		// HUD.
		if (Player.Inventory.Lives.AvailableLivesCount > 0)
		{
			hudController.Init(Mission);
			navigationController.Push(hudController);
		}
		else
		{
			navigationController.Push(livesDialog);
		}

	}
}
