/*
 * A store screen that starts the character selector when it appears and stops it before the base
 * store teardown runs when it disappears.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class CharactersViewController : StoreViewController
{
	public CharactersSelectController charactersCtrl;
	public override void ViewWillAppear()
	{
		base.ViewWillAppear();
		charactersCtrl.Init();
	}

	public override void ViewWillDisappear()
	{
		charactersCtrl.Terminate();
		base.ViewWillDisappear();
	}
}
