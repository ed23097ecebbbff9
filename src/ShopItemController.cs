/*
 * Base for shop entries. Init fills title, description and icon, fetches the price, and keeps the
 * entry in sync by subscribing the subclass's UpdateValues to the inventory. Buying goes through
 * the shop item with a callback. A receipt with a shortage can offer a suggested item and retry;
 * otherwise the purchase sound plays, and every receipt is forwarded to ReceiptReceived. Terminate
 * unsubscribes from the inventory.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using System;

public abstract class ShopItemController : MonoBehaviour
{
	public ShopItem shopItem;
	public Text titleText;
	public Text descriptionText;
	public Image iconImage;
	public PriceView priceView;
	public Button buyButton;
	public AudioSource purchaseAudio;
	public LoadingViewController loadingViewController;
	
	public SuggestItemDialogViewController suggestedItemController;

	protected Inventory inventory;
	
	public Action<Receipt> ReceiptReceived;
	
	public bool DisplaySuggestedItem { get; set; }
	
	public void InitWithShopItem(ShopItem shopItem, Inventory inv)
	{
		this.shopItem = shopItem;
		Init(inv);
	}
	
	public virtual void Init (Inventory inv)
	{
		DisplaySuggestedItem = true;

		inventory = inv;
		
		// Unassigned labels and images test false as Unity objects and are skipped.
		if (titleText)
		{
			titleText.text = shopItem.Title;
		}
		
		if (descriptionText)
		{
			descriptionText.text = shopItem.Description;
		}
		
		if (iconImage)
		{
			iconImage.sprite = shopItem.icon;
		}
		
		UpdatePrice();
		
		// Subscribes once however often Init runs, then refreshes at once, so the view is current
		// before the first inventory change.
		inventory.onUpdated -= UpdateValues;
		inventory.onUpdated += UpdateValues;
		UpdateValues(inventory);
	}
	
	public virtual void Terminate ()
	{
		inventory.onUpdated -= UpdateValues;
	}
	
	protected abstract void UpdateValues(Inventory inv);
	
	public void OnBuyBtnPressed()
	{
		if (loadingViewController != null)
		{
			loadingViewController.StartLoading();
		}
		
		// The purchase uses the global player inventory, not the one passed to Init.
		shopItem.BeginBuy(Player.Inventory, OnReceipt);
	}
	
	protected virtual void OnReceipt(Receipt r)
	{
		if (loadingViewController != null)
		{
			loadingViewController.FinishLoading();
		}
		
		Debug.Log("Receipt error:" + r.ErrorMessage);
		
		if (r.Shortage != null)
		{
			if (DisplaySuggestedItem)
			{
				// After the suggested item succeeds, the same item is bought again with this
				// handler, so a new shortage repeats the offer.
				suggestedItemController.Init(r.Shortage, success => {
					if (success)
					{
						shopItem.BeginBuy(Player.Inventory, OnReceipt);
					}
				});
			}
		}
		else {
			purchaseAudio.PlayOneShot(shopItem.purchaseSound);
		}
		
		// Raised after handling, for both shortages and successes.
		if (ReceiptReceived != null)
		{
			ReceiptReceived(r);
		}
	}
	
	protected virtual void UpdatePrice()
	{
		priceView.SetLoadingState();
		// The buy button stays disabled until the price callback arrives, so no purchase starts
		// before a price is shown.
		buyButton.enabled = false;
		shopItem.GetPrice(price => {
			EnableBuyBtn(price);
		});
	}
	
	protected void EnableBuyBtn(Money price)
	{
		buyButton.enabled = true;
		priceView.SetPrice(price);
	}
}
