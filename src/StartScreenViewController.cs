/*
 * Start screen. On appearing it sets the forest background, shows the selected character, and
 * shows the game-service button only while the player is not signed in, updating it on each
 * authentication event until the screen disappears. Disappearing restores the space background and
 * hides the character. Back opens the quit dialog, and the game-service button starts sign-in.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartScreenViewController : UIViewController 
{
    public QuitDialogViewController quitDialog;
    public StartScreenCharacterView characterView;
    public BackgroundView backgroundView;
	public FBConnectViewController fbConnectController;

    public Button fbConnectBtn;

	/// <summary>
	/// Always returns the Play Games button.
	/// </summary>
	public Button GameServiceConnectBtn
    {
        get { return gPGSBtn; }
    }
    
	public Button gameCenterBtn;
	public Button gPGSBtn;

    void Start()
    {
    }

	public override void ViewWillAppear ()
	{
        backgroundView.SetBackground(Background.Forest);
        characterView.ShowCharacter(Player.Inventory.Characters.Selected.ItemType);
        UpdateGameServiceConnectBtnState(GameService.Instance);
        // The direct call sets the button for the current state and the subscription updates it on
        // later sign-ins; ViewWillDisappear removes the subscription.
        GameService.Instance.onAuthenticated += UpdateGameServiceConnectBtnState;
		base.ViewWillAppear ();
	}

	public override void ViewDidAppear ()
	{
		base.ViewDidAppear ();
	}

	public override void ViewWillDisappear ()
	{
        GameService.Instance.onAuthenticated -= UpdateGameServiceConnectBtnState;
        backgroundView.SetBackground(Background.Space);
        characterView.Hide();
		base.ViewWillDisappear ();
	}

    public void OnFacebookBtn()
    {
    }

    public void OnGameServiceBtn()
    {
        GameService.Instance.Authenticate();
    }

    private void UpdateGameServiceConnectBtnState(GameService gameService)
    {
        GameServiceConnectBtn.gameObject.SetActive(!gameService.IsAuthenticated);
    }

    public override void Back()
    {
        navigationController.Push(quitDialog);
    }
}
