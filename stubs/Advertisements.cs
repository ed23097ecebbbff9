// Stand-in for the ad service plug-in (UnityEngine.Advertisements): plain. A video is always ready, and
// showing it reports it watched to the end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isReady(string zoneId)
		{
			return true;
		}

		public static void Show(string zoneId, ShowOptions options)
		{
			Console.WriteLine("ad: video shown and watched to the end");
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
