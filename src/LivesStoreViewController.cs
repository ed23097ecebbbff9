/*
 * Lives store screen that starts the free-life controller before the base store setup runs and
 * terminates it before the base teardown runs.
 */
using UnityEngine;

public class LivesStoreViewController : StoreViewController
{
	public FreeLifeController freeLifeCtrl;

	public override void ViewWillAppear()
	{
		freeLifeCtrl.Init();
		base.ViewWillAppear();
	}

	public override void ViewWillDisappear()
	{
		freeLifeCtrl.Terminate();
		base.ViewWillDisappear();
	}
}
