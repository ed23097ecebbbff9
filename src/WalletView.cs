/*
 * Writes the coin and clover balances from the inventory wallet into whichever of the two text
 * fields are assigned and skips any field that is missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class WalletView : MonoBehaviour 
{
	public Text coinsAmountText;
	public Text cloversAmountText;
	public void UpdateValues(Inventory inv)
	{
        if (coinsAmountText != null)
        {
		    coinsAmountText.text = inv.Wallet.CoinBalance.Amount.ToString();
        }
        if (cloversAmountText != null)
        {
		    cloversAmountText.text = inv.Wallet.CloverBalance.Amount.ToString();
        }
	}
}
