// Stand-in for the Prime31 plug-ins (AdMob, IAP): no ad network and no store here. AdMob has no
// interstitial ready, and the store answers unpaid: every purchase calls back (false, an error
// text) and a restore restores nothing. Only a test's own call may set testReady, testPaid or
// testOwned.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class AdMob
	{
		public static bool testReady;

		public static bool isInterstitialReady () => testReady;

		public static void displayInterstitial () => Console.WriteLine ("AdMob: interstitial shown");

		public static void destroyBanner () => Console.WriteLine ("AdMob: banner removed");
	}

	public static class IAP
	{
		public static bool testPaid;
		public static readonly List<string> testOwned = new List<string> ();

		public static void purchaseConsumableProduct (string productId, Action<bool, string> completion) => Answer (completion);

		public static void purchaseNonconsumableProduct (string productId, Action<bool, string> completion) => Answer (completion);

		/// <summary>Calls back once for each product owned.</summary>
		public static void restoreCompletedTransactions (Action<string> restored) => testOwned.ForEach (restored);

		static void Answer (Action<bool, string> completion) => completion (testPaid, testPaid ? "" : "no store here: not paid");
	}
}
