/*
 * Scrubs a character-change animation by the horizontal scroll position, so dragging the list
 * moves the clip back and forth, and Init and Terminate play the show and hide clips.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharactersSelectController : MonoBehaviour
{
	public Animator charactersChangeAnimator;
	public Animator charactersAnimator;
	public ScrollRect charactersScroll;
	
	#region Init
	public void Init()
	{
		charactersAnimator.gameObject.SetActive(true);
		charactersAnimator.Play("Show");
		
		// Speed zero freezes the clip, so Play with a normalized time acts as a seek, here to the
		// current scroll position.
		charactersChangeAnimator.speed = 0.0f;
		charactersChangeAnimator.Play("CharactersChange", 0, charactersScroll.horizontalNormalizedPosition);
		
		charactersScroll.onValueChanged.AddListener(UpdateScroll);
	}
	
	public void Terminate()
	{
		charactersScroll.onValueChanged.RemoveListener(UpdateScroll);
		
		charactersAnimator.Play("Hide");
	}
	
	public void UpdateScroll(Vector2 vec)
	{
		// Elastic scrolling can push the position outside 0..1, so it is clamped to the clip's
		// valid normalized time.
		charactersChangeAnimator.Play("CharactersChange", 0, Mathf.Clamp(charactersScroll.horizontalNormalizedPosition, 0, 1));
	}
	#endregion
}
