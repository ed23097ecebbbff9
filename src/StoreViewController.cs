/*
 * Base for store screens. On appearing it inits every shop item controller with the player
 * inventory and keeps the optional wallet view in step with inventory updates; on disappearing it
 * terminates the controllers and unsubscribes.
 */
using UnityEngine;

public class StoreViewController : UIViewController 
{
	#region 字段
	public WalletView walletView;
	public ShopItemController[] shopItemCtrls;
	#endregion
	#region 方法
	public override void ViewWillAppear ()
	{
        foreach (var ctrl in shopItemCtrls)
        {
            ctrl.Init(Player.Inventory);
        }

		Player.Inventory.onUpdated += UpdateValues;
        UpdateValues(Player.Inventory);

        base.ViewWillAppear();
	}

    public override void ViewWillDisappear()
	{
        foreach (var ctrl in shopItemCtrls)
        {
		    ctrl.Terminate();
        }

		Player.Inventory.onUpdated -= UpdateValues;

		base.ViewWillDisappear();
	}

	protected void UpdateValues(Inventory inv)
	{
		// Store screens without a wallet view leave walletView null.
		if (walletView != null)
		{
			walletView.UpdateValues(inv);
		}
	}
    #endregion
}
