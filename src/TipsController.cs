/*
 * Picks a random localized hint at Start, e.g. number 7 gives the term "Hint7", and leaves the
 * text unchanged if no translation exists.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class TipsController : MonoBehaviour
{
	public const string tipLocID = "Hint";

	public Text tipText = null;
	public int tipsCount = 32;

	void Start ()
	{
		// The remainder gives 0..tipsCount-1, and a tipsCount of zero makes it throw.
		int tipNum = Random.Range(0, int.MaxValue) % tipsCount;
		string translation = string.Empty;
		string tipLoc = string.Format("{0}{1}", tipLocID, tipNum.ToString());
		if (LocalizationManager.TryGetTermTranslation(tipLoc, out translation))
		{
			this.tipText.text = translation;
		}
	}
}
