/*
 * Stack-based screen navigation in which the top of history is the current screen. A non-dialog
 * push or any back hides the old screen first, and shows the new top only once the hidden one
 * raises viewDidDisappear. Dialogs appear at once over the previous screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UINavigationController : MonoBehaviour
{
	public UIViewController defaultViewController;
	
	public UIViewController current
	{
		get
		{
			// Throws on an empty history.
			return history.Peek ();
		}
	}
	
	public Stack<UIViewController> history = new Stack<UIViewController>();

	void Start()
	{
		if (defaultViewController != null)
		{
			Push (defaultViewController);
		}
	}
	
	public void Push (UIViewController viewController)
	{
		Push (viewController, null);
	}
	
	public void Push (UIViewController viewController, UIViewController target)
	{
		UIViewController prevVC = history.Count > 0 ? history.Peek () : null;	
		
		if (target != null)
		{
			// With a target, screens above it are popped, and if it is absent the whole history is
			// cleared before the push.
			while (history.Count > 0)
			{
				if (history.Peek() != target)
				{
					history.Pop();
				}
				else {
					break;
				}
			}
		}
		
		history.Push (viewController);
		
		// The previous screen is hidden even if the target loop above popped it.
		if (prevVC != null && !viewController.isDialog)
		{
			prevVC.viewDidDisappear += ShowCurrentCtrl;
			prevVC.HideView ();
		}
		else {
			viewController.ShowView ();
		}
	}
	
	public void Back(UIViewController target)
	{
		UIViewController current = history.Peek();
		// Does nothing when the target is not in history or is already current.
		if (!history.Contains(target) || current == target)
		{
			return;
		}
		while (true)
		{
			if (history.Peek() == target)
			{
				break;
			}
			else {
				history.Pop();
			}
		}
		
		current.viewDidDisappear += ShowCurrentCtrl;
		current.HideView ();
	}
	
	public void Back ()
	{
		if (history.Count == 0)
		{
			return;
		}
		
		UIViewController viewController = history.Pop ();
		viewController.viewDidDisappear += ShowCurrentCtrl;
		viewController.HideView ();
	}
	
	private void ShowCurrentCtrl (UIViewController ctrl)
	{
		// Each handler removes itself, so a later hide of the same screen does not show the top
		// again.
		ctrl.viewDidDisappear -= ShowCurrentCtrl;
		if (history.Count > 0 && history.Peek () != null)
		{
			history.Peek ().ShowView ();
		}
	}
	
	[ContextMenu("LogScreens")]
	public void LogScreens()
	{
		UIViewController[] viewControllers = history.ToArray();
		foreach (var viewController in viewControllers)
		{
			Debug.Log(viewController.name);
		}
	}
}
