/*
 * Offers a free life for watching a Unity Ads video. The button and its loading or available views
 * follow ad readiness, checked on Init and then every frame. A life is added only when the video
 * result is Finished.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class FreeLifeController : MonoBehaviour
{
	public Button freeLifeBtn;
	public GameObject loadingView;
	public GameObject availableView;
	
	#region Init
	public void Init()
	{
		UpdateFreeLifeBtnState();
	}

	public void Terminate()
	{
	}

	// The ad service raises no readiness event, so the state is polled while the store shows.
	void Update()
	{
		UpdateFreeLifeBtnState();
	}
	
	public void OnFreeLifeBtn()
	{
		// isReady(null) checks the default placement, so pressing while no ad is ready does
		// nothing.
		if (Advertisement.isReady(null))
		{
			ShowOptions options = new ShowOptions();
			// pause = true asks the ad SDK to pause the game while the video plays.
			options.pause = true;
			options.resultCallback = OnUnityVideoFinished;
			Advertisement.Show (null, options);
		}
	}
	
	private void OnAdColonyAvailabilityChanged(bool available, string zone_id)
	{
		UpdateFreeLifeBtnState();
	}
	
	private void OnUnityVideoFinished(ShowResult result)
	{
		Debug.Log("Unity FINISHED");
		// Skipped or failed videos give nothing.
		if (result == ShowResult.Finished)
		{
			Player.Inventory.Lives.AddLife();
		}
	}
	
	private void UpdateFreeLifeBtnState()
	{
		bool ready = Advertisement.isReady(null);
		freeLifeBtn.enabled = ready;
		loadingView.gameObject.SetActive(!ready);
		availableView.gameObject.SetActive(ready);
	}
	#endregion
}
