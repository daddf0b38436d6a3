// Stand-in for the ad service (UnityEngine.Advertisements): it holds a video ready and reports the
// result that it is set to, Finished unless a test sets another. No ad is shown.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static ShowResult result = ShowResult.Finished;
		public static bool IsReady(string placementId) => true;
		public static void Show(string placementId, ShowOptions options) => options.resultCallback?.Invoke(result);
	}
}
