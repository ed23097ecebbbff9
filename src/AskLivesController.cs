/*
 * Hooks a button click to the private AskLives handler in Init, and Terminate removes every click
 * listener from that button.
 */
using UnityEngine;
using UnityEngine.UI;

public class AskLivesController : MonoBehaviour
{
	public Button askLivesBtn;
	
	public void Init()
	{
		askLivesBtn.onClick.AddListener(AskLives);
	}

	public void Terminate()
	{
		askLivesBtn.onClick.RemoveAllListeners();
	}
	
	private void AskLives()
	{
	}
}
