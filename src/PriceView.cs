/*
 * Switches between a loading state and a price display. A price shows the currency icon when one
 * is assigned for its currency, else the currency code text, plus the amount text.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class PriceView : MonoBehaviour
{
	public GameObject loadingView;
	public GameObject priceView;
	public Image currencyIconView;
	public Text currencyCode;
	public Text amountText;
	
	/// <summary>
	/// Indexed by the numeric value of price.currency, and an empty slot makes that currency fall
	/// back to its code.
	/// </summary>
	public Sprite[] currencyIcons = new Sprite[3];
	
	public void SetLoadingState()
	{
		// The loading view is optional.
		if (loadingView != null)
		{
			loadingView.SetActive(true);
		}
		priceView.SetActive(false);
	}
	
	public void SetPrice(Money price)
	{
		if (loadingView != null)
		{
			loadingView.SetActive(false);
		}
		priceView.SetActive(true);

		var icon = currencyIcons[(int)price.currency];
		if (icon != null)
		{
			currencyIconView.sprite = icon;
			currencyIconView.gameObject.SetActive(true);
			currencyCode.gameObject.SetActive(false);
		}
		else {
			currencyIconView.gameObject.SetActive(false);
			currencyCode.gameObject.SetActive(true);
			currencyCode.text = price.currencyCode;
		}
		
		amountText.text = price.AmountText;
	}
}
