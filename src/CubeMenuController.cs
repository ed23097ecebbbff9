/*
 * Runs the episode cube screen. Init reads the GameScenario singleton, fills the episode views,
 * mission markers and star counts, shows the 3D cube at the scroll position and subscribes to
 * scenario and episode events. Scrolling the side pages turns the cube, and scenario events jump
 * to the affected page and refresh everything. A picked mission opens its description screen
 * through the navigation controller. Terminate drops the subscriptions made on the shared scenario
 * instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class CubeMenuController : MonoBehaviour
{
	public UINavigationController navigationController;
	public LevelDescriptionViewController levelDescriptionCtrl;
	
	public Text starsTexts;
	public Text totalStarsTexts;
	public ScrollRect cubeSideScroll;
	public ScrollRectPages cubeSideScrollPages;
	public CubeMenu3DView cubeMenu3DView;
	public EpisodeView[] episodeViews;
	public GameObject missionUnlockedVFXPrefab;
	public AudioClip missionUnlockedSFX; 
	
	private GameScenario gameScenario;

	#region Init
	public void Init()
	{
		gameScenario = GameScenario.Instance;
		
		UpdateValues(gameScenario);
		
		cubeMenu3DView.Show(Mathf.Clamp(cubeSideScroll.horizontalNormalizedPosition, 0, 1));
		cubeSideScroll.onValueChanged.AddListener(UpdateScroll);
		
		gameScenario.episodeStateUpdated += EpisodeStateUpdatedHandle;
		gameScenario.missionUnlocked += MissionUnlockedHandle;
		
		foreach (var ev in episodeViews)
		{
			ev.missionSelected += OnMissionSelected;
		}
	}
	
	private void EpisodeStateUpdatedHandle(GameScenario gs, Episode e)
	{
		// Only episodes that became available or opened move the pager, and other state changes
		// just refresh the views.
		if (e.State == EpisodeState.Available || e.State == EpisodeState.Opened)
		{
			cubeSideScrollPages.SetPage(gs.GetEpisodeNum(e));
		}
		
		UpdateValues(gs);
	}
	
	private void MissionUnlockedHandle(GameScenario gs, Episode e, Mission m)
	{
		cubeSideScrollPages.SetPage(gs.GetEpisodeNum(e));
		AudioSource.PlayClipAtPoint(missionUnlockedSFX, Vector3.zero);
		// The effect is parented to the marker of the unlocked mission and placed 0.2 units above
		// it with no extra rotation.
		GameObject vfx = (GameObject)Instantiate(missionUnlockedVFXPrefab);
		vfx.transform.parent = cubeMenu3DView.markers[gs.GetMissionNum(m)].gameObject.transform;
		vfx.transform.localPosition = Vector3.up * 0.2f;
		vfx.transform.localRotation = Quaternion.identity;
		
		UpdateValues(gs);
	}
	
	public void Terminate()
	{
		gameScenario.episodeStateUpdated -= EpisodeStateUpdatedHandle;
		gameScenario.missionUnlocked -= MissionUnlockedHandle;
		
		foreach (var ev in episodeViews)
		{
			ev.missionSelected -= OnMissionSelected;
		}
		
		cubeSideScroll.onValueChanged.RemoveListener(UpdateScroll);
		cubeMenu3DView.Hide();
	}
	
	/// <summary>
	/// Views are paired with data by index, episodeViews[i] with Episodes[i] and markers[i] with
	/// Missions[i], so neither array may be longer than its scenario list.
	/// </summary>
	private void UpdateValues(GameScenario gameScenario)
	{
		for (int i = 0; i < episodeViews.Length; ++i)
		{
			episodeViews[i].UpdateValues(gameScenario, gameScenario.Episodes[i]);
		}
		
		for (int i = 0; i < cubeMenu3DView.markers.Length; ++i)
		{
			Mission mission = gameScenario.Missions[i];
			bool isLast = gameScenario.IsLastMission(mission);
			cubeMenu3DView.markers[i].UpdateValues(mission, isLast);
		}
		starsTexts.text = gameScenario.StarsCount.ToString();
		totalStarsTexts.text = gameScenario.TotalStarsCount.ToString();
	}

	private void UpdateScroll(Vector2 vec)
	{
		cubeMenu3DView.SetRotation(Mathf.Clamp(cubeSideScroll.horizontalNormalizedPosition, 0, 1));
	}
	
	private void OnMissionSelected(Mission mission)
	{
		// The description controller gets the mission before it is pushed, so it already holds it
		// when shown.
		levelDescriptionCtrl.Init(mission);
		navigationController.Push(levelDescriptionCtrl);
	}
	#endregion
}
