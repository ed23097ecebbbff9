/*
 * Lights the first rating star images, e.g. rating 2 of three shows only stars one and two.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionStarsView : MonoBehaviour
{
	public Image[] starImages;
	
	public void UpdateValues(int rating)
	{
		for (int i = 0; i < starImages.Length; ++i)
		{
			starImages[i].enabled = (i + 1) <= rating;
		}
	}
}
