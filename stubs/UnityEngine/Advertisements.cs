// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements): always supported, ready once
// initialised; Show prints the placement it shows (null is the default one) and answers as if the
// video were watched to the end, unless a test sets another result.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished,
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		// What the next video answers; only a test sets another.
		public static ShowResult result = ShowResult.Finished;

		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId) { isInitialized = true; }

		public static bool IsReady(string placementId) { return isInitialized; }

		public static void Show(string placementId, ShowOptions options)
		{
			Console.WriteLine("Video shown: " + (placementId ?? "the default placement"));
			options.resultCallback(result);
		}
	}
}
