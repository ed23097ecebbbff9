// Stand-ins for the phone plug-ins of the Prime31 set: analytics (FlurryAnalytics), the sign-in and
// achievements service (GPGManager, PlayGameServices) and the store page (EtceteraAndroid). Plain: they
// print what they are asked; sign-in signs the local player in at once.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class FlurryAnalytics
	{
		public static void logEvent(string eventName, bool isTimed)
		{
			Console.WriteLine("analytics: " + eventName);
		}
	}

	public static class GPGManager
	{
		public static event Action<string> authenticationSucceededEvent;

		internal static void RaiseAuthenticationSucceeded(string playerId)
		{
			if (authenticationSucceededEvent != null) authenticationSucceededEvent(playerId);
		}
	}

	public static class PlayGameServices
	{
		static bool signedIn;
		static readonly List<string> unlocked = new List<string>();

		public static void authenticate()
		{
			signedIn = true;
			Console.WriteLine("game services: signed in as the local player");
			GPGManager.RaiseAuthenticationSucceeded("local player");
		}

		public static bool isSignedIn()
		{
			return signedIn;
		}

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
		{
			if (!unlocked.Contains(achievementId)) unlocked.Add(achievementId);
		}

		public static void showAchievements()
		{
			Console.WriteLine("game services: achievements unlocked: " + (unlocked.Count == 0 ? "none" : string.Join(", ", unlocked)));
		}
	}

	public static class EtceteraAndroid
	{
		public static void openReviewPageInPlayStore(bool openAmazonAppStoreIfAvailable)
		{
			Console.WriteLine("store: review page opened");
		}
	}
}
