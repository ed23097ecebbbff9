/*
 * Shows one episode. Its state panels, titles, descriptions, side number, icons and star counts
 * come from the episode and the scenario. Its mission buttons report a click as the matching
 * Mission through missionSelected. Button listeners exist only while the object is enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class EpisodeView : MonoBehaviour
{
	public Action<Mission> missionSelected;
	
	public GameObject unlockedView;
	public GameObject openedView;
	public GameObject availableView;
	public GameObject lockedView;
	
	public Text[] titleTexts;
	public Text availableDescriptionText;
	public Text lockedDescriptionText;
	public Text[] sideNumTexts;
	public Image[] episodeIcons;

	public Text[] requiredStarsTexts;
	public Text[] totalStarsTexts;
	
	public List<Button> missionBtns;

	Episode episode;

	void OnEnable ()
	{
		for (int i = 0; i < missionBtns.Count; ++i)
		{
			Button btn = missionBtns[i];
			// Copying to a local gives each lambda its own button, and the handler then finds the
			// mission by that button's index.
			btn.onClick.AddListener(() => MissionBtnOnClickHandler(btn));
		}
	}

	void OnDisable ()
	{
		foreach (var btn in missionBtns)
		{
			// Removes every listener on these buttons, including any added elsewhere.
			btn.onClick.RemoveAllListeners();
		}
	}
	
	public void UpdateValues(GameScenario gameScenario, Episode episode)
	{
		this.episode = episode;

		// Unlocked and Completed share one panel and each other state has its own, so exactly one
		// panel is active for these five states.
		unlockedView.SetActive(episode.State == EpisodeState.Unlocked || episode.State == EpisodeState.Completed);
		openedView.SetActive(episode.State == EpisodeState.Opened);
		availableView.SetActive(episode.State == EpisodeState.Available);
		lockedView.SetActive(episode.State == EpisodeState.Locked);

		foreach (var text in titleTexts)
		{
			text.text = episode.Config.Title;
		}
		
		lockedDescriptionText.text = episode.Config.LockedDescription;
		availableDescriptionText.text = episode.Config.AvailableDescription;
		
		// Episode numbers are zero-based, so the first episode shows as 1.
		string sideNumText = (gameScenario.GetEpisodeNum(episode)+1).ToString();
		foreach (var text in sideNumTexts)
		{
			text.text = sideNumText;
		}

		foreach (var image in episodeIcons)
		{
			image.sprite = episode.Config.icon;
		}
		
		foreach (var text in requiredStarsTexts)
		{
			text.text = episode.Config.starsToUnlock.ToString();
		}
		
		// These labels show the player's total stars from the scenario, not anything from this
		// episode.
		foreach (var text in totalStarsTexts)
		{
			text.text = gameScenario.StarsCount.ToString();
		}
		
		// Expects at least as many buttons as the episode has missions, and a disabled Button
		// component blocks clicks on locked missions.
		for (int i = 0; i < episode.Missions.Count; ++i)
		{
			missionBtns[i].enabled = episode.Missions[i].IsUnlocked;
		}
	}

	public void TestUnlock()
	{
		episode.Unlock ();
		GameScenario.Instance.Update ();
	}
	
	private void MissionBtnOnClickHandler (Button missionBtn)
	{
		// With no subscriber the click is ignored; otherwise the button's list index is the
		// mission index.
		if (missionSelected != null)
		{
			Mission mission = episode.Missions[missionBtns.IndexOf(missionBtn)];
			missionSelected(mission);
		}
	}
}
