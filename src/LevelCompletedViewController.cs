/*
 * Plays the results animation for a won mission as a chain of coroutines. UpdateValues resets the
 * counters and task views, and ChargeBaseValues counts up to the base score and coins. UpdateTasks
 * marks each task and raises the multiplier, ChargeLastValues counts up to the final totals,
 * UpdateRating lights the stars one by one, and ActivateButtons reveals the buttons.
 * IsValuesUpdated records that the chain has finished: it blocks Back until then and stops the
 * animation from replaying when the screen reappears without a retry. The wind-shoes count follows
 * inventory updates while the screen is shown.
 */
using UnityEngine;
using System.Collections;
using I2.Loc;
using UnityEngine.UI;
using System.Collections.Generic;
using Prime31;

public class LevelCompletedViewController : UIViewController 
{
	#region 字段
	public const string rateTitleLocId = "rateDialog_Title";
	public const string rateDescriptionLocId = "rateDialog_Description";
    public LevelSelectViewController levelSelectCtrl;
    public LevelDescriptionViewController levelDescriptionController;
	public BackgroundView background;
	public GameController gameController;
	public Text titleText;
	public MissionStarsView starsView;
	public Text scoreText;
	public Text coinsText;
	public Text multiplierText;
	public ScrollRect tasksScrollRect;
    public ScrollRectPages tasksScrollPages;
    public List<TaskView> taskViews;
    public Text windShoesCountText;
	public GameObject buttonsLayout;
	public AudioSource valuesChargeSFX;
	public AudioClip taskCompletedSFX;
	public AudioClip taskFailedSFX;
	public GameObject[] starsVFXs;
	public AudioClip[] starsSFXs;
	
	public Text highscoreTextTemp;
	
	/// <summary>
	/// Set at the end of the animation chain and cleared when leaving through Retry or Back.
	/// </summary>
	private bool IsValuesUpdated;
	
	private int score;
	private int coins;
	/// <summary>
	/// Reset to 1 at the start of every animation; SetMultiplier hides the label while it is 1.
	/// </summary>
	private int multiplier = 1;
	private int rating;

	private int targetScore;
	private int targetCoins;
	private int targetRating;
	
	/// <summary>
	/// The completed-missions count at which the rating branch in ActivateButtons runs, provided
	/// this is also the mission's first win.
	/// </summary>
	public int askForReviewMissionNum = 11;
	
	#endregion
	#region 方法
	public override void ViewWillAppear()
	{
		background.SetBackground(Background.Space);
        UpdateInventoryValues(Player.Inventory);
        Player.Inventory.onUpdated += UpdateInventoryValues;

		// Starts the animation only once per result; a screen that was already animated keeps its
		// final values.
		if (!IsValuesUpdated)
		{
			StartCoroutine(UpdateValues());
		}
		base.ViewWillAppear();
	}

	public override void ViewDidAppear()
	{
		// The mission is unloaded only after the screen has appeared, because ViewWillAppear and
		// UpdateValues read mission data from the game controller first.
		gameController.UnloadMission();
		base.ViewDidAppear();
	}

    public override void ViewDidDisappear()
    {
        Player.Inventory.onUpdated -= UpdateInventoryValues;
        base.ViewDidDisappear();
    }

	public void OnRetryBtn()
	{
        IsValuesUpdated = false;
		navigationController.Back(levelDescriptionController);
	}

	public void OnNextBtn()
	{
		Back();
	}

	public override void Back()
	{
        // Back does nothing until the animation chain has finished, so the results cannot be
        // skipped.
        if (IsValuesUpdated)
        {
            IsValuesUpdated = false;
		navigationController.Back(levelSelectCtrl);
		}
	}

    void UpdateInventoryValues(Inventory inv)
    {
        windShoesCountText.text = inv.Consumables.GetItem(ConsumableType.WindShoes).Count.ToString();
    }

	IEnumerator UpdateValues()
	{
		highscoreTextTemp.text = gameController.CurrentMission.Data.Highscores.ToString();
		titleText.text = gameController.CurrentMission.Config.Title;
		tasksScrollRect.enabled = false;
		tasksScrollPages.SetPage(0, false);
		buttonsLayout.SetActive(false);

		score = 0;
		coins = 0;
		multiplier = 1;
		rating = 0;

		scoreText.text = score.ToString();
		coinsText.text = coins.ToString();
		SetMultiplier(multiplier);
		starsView.UpdateValues(rating);

		// taskViews needs at least as many entries as there are tasks.
		for (int i = 0; i < gameController.Tasks.Count; i++)
		{
			taskViews[i].SetTask(gameController.Tasks[i]);
			taskViews[i].stateImage.enabled = false;
		}

		// Counting first runs only to the base values; ChargeLastValues later raises the targets
		// to the final result.
		targetCoins = gameController.MissionResult.BaseCoins;
		targetScore = gameController.MissionResult.BaseScore;
		
		yield return new WaitForSeconds(1);
		StartCoroutine("ChargeBaseValues");
	}
	IEnumerator ChargeBaseValues()
	{
		// ChargeValues runs on its own for 1.5 s while this step waits 2 s, which leaves half a
		// second before the first task is marked.
		StartCoroutine(ChargeValues(1.5f));
		
		yield return new WaitForSeconds(2);
		StartCoroutine("UpdateTasks");
	}
	IEnumerator UpdateTasks()
	{
		// Precondition: there is at least one task, because index 0 is read before the count is
		// checked.
		int currentTask = 0;
		while (true)
		{
			if (gameController.Tasks[currentTask].State == TaskState.Completed)
			{
				// Each completed task adds 1 while the multiplier is below 3 and adds 2 after
				// that, so four completed tasks give 1, 2, 3, 5, 7.
				multiplier = (multiplier < 3)? multiplier + 1 : multiplier + 2;
				audioSource.PlayOneShot(taskCompletedSFX);
				
				// Only the task's award coins are added here; the score target stays the same
				// until ChargeLastValues.
				targetCoins += (int)gameController.Tasks[currentTask].Award.amount;
				StartCoroutine(ChargeValues(0.4f));
			}
			else
			{
				audioSource.PlayOneShot(taskFailedSFX);
			}
			
			taskViews[currentTask].stateImage.enabled = true;
			SetMultiplier(multiplier);
			currentTask ++;
			yield return new WaitForSeconds(0.5f);
			
			// One task is marked every half second, and the chain moves on after the last one.
			if (currentTask == gameController.Tasks.Count)
			{
				StartCoroutine("PauseAfterTasks");
				break;
			}
		}
	}

	IEnumerator PauseAfterTasks()
	{
		yield return new WaitForSeconds(1);
		StartCoroutine("ChargeLastValues");
	}
	IEnumerator ChargeLastValues()
	{
		targetCoins = gameController.MissionResult.Coins;
		targetScore = gameController.MissionResult.Score;
		
		// The final count lasts half a second per multiplier point, for example 2.5 s at 5x, and
		// the wait matches it before the label is reset.
		StartCoroutine(ChargeValues(multiplier * 0.5f));
		yield return new WaitForSeconds(multiplier * 0.5f);
		SetMultiplier(1);
		
		StartCoroutine("UpdateRating");
	}
	IEnumerator UpdateRating()
	{
		while (true)
		{
			// Stops once the stars shown equal the mission rating; a rating of 0 goes straight to
			// unlocking the scroll and the buttons.
			if (rating == gameController.MissionResult.Rating)
			{
				tasksScrollRect.enabled = true;
				tasksScrollPages.SetPage(1, true);
				StartCoroutine(ActivateButtons());
				break;
			}
			rating ++;
			// Sounds and effects are indexed by the new star count, so both arrays need an entry
			// at every index up to the highest rating.
			audioSource.PlayOneShot(starsSFXs[rating]);

			// A null entry is allowed; that star simply gets no effect.
			if (starsVFXs[rating] != null)
            {
                starsVFXs[rating].SetActive(true);
            }
            starsView.UpdateValues(rating);

			yield return new WaitForSeconds(0.5f);
			if (starsVFXs[rating] != null)
            {
			    starsVFXs[rating].SetActive(false);
            }
		}
	}
	IEnumerator ActivateButtons()
	{
		// Set before the one-second wait, so Back and Next work from this point on, even before
		// the buttons appear.
		IsValuesUpdated = true;
		yield return new WaitForSeconds(1);
		buttonsLayout.SetActive(true);
		
		// The rating texts are looked up only when the completed-missions count equals
		// askForReviewMissionNum and this is the first win of this mission.
		if (GameScenario.Instance.CompletedMissionsCount == askForReviewMissionNum
			&& gameController.CurrentMission.Data.Wins == 1)
		{
			string rateTitle = string.Empty;
			LocalizationManager.TryGetTermTranslation(rateTitleLocId, out rateTitle);
			
			string rateDescription = string.Empty;
			LocalizationManager.TryGetTermTranslation(rateDescriptionLocId, out rateDescription);
		}
	}

	void SetMultiplier(int multiplier)
	{
		multiplierText.text = multiplier.ToString() + "x";
		// Shows text such as "3x" and hides the label at 1x.
		multiplierText.enabled = multiplier > 1;
	}
	
	IEnumerator ChargeValues(float chargeTime)
	{
		while (true)
		{
			yield return 0;
			
			// Each frame adds target divided by chargeTime times the real elapsed time; for
			// example, a target of 1000 over 1.5 s at 0.016 s per frame adds 11 after rounding up.
			// Unscaled time keeps counting even when the time scale is zero.
			float deltaScore = targetScore / chargeTime * Time.unscaledDeltaTime;
			float deltaCoins = targetCoins / chargeTime * Time.unscaledDeltaTime;
			// The step comes from the full target rather than the remaining gap, so when the
			// target is raised the count continues from the current value; clamping makes it stop
			// exactly at the target.
			score = Mathf.Clamp(score + Mathf.CeilToInt(deltaScore), 0, targetScore);
			coins = Mathf.Clamp(coins + Mathf.CeilToInt(deltaCoins), 0, targetCoins);
			
			scoreText.text = score.ToString();
			coinsText.text = coins.ToString();
			
			// The charge sound is restarted on any frame it has stopped and is stopped once both
			// counters reach their targets.
			if (score == targetScore && coins == targetCoins)
			{
				valuesChargeSFX.Stop();
				break;
			}
			else
			{
				if (!valuesChargeSFX.isPlaying)
				{
					valuesChargeSFX.Play();
				}
			}
		}
	}
	#endregion
}
