/*
 * Shows one task row. The config overload fills the description and award and hides the state
 * icon, while the runtime-task overload uses the full description and shows the icon for the
 * task's state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TaskView : MonoBehaviour 
{
	public Text descriptionText;
	public PriceView awardView;

	public Image stateImage;
	public List<Sprite> stateImages;

	public void SetTask(TaskConfig task)
	{
		descriptionText.text = task.Description;
        if (awardView != null)
        {
		    awardView.SetPrice(task.award);
        }

		if (stateImage != null)
        {
            stateImage.enabled = false;
        }
	}

	public void SetTask(Task task)
	{
		descriptionText.text = task.FullDescription;
		if (awardView != null)
		{
		    awardView.SetPrice(task.Award);
		}
		stateImage.enabled = true;
		// stateImages is indexed by the numeric value of the task state, so it needs one sprite
		// per state in enum order.
		stateImage.sprite = stateImages[(int)task.State];
	}
}
