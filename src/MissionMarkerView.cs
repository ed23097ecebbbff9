/*
 * Mission marker on the cube that shows its one-based number, picks a material by the mission's
 * rating and toggles the player photo. It passes a lock state to its Animator once that Animator
 * is enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class MissionMarkerView : MonoBehaviour
{
	public Animator animationCtrl;
	public int markerIndex;
	public Text missionNumText;
	
	public RawImage playerPhoto;
	public RawImage friendPhoto;
	public GameObject markerModel;
	public Material[] ratingMaterials;
	
	enum MarkerState
	{
		Locked = 0,
		Unlocked,
		JustUnlocked
	}
	
	/// <summary>
	/// Locked while the mission is locked, JustUnlocked when open but not completed, and Unlocked
	/// once completed.
	/// </summary>
	private MarkerState state;

	void Start ()
	{
		missionNumText.text = (markerIndex+1).ToString();
	}

	void OnEnable()
	{
		StartCoroutine (SetState());
	}

	/// <summary>
	/// Waits frame by frame until the Animator is enabled, then writes the state once and stops.
	/// </summary>
	IEnumerator SetState()
	{
		while (true)
		{
			yield return new WaitForEndOfFrame();
			if (animationCtrl.enabled)
			{
				animationCtrl.SetInteger("state", (int)state);
				break;
			}
		}
	}
	
	public void UpdateValues(Mission mission, bool isLast)
	{
		state = mission.IsUnlocked ? (mission.IsCompleted ? MarkerState.Unlocked : MarkerState.JustUnlocked) : MarkerState.Locked; 

		// Coroutines cannot start on an inactive object, so OnEnable applies the stored state once
		// the object becomes active.
		if (gameObject.activeInHierarchy && enabled)
		{
			StartCoroutine (SetState());
		}

		// Uncompleted missions use material 0, so the array needs one entry more than the highest
		// rating.
		markerModel.renderer.material = ratingMaterials[mission.IsCompleted ? mission.Data.Raiting : 0];
		// Shown on unlocked missions not yet completed, and on the last mission even once
		// completed.
		playerPhoto.gameObject.SetActive(mission.IsUnlocked && (!mission.IsCompleted || isLast));
		friendPhoto.gameObject.SetActive(false);
	}
}
