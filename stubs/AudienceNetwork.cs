// Stand-in for the Audience Network interstitial (AudienceNetwork): no ad network here. LoadAd
// ends in the error callback with an error text, unless a test's own call sets testFills.
using System;
using UnityEngine;

namespace AudienceNetwork
{
	public class InterstitialAd
	{
		public static bool testFills;

		public Action InterstitialAdDidLoad, InterstitialAdWillLogImpression, InterstitialAdDidClick;
		public Action<string> InterstitialAdDidFailWithError;

		public InterstitialAd (string placementId)
		{
		}

		public void Register (GameObject gameObject)
		{
		}

		public void LoadAd ()
		{
			if (testFills)
				InterstitialAdDidLoad ();
			else
				InterstitialAdDidFailWithError ("no ad network here: no fill");
		}

		public void Show () => Console.WriteLine ("Audience Network: interstitial shown");
	}
}
