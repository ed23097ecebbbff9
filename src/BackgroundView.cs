/*
 * Selects a background by passing a Background enum value to the Animator's integer "background"
 * parameter, and Start applies the default.
 */
using UnityEngine;

public class BackgroundView : MonoBehaviour
{
	public Animator animationController;
	
	public Background defaultBackground;
	
	void Start ()
	{
		SetBackground(defaultBackground);
	}
	
	public void SetBackground(Background bg)
	{
		animationController.SetInteger("background", (int)bg);
	}
}
