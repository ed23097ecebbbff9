/*
 * Shows the selected character on the start screen by enabling the view at the character type's
 * index and playing the show animation; Hide disables that same view and plays the hide animation.
 */
using UnityEngine;
public class StartScreenCharacterView : MonoBehaviour
{
	#region 字段
	public Animator animationController;
	public GameObject[] characterViews;
	/// <summary>
	/// Set by ShowCharacter; Hide needs it set first.
	/// </summary>
	GameObject currentCharacter;
	#endregion
	#region 方法
	public void ShowCharacter (CharacterType type)
	{
		currentCharacter = characterViews[(int)type];
		currentCharacter.SetActive(true);

		Debug.Log("Show " + type);
		animationController.Play("Show");
	}
	public void Hide()
	{
		currentCharacter.SetActive(false);
		animationController.Play("Hide");
	}
	#endregion
}
