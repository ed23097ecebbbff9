/*
 * Loading overlay: StartLoading pushes itself and FinishLoading goes back one step, while the
 * empty Back keeps the back action from closing it.
 */
using UnityEngine;

public class LoadingViewController : UIViewController {

	#region 字段

	#endregion
	#region 方法
	public void StartLoading()
	{
		navigationController.Push(this);
	}

	public void FinishLoading()
	{
		navigationController.Back();
	}

	public override void Back()
	{

	}
	#endregion
}
