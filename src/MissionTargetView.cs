/*
 * Shows a mission's target score and target rating: ratings up to 3 light a single star image, and
 * above 3 a photo frame replaces the stars.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionTargetView : MonoBehaviour
{
	public Text targetScore;
	
	public GameObject starFrame;
	public Image[] starImages;
	
	public GameObject photoFrame;
	public RawImage photo;
	
	public void UpdateValues(Mission mission)
	{
		targetScore.text = mission.TargetScore.ToString();
		int rating = mission.TargetRating;

		if (rating > 3)
		{
			starFrame.SetActive(false);
			photoFrame.SetActive(true);
		}
		else {
			starFrame.SetActive(true);
			photoFrame.SetActive(false);

			for (int i = 0; i < starImages.Length; ++i)
			{
				// Only the image at rating minus one shows, e.g. rating 2 enables starImages[1],
				// and rating 0 or below shows none.
				starImages[i].enabled = i == rating-1;
			}
		}
	}
}
