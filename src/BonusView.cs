/*
 * Fills a bar by bonus progress and hides the whole object when progress is zero or below.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusView : MonoBehaviour
{
	public Image progressBar;
	
	public void UpdateValue(float progress)
	{
		this.gameObject.SetActive(progress > 0);
		progressBar.fillAmount = progress;
	}
}
