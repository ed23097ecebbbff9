using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns a horizontal ScrollRect to one of its evenly spaced pages.
/// </summary>
public class ScrollRectPages : MonoBehaviour
{
	public ScrollRect scrollRect;
	public int pagesCount = 1;
	public float animationTime = 0.3f;

	public void SetPage(int page)
	{
		SetPage(page, true);
	}

	public void SetPage(int page, bool animated)
	{
		StopCoroutine("TurnToPosition");
		float position = pagesCount > 1 ? Mathf.Clamp01((float)page / (pagesCount - 1)) : 0;
		// An inactive page view cannot run the animation, so it jumps to the page.
		if (animated && gameObject.activeInHierarchy)
		{
			StartCoroutine("TurnToPosition", position);
		}
		else
		{
			scrollRect.horizontalNormalizedPosition = position;
		}
	}

	IEnumerator TurnToPosition(float position)
	{
		float start = scrollRect.horizontalNormalizedPosition;
		for (float time = 0; time < animationTime; time += Time.unscaledDeltaTime)
		{
			scrollRect.horizontalNormalizedPosition = start + (position - start) * time / animationTime;
			yield return null;
		}
		scrollRect.horizontalNormalizedPosition = position;
	}
}
