/*
 * Pass-through screen: once it has appeared it waits for the end of the frame and pushes
 * nextScreen, and the empty Back keeps the back action from leaving it.
 */
using UnityEngine;
using System.Collections;

public class TransitionScreenViewController : UIViewController 
{
	#region 字段
	public UIViewController nextScreen;
	#endregion
	#region 方法
	public override void ViewDidAppear()
	{
		StartCoroutine("NextScreen");
		base.ViewDidAppear();
	}
	IEnumerator NextScreen()
	{
		yield return new WaitForEndOfFrame();
		navigationController.Push(nextScreen);
	}
    public override void Back()
    {

    }
	#endregion
}
