/*
 * 3D cube menu with separate show/hide and rotation animators, where rotation is posed rather than
 * played by seeking a frozen clip to a 0..1 progress.
 */
using UnityEngine;

public class CubeMenu3DView : MonoBehaviour
{
	public Animator showAnimator;
	public Animator rotationAnimator;
	
	public MissionMarkerView[] markers;
	
	public void Show(float rotationProgress = 0)
	{
		showAnimator.gameObject.SetActive(true);
		showAnimator.Play("Show");
		SetRotation(rotationProgress);
	}
	
	public void Hide()
	{
		showAnimator.Play("Hide");
	}

	public void SetRotation(float progress)
	{
		// Zero speed holds the clip at the seeked frame, e.g. progress 0.5 keeps the cube at the
		// clip's midpoint.
		rotationAnimator.speed = 0.0f;
		rotationAnimator.Play("CubeRotation", 0, progress);
	}
}
