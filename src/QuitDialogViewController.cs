/*
 * Quit confirmation: Return goes back one screen, Quit closes the application, and Back does
 * nothing.
 */
using UnityEngine;

public class QuitDialogViewController : UIViewController 
{
	public QuitDialogViewController()
	{
	}
	
	public void ReturnBtnOnClick()
	{
		this.navigationController.Back();
	}
	
	public void QuitBtnOnClick ()
	{
		Application.Quit();
	}
	
	public override void Back()
	{
	}
}
