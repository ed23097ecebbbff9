using System;
using UnityEngine;

/// <summary>
/// Base of every screen. ShowView activates the screen, then runs the appear steps; HideView runs the
/// disappear steps, deactivates the screen, then raises viewDidDisappear. The hardware back key calls
/// Back() of the navigation's top screen.
/// </summary>
public class UIViewController : MonoBehaviour
{
	public UINavigationController navigationController;
	public bool isDialog;
	public AudioSource audioSource;

	public Action<UIViewController> viewDidDisappear;

	private static int backKeyFrame;

	public bool IsVisible
	{
		get { return gameObject.activeSelf; }
	}

	public void ShowView()
	{
		// A screen that is still visible, such as the one under a closed dialog, stays as it is.
		if (IsVisible)
		{
			return;
		}
		gameObject.SetActive(true);
		ViewWillAppear();
		ViewDidAppear();
	}

	public void HideView()
	{
		ViewWillDisappear();
		ViewDidDisappear();
		gameObject.SetActive(false);
		if (viewDidDisappear != null)
		{
			viewDidDisappear(this);
		}
	}

	public virtual void ViewWillAppear()
	{
	}

	public virtual void ViewDidAppear()
	{
	}

	public virtual void ViewWillDisappear()
	{
	}

	public virtual void ViewDidDisappear()
	{
	}

	public virtual void Back()
	{
		navigationController.Back();
	}

	void Update()
	{
		// One Back per key release, though the screen it shows also sees the key in this frame.
		if (Input.GetKeyUp(KeyCode.Escape) && backKeyFrame != Time.frameCount && navigationController.current == this)
		{
			backKeyFrame = Time.frameCount;
			Back();
		}
	}
}
