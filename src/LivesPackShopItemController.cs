/*
 * Shop entry for a lives pack that refreshes every frame while initialized. It shows the lives
 * count and either a full label or the time to the next life, and hides the buy button when lives
 * are full.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using I2.Loc;

public class LivesPackShopItemController : ShopItemController
{
	public const string livesFullTextLocId = "livesFull";
	public const string timeToNextLifeLocId = "timeToNextLife";
	
	public Text timerText;
	public Text countText;
	
	public LivesPackShopItem LivesPackShopItem
	{
		get
		{
			return shopItem as LivesPackShopItem;
		}
	}
	
	public override void Init (Inventory inv)
	{
		base.Init(inv);
		// Started by name with the inventory argument so Terminate can stop it with the same name.
		StartCoroutine("UpdateLivesValues", inv);
	}
	
	public override void Terminate ()
	{
		StopCoroutine("UpdateLivesValues");
		base.Terminate();
	}
	
	protected override void UpdateValues(Inventory inv)
	{
		if (inv.Lives.IsFull)
		{
			buyButton.gameObject.SetActive(false);
		}
		else {
			buyButton.gameObject.SetActive(true);
		}
		
		countText.text = inv.Lives.AvailableLivesCount.ToString();
		
		string timeToNextLifeText =  string.Empty;
		// The result of this lookup is ignored, and only the full label gets a fallback.
		LocalizationManager.TryGetTermTranslation (timeToNextLifeLocId, out timeToNextLifeText);
		string fullText = string.Empty;
		if (!LocalizationManager.TryGetTermTranslation (livesFullTextLocId, out fullText))
		{
			fullText = "FULL!";
		}
		timerText.text = inv.Lives.IsFull ? fullText : (timeToNextLifeText + " " + inventory.Lives.TimeToNextLifeString);
	}
	
	private IEnumerator UpdateLivesValues(Inventory inv)
	{
		while (true)
		{
			UpdateValues(inv);
			// Yielding null resumes next frame, so the countdown text updates once per frame.
			yield return null;
		}
	}
}
