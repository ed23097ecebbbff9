/*
 * Level-select screen. On appearing it shows the game-service button, reports achievements, syncs
 * the silent toggle with the settings and starts the cube menu and the wind-shoes display. Once
 * visible it refreshes the lives count and timer every frame and, after one second of real time,
 * updates the game scenario once. Disappearing removes each subscription, stops the coroutines and
 * terminates the cube menu.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using I2.Loc;


public class LevelSelectViewController : UIViewController
{
	#region 字段
	public const string livesFullTextLocId = "livesFull_Short";
	public CubeMenuController cubeMenuCtrl;
	public Text windShoesCountText;
	public Text livesCountText;
	public Text livesTimerText;
	public Toggle smallMenuToggle;
	public Toggle silentToggle;
	public  GameObject gameCenterBtn;
	public GameObject gPGSBtn;
	#endregion
	#region 方法
	public override void ViewWillAppear()
	{
		GameServiceConnectBtn.SetActive(true);
		GameService.Instance.ReportAchievements(AchievementController.Instance.Achievements);
        silentToggle.isOn = Player.Settings.IsSilent;
		smallMenuToggle.isOn = false;
		// The listener is added after isOn is set, so the initial sync does not write back to the
		// settings; ViewWillDisappear removes the listeners again.
		silentToggle.onValueChanged.AddListener(OnSilentToggle);
        UpdateValues(Player.Inventory);
        Player.Inventory.onUpdated += UpdateValues;
		cubeMenuCtrl.Init();
		base.ViewWillAppear();
	}

	public override void ViewDidAppear()
	{
        // Both coroutines are started by name, which lets StopCoroutine with the same string end
        // them in ViewWillDisappear.
        StartCoroutine("UpdateLivesValues", Player.Inventory);
        StartCoroutine("UpdateOpenedMissions");
		base.ViewDidAppear();
	}

	public override void ViewWillDisappear()
	{
        Player.Inventory.onUpdated -= UpdateValues;
		StopCoroutine("UpdateOpenedMissions");
        StopCoroutine("UpdateLivesValues");
		smallMenuToggle.isOn = false;
        silentToggle.onValueChanged.RemoveAllListeners();
		cubeMenuCtrl.Terminate();
		base.ViewWillDisappear();
	}

    public void UpdateValues(Inventory inv)
    {
        windShoesCountText.text = inv.Consumables.GetItem(ConsumableType.WindShoes).Count.ToString();
    }

    public void OnSilentToggle(bool isSilent)
    {
        // Silent mode turns both sound and music off, and leaving it turns both on, whatever they
        // were before.
        Player.Settings.Sound = !isSilent;
        Player.Settings.Music = !isSilent;
    }

    IEnumerator UpdateLivesValues(Inventory inv)
    {
        while (true)
        {
            livesCountText.text = inv.Lives.AvailableLivesCount.ToString();
            string fullText = string.Empty;
            // Falls back to the literal text when the localization term is missing.
            if (!LocalizationManager.TryGetTermTranslation(livesFullTextLocId, out fullText))
            {
                fullText = "FULL";
            }
            livesTimerText.text = inv.Lives.IsFull ? fullText : inv.Lives.TimeToNextLifeString;
            yield return null;
        }
    }

    IEnumerator UpdateOpenedMissions()
	{
		// Counts down with unscaled time, so it also runs at a time scale of zero, and calls
		// GameScenario.Update once after one second.
		float timer = 1.0f;
		while (true)
		{
			yield return 0;
			timer -= Time.unscaledDeltaTime;
			if (timer <= 0)
			{
				GameScenario.Instance.Update();
				break;
			}
		}
	}

    /// <summary>
    /// Always returns the Play Games button object.
    /// </summary>
    public GameObject GameServiceConnectBtn
    {
        get { return gPGSBtn; }
    }

    public void OnGameServiceBtnClick()
    {
        // Signs in when not authenticated; otherwise opens achievements.
        if (!GameService.Instance.IsAuthenticated)
            GameService.Instance.Authenticate();
        else
            GameService.Instance.GoToAchievements();
    }
    #endregion
}
