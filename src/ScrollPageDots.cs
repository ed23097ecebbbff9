/*
 * Keeps the page dot toggles in step with a scroll rect by listening to its value changes while
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollPageDots : MonoBehaviour 
{
	public bool vertical;
	public ScrollRect scrollRect;
    public Toggle[] pageToggles;

	void OnEnable()
	{
		scrollRect.onValueChanged.AddListener(UpdateValues);
	}

	void OnDisable()
	{
		scrollRect.onValueChanged.RemoveListener(UpdateValues);
	}

	public void UpdateValues(Vector2 vec)
	{
		var position = vertical ? scrollRect.verticalNormalizedPosition : scrollRect.horizontalNormalizedPosition;
		position = Mathf.Clamp(position, 0f, 1f);
		// Maps the clamped position across the toggles: with three toggles, 0.6 gives round(2 ×
		// 0.6) = 1, the middle dot.
		var page = Mathf.RoundToInt((pageToggles.Length - 1) * position);
		pageToggles[page].isOn = true;
	}
}
