/*
 * Plays the Show or Hide animator state for a small menu, depending on the flag.
 */
using UnityEngine;

public class SmallMenuView : MonoBehaviour 
{
    public Animator animationController;

	public void Show (bool show) 
	{
        if (show)
        {
            animationController.Play("Show");
        }
        else
        {
            animationController.Play("Hide");
        }
	}
}
