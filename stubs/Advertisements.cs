// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad network can be reached here, so no ad
// is ever ready and a show reports a failure.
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
		public static void Initialize (string gameId)
		{
		}

		public static bool IsReady ()
		{
			return false;
		}

		public static void Show (string placementId, ShowOptions options)
		{
			if (options != null && options.resultCallback != null) {
				options.resultCallback (ShowResult.Failed);
			}
		}
	}
}
