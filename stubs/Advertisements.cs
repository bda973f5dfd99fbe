// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad network here. No placement is ready
// unless a test's own call puts it in testReady; Show only writes a line.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public class ShowOptions
	{
	}

	public static class Advertisement
	{
		public static readonly HashSet<string> testReady = new HashSet<string> ();

		public static bool IsReady (string placementId) => testReady.Contains (placementId);

		public static void Show (string placementId, ShowOptions options) => Console.WriteLine ("Unity Ads: " + placementId + " shown");
	}
}
