/*
 * Save-me offer shown during a mission. Init picks the smallest pack that covers the required
 * count, binds it to the single shop item controller, shows the mission progress and pushes
 * itself. A successful receipt or GiveUp goes back and reports true or false to the callback. Back
 * does nothing, so the player has to choose one of the two.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class SaveMeViewController : StoreViewController
{
    public GameController gameController;
    public List<ConsumableShopItem> saveMeItems;
    public Image missionProgressBar;

    private Action<bool> completed;

    public void Init(int requiredCount, Action<bool> completed)
    {
        // Requires exactly one shop item controller; any other count throws before any state
        // changes.
        if (shopItemCtrls.Length != 1)
            throw new System.InvalidOperationException("SuggestedItemController can handle only one suggested item");

        this.completed = completed;

        ConsumableShopItem suggestItem = FindBestItem(requiredCount);
        
        ShopItemController shopItemCtrl = shopItemCtrls[0];
        shopItemCtrl.InitWithShopItem(suggestItem, Player.Inventory);

        shopItemCtrl.ReceiptReceived += OnReceiptHandler;

        missionProgressBar.fillAmount = gameController.MissionProgress;

        navigationController.Push(this);
    }

    void Finish(bool status)
    {
        ShopItemController shopItemCtrl = shopItemCtrls[0];
        shopItemCtrl.ReceiptReceived -= OnReceiptHandler;

        navigationController.Back();

        // The callback runs only after navigating back.
        completed(status);
    }

    /// <summary>
    /// Picks the smallest count that still meets the requirement: with packs of 1, 3 and 5 and a
    /// need of 2 it returns the 3 pack. Returns null if no pack is large enough; on a tie the first
    /// pack is kept.
    /// </summary>
    ConsumableShopItem FindBestItem(int requaredCount)
    {
        ConsumableShopItem bestItem = null;
        foreach (var item in saveMeItems)
        {
            if (item.count >= requaredCount)
            {
                if (bestItem == null || bestItem.count > item.count)
                {
                    bestItem = item;
                }
            }
        }

        return bestItem;
    }

    void OnReceiptHandler(Receipt r)
    {
        if (r.Status == Receipt.ReceiptStatus.Success)
        {
            Debug.Log(r.Status);
            Finish(true);
        }
    }

    public override void Back()
    {

    }

    public void GiveUp()
    {
        Finish(false);
    }
}
