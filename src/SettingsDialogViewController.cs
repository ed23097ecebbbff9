/*
 * Settings dialog whose toggles are inverted against the stored settings: a toggle that is on
 * means the feature is off, both when loading in ViewWillAppear and when writing in the handlers.
 * It also shows the full game version text.
 */
using Prime31;
using UnityEngine;
using UnityEngine.UI;

public class SettingsDialogViewController : UIViewController
{
    public Toggle soundToggle;
    public Toggle musicToggle;
    public Toggle pushToggle;
    public GameVersion gameVersion;
    public Text versionText;
	public FBConnectViewController fbConnectController;
	public Text fbDescriptionText;
	public string fbLogInDescription;
	public string fbLogOutDescription;

    public override void ViewWillAppear()
    {
        soundToggle.isOn = !Player.Settings.Sound;
        musicToggle.isOn = !Player.Settings.Music;
        pushToggle.isOn = !Player.Settings.Notifications;
        versionText.text = gameVersion.FullText;
        base.ViewWillAppear();
    }

    public override void ViewWillDisappear()
    {
        base.ViewWillDisappear();
    }

    /// <summary>
    /// The handlers read the toggle state instead of taking a parameter, so they fit a UI event
    /// with no arguments.
    /// </summary>
    public void OnSoundToggle()
    {
        Player.Settings.Sound = !soundToggle.isOn;
    }

    public void OnMusicToggle()
    {
        Player.Settings.Music = !musicToggle.isOn;
    }

    public void OnPushToggle()
    {
        Player.Settings.Notifications = !pushToggle.isOn;
    }

    public void OnPrivacyBtn()
    {
		// Opens the Play Store review page through the Etcetera Android plugin.
		EtceteraAndroid.openReviewPageInPlayStore(false);
    }
}
