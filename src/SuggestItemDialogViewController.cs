/*
 * Offers a wallet top-up when the player lacks money. Init picks the cheapest suggested pack in
 * the same currency that covers the amount, binds it to the single shop item controller and pushes
 * itself. A receipt without a shortage finishes with true, and Back finishes with false. Finish
 * unsubscribes, calls the callback and then goes back.
 */
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class SuggestItemDialogViewController : StoreViewController
{
    public List<WalletShopItem> suggestedItems;

    WalletShopItem suggestedItem;
    Action<bool> completed;

    public void Init(Money wherewithal, Action<bool> completed)
    {
        // Throws before the callback is stored when there is not exactly one shop item controller.
        if (shopItemCtrls.Length != 1)
            throw new System.InvalidOperationException("SuggestedItemController can handle only one suggested item");

        this.completed = completed;

        WalletShopItem suggestItem = FindBestItem(wherewithal);
        // No pack covers the shortage: there is nothing to offer, so the offer is declined.
        if (suggestItem == null)
        {
            completed(false);
            return;
        }

        ShopItemController shopItemCtrl = shopItemCtrls[0];
        shopItemCtrl.InitWithShopItem(suggestItem, Player.Inventory);

        shopItemCtrl.ReceiptReceived += OnReceiptHandler;

        navigationController.Push(this);
        // After the push: appearing inits the item again, which turns suggestions back on.
        shopItemCtrl.DisplaySuggestedItem = false;
    }

    void Finish(bool status)
    {
        ShopItemController shopItemCtrl = shopItemCtrls[0];
        shopItemCtrl.ReceiptReceived -= OnReceiptHandler;

        // Unlike the save-me dialog, the callback here runs before navigating back.
        completed(status);
        navigationController.Back();
    }

    /// <summary>
    /// Only packs in the same currency with at least the needed amount qualify, and the smallest
    /// one wins: needing 120 coins from packs of 100, 250 and 500 picks 250.
    /// </summary>
    WalletShopItem FindBestItem(Money wherewithal)
    {
        WalletShopItem bestItem = null;
        foreach (var wsItem in suggestedItems)
        {
            if (wsItem.amount.currency == wherewithal.currency && wsItem.amount.amount >= wherewithal.amount)
            {
                if (bestItem == null || bestItem.amount.amount > wsItem.amount.amount)
                {
                    bestItem = wsItem;
                }
            }
        }

        return bestItem;
    }

    void OnReceiptHandler(Receipt r)
    {
        // A receipt that still reports a shortage leaves the dialog open.
        if (r.Shortage == null)
        {
            Finish(true);
        }
    }

    public void BackButtonHandler()
    {
        Back();
    }

    public override void Back()
    {
        Finish(false);
    }

    public override void ViewWillAppear()
    {
        // Refreshes the wallet before the base appearance runs, and the base refreshes it again
        // after initing the controllers.
        this.UpdateValues(Player.Inventory);
        base.ViewWillAppear();
    }
}
