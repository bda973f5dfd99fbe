/*
 * Checks the game's rules at their edges: how drop sizes combine, and when creatures pause or pay
 * on taps. It also covers which area and price a purchase uses, and when the store or full popups
 * open instead. The rest covers the order in which ad services are tried, paid and restored
 * purchases, and number shortening. Tests seed PlayerPrefs and the IAP, AdMob, InterstitialAd and
 * Advertisement test switches before or between handler calls. They then read balances, saved
 * keys, shown objects and the Output log.
 */
using System;
using System.Linq;
using AudienceNetwork;
using Prime31;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The rules, branches and error paths that the game rests on.</summary>
public class RuleTests : GameTest
{
	/// <summary>
	/// Double poop alone doubles the base drop of 1, and special food alone leaves it at 1. Both
	/// together give 4, not 2.
	/// </summary>
	[Theory]
	[InlineData (1, 0, 1)]
	[InlineData (0, 1, 2)]
	[InlineData (1, 1, 4)]
	public void DropsAreMultipliedByDoublePoopAndSpecialFoodTogether (int specialfood, int doublepoop, double drop)
	{
		PlayerPrefs.SetInt ("specialfood", specialfood);
		PlayerPrefs.SetInt ("doublepoop", doublepoop);
		PlayerPrefs.SetInt ("shark1", 1);
		Start ();
		Assert.Equal (drop, NextDrop (() => Coins));
	}

	/// <summary>
	/// While bg2Screen is shown, a bg1 tiger earns nothing for 10 s. Once that screen is hidden,
	/// the tiger pays again within 2.2 s without any tap.
	/// </summary>
	[Fact]
	public void ATigerPausesWhileAnotherScreenIsShownAndResumesOnItsOwn ()
	{
		PlayerPrefs.SetInt ("shark1", 1);
		Start ();
		Wait (2.2f);
		Assert.Equal (11, Coins);
		Do ("bg2Screen SetActive true");
		Wait (10);
		Assert.Equal (11, Coins);
		Do ("bg2Screen SetActive false");
		Wait (2.2f);
		Assert.Equal (12, Coins);
	}

	/// <summary>
	/// The tap at 3.2 s pays nothing, so coins stay 11. By the second tap a second later the coins
	/// have risen by 2 to 13. FastFingers counts both taps, including the one that paid nothing.
	/// </summary>
	[Fact]
	public void ATigerTapPaysNothingAtTickThreeAndTheSecondDropAtTickFour ()
	{
		PlayerPrefs.SetInt ("shark1", 1);
		Start ();
		Wait (3.2f);
		Do ("1 sharkClick");
		Assert.Equal (11, Coins);
		Wait (1);
		Do ("1 sharkClick");
		Assert.Equal (13, Coins);
		Assert.Equal (2, PlayerPrefs.GetInt ("FastFingers"));
	}

	/// <summary>
	/// Quality 3 hatches alien "4". After its first drop of 1, a tap a second later brings the
	/// total to 11, which is the 10-ruby second drop. While bgAlien2Screen is shown, the alien pays
	/// nothing for 30 s.
	/// </summary>
	[Fact]
	public void AnAlienTapAfterTheFirstDropGivesTheSecondAndOffItsScreenItPauses ()
	{
		PlayerPrefs.SetInt ("AlienEggQuality", 3);
		Start ();
		Show ("bgAlien1Screen");
		Do ("GameManager eggBtnClick");
		Wait (1.5f);
		Assert.Equal (1, NextDrop (() => Rubies));
		Wait (1);
		Do ("4 sharkAlienClick");
		Assert.Equal (11, Rubies);
		Do ("bgAlien2Screen SetActive true");
		Wait (30);
		Assert.Equal (11, Rubies);
	}

	/// <summary>
	/// Species 7 drops 100 then 100, and species 8 and 9 drop 100 then 1000. A tap then pays the
	/// second amount again, so species 8 ends at 10 + 100 + 1000 + 1000 = 2110.
	/// </summary>
	[Theory]
	[InlineData (7, 100, 100)]
	[InlineData (8, 100, 1000)]
	[InlineData (9, 100, 1000)]
	public void SecondAreaTigersPayTheirSpeciesCoins (int species, double first, double second)
	{
		PlayerPrefs.SetInt ("shark" + species, 1);
		Start ();
		Show ("bg2Screen");
		Assert.Equal (first, NextDrop (() => Coins));
		Assert.Equal (second, NextDrop (() => Coins));
		Do (species + " sharkClick");
		Assert.Equal (10 + first + second + second, Coins);
	}

	/// <summary>
	/// An alien placed by hand under bgAlien2Screen drops 10 then 100, ten times the first alien
	/// screen's 1 then 10.
	/// </summary>
	[Fact]
	public void AnAlienOfTheSecondAlienScreenPaysItsRubies ()
	{
		Start ();
		Show ("bgAlien2Screen");
		GameObject alien = UnityEngine.Object.Instantiate (Scene.Creature ("alien10", "AlienPoop10"), new Vector3 (), Quaternion.identity) as GameObject;
		alien.transform.parent = Find ("bgAlien2Screen").transform;
		Assert.Equal (10, NextDrop (() => Rubies));
		Assert.Equal (100, NextDrop (() => Rubies));
	}

	/// <summary>
	/// First-run defaults do not overwrite saved values: 1234 coins show as 1.23K and the price of
	/// 99 stays. music = 1 hides musicoff and mainaud at Start, as MusicOff does.
	/// </summary>
	[Fact]
	public void StartKeepsSavedValuesAndAppliesMusicOff ()
	{
		PlayerPrefs.SetString ("gameCoins", "1234");
		PlayerPrefs.SetString ("speciesCoinPrice0", "99");
		PlayerPrefs.SetInt ("music", 1);
		Start ();
		Assert.Equal ("1.23K", Label ("gameCoinLabel"));
		Assert.Equal ("99", Saved ("speciesCoinPrice0"));
		Assert.Equal (new[] { true, false, false }, new[] { "musicon", "musicoff", "mainaud" }.Select (Shown));
	}

	/// <summary>
	/// With enough coins, index 6 places species "7" in bg2Screen and index 12 places "13" in
	/// bg3Screen, even though boxcount is at 16. They are counted in boxcount1 and boxcount2. The
	/// rate added is 5^6 + 5^12, in line with index 0 adding 5^0 = 1.
	/// </summary>
	[Fact]
	public void EachSpeciesGoesToItsAreaAndAFullFirstAreaDoesNotBlockTheSecond ()
	{
		PlayerPrefs.SetString ("gameCoins", "100000000000");
		PlayerPrefs.SetInt ("boxcount", 16);
		Start ();
		Do ("GameManager speciesCoinClick 6");
		Do ("GameManager speciesCoinClick 12");
		Assert.Equal ("7", In ("bg2Screen").Single ().name);
		Assert.Equal ("13", In ("bg3Screen").Single ().name);
		Assert.Equal (new[] { 1, 1 }, new[] { "boxcount1", "boxcount2" }.Select (PlayerPrefs.GetInt));
		Assert.Empty (In ("bg1Screen"));
		Assert.Equal (15625 + 244140625, double.Parse (Saved ("gamePerSecondValue")));
	}

	[Fact]
	public void ShortCoinsOpenTheStoreAndAFullAreaShowsItsSprite ()
	{
		Start ();
		// Index 1 costs more than the 10 coins, so the store opens and nothing is bought.
		Do ("GameManager speciesCoinClick 1");
		Assert.True (Shown ("storePopUp"));
		Assert.Equal ("10", Saved ("gameCoins"));
		Assert.Equal (0, PlayerPrefs.GetInt ("totalpurchased"));
		Assert.Empty (In ("bg1Screen"));
		// For areas 0, 1 and 2 the loop fills boxcount, boxcount1 or boxcount2 to 16 and buys
		// index 0, 6 or 12. Each time the full popup shows only AreaFullpopupSprites[area], and no
		// coins are spent.
		for (int area = 0; area < 3; area++) {
			PlayerPrefs.SetInt (new[] { "boxcount", "boxcount1", "boxcount2" } [area], 16);
			Do ("GameManager speciesCoinClick " + area * 6);
			Assert.True (Shown ("NarwhalFullPopUp"));
			Assert.Equal (Enumerable.Range (0, 5).Select (i => i == area), Enumerable.Range (0, 5).Select (i => Shown ("AreaFullpopupSprites[" + i + "]")));
		}
		Assert.Equal ("10", Saved ("gameCoins"));
	}

	/// <summary>
	/// At saved level 3 the next level costs 40 diamonds (130 to 90) and the one after costs 80 (90
	/// to 10). AlienEggQuality is then 5, the row reads Max 6, and both price buttons are hidden.
	/// </summary>
	[Fact]
	public void EggQualityLevelsFourAndFiveCostDiamondsThenTheRowIsAtMax ()
	{
		PlayerPrefs.SetInt ("AlienEggQualityCoins", 3);
		PlayerPrefs.SetString ("gameDaimond", "130");
		Start ();
		Do ("GameManager AlienEggQualityCoinsClick");
		Assert.Equal (new[] { "90", "80", "5 -> 6" }, new[] { "gameDiamondLabel", "upgradeDiamondLabel[10]", "upgradeDesplabel[10]" }.Select (Label));
		Assert.True (Shown ("upgradeDaimond[10]"));
		Do ("GameManager AlienEggQualityCoinsClick");
		Assert.Equal (5, PlayerPrefs.GetInt ("AlienEggQuality"));
		Assert.Equal (new[] { "10", "Max 6" }, new[] { "gameDiamondLabel", "upgradeDesplabel[10]" }.Select (Label));
		Assert.False (Shown ("upgradeDaimond[10]"));
		Assert.False (Shown ("upgradeCoins[10]"));
	}

	/// <summary>
	/// At level 1, 5000 rubies do not cover the 30K price. At level 3, with no diamonds, the
	/// diamond price is not met either. Both cases open the store and change neither the balance
	/// nor the level.
	/// </summary>
	[Fact]
	public void ShortRubiesOrDiamondsForTheNextLevelOpenTheStore ()
	{
		PlayerPrefs.SetString ("gameRubies", "5000");
		PlayerPrefs.SetInt ("AlienEggQualityCoins", 1);
		PlayerPrefs.SetInt ("AlienEggQuality1", 1);
		Start ();
		Do ("GameManager AlienEggQualityCoinsClick");
		Assert.True (Shown ("storePopUp"));
		Assert.Equal (5000, Rubies);
		Do ("storePopUp SetActive false");
		PlayerPrefs.SetInt ("AlienEggQualityCoins", 3);
		Do ("GameManager AlienEggQualityCoinsClick");
		Assert.True (Shown ("storePopUp"));
		Assert.Equal (3, PlayerPrefs.GetInt ("AlienEggQualityCoins"));
	}

	/// <summary>
	/// Revealing alien 6 unlocks the upgrade tab. The notify icon shows after the first open and is
	/// hidden by the second.
	/// </summary>
	[Fact]
	public void TheUpgradeTabShowsOnceTheSixthAlienIsRevealed ()
	{
		PlayerPrefs.SetInt ("alien6Popup", 1);
		Start ();
		Do ("GameManager alienUpgradeClick");
		Assert.True (Shown ("alienUpgradeTab"));
		Assert.True (Shown ("AlienupgradeNotifyIcon"));
		Do ("GameManager alienUpgradeClick");
		Assert.False (Shown ("AlienupgradeNotifyIcon"));
	}

	/// <summary>
	/// Quality 2 hatches alien "3" with AlienPoop3. The second click, made while the egg is still
	/// falling, is ignored, so only 10 of the 100 rubies are spent.
	/// </summary>
	[Fact]
	public void AnEggGivesTheAlienOfTheEggQualityAndNoSecondEggWhileItFalls ()
	{
		PlayerPrefs.SetInt ("AlienEggQuality", 2);
		PlayerPrefs.SetString ("gameRubies", "100");
		Start ();
		Show ("bgAlien1Screen");
		Do ("GameManager eggBtnClick");
		Do ("GameManager eggBtnClick");
		Wait (1.5f);
		GameObject alien = In ("bgAlien1Screen").Single ();
		Assert.Equal ("3", alien.name);
		Assert.NotNull (alien.GetComponent<AlienPoop3> ());
		Assert.Single (gm.myScriptObjectsAlien3);
		Assert.Equal (90, Rubies);
	}

	/// <summary>
	/// Five rubies buy no egg and open no popup. A saved egg count of 16 opens the full popup with
	/// AreaFullpopupSprites[3], which is not one of the three tiger areas' sprites.
	/// </summary>
	[Fact]
	public void NoEggWithoutRubiesAndNonePastSixteenAliens ()
	{
		PlayerPrefs.SetString ("gameRubies", "5");
		Start ();
		Do ("GameManager eggBtnClick");
		Wait (0.5f);
		Assert.Equal (5, Rubies);
		Assert.Empty (In ("bgAlien1Screen"));
		Assert.False (Shown ("NarwhalFullPopUp"));
		PlayerPrefs.SetInt ("egg", 16);
		Do ("GameManager eggBtnClick");
		Assert.True (Shown ("NarwhalFullPopUp"));
		Assert.Equal (Enumerable.Range (0, 5).Select (i => i == 3), Enumerable.Range (0, 5).Select (i => Shown ("AreaFullpopupSprites[" + i + "]")));
	}

	/// <summary>
	/// The interstitial needs tutorial7, lockTabs and a buffer timer above 60. With nothing ready,
	/// an error is logged and the timer stays 61. Each later step readies a service earlier in the
	/// order AdMob, Audience Network, Unity Ads. The newly readied service is the one shown, and it
	/// resets the timer to 0, so AdMob wins over both others and Audience Network over Unity Ads.
	/// </summary>
	[Fact]
	public void TheInterstitialFallsBackFromAdMobToAudienceNetworkToUnityAds ()
	{
		PlayerPrefs.SetInt ("tutorial7", 1);
		PlayerPrefs.SetInt ("lockTabs", 1);
		Start ();
		Wait (61);
		Do ("GameManager SpeciesClick");
		Assert.Contains ("Interstitial ad failed to load with error", Output);
		Assert.Equal (61, gm.adBufferTimer);
		Advertisement.testReady.Add ("dailygifts");
		Do ("GameManager SpeciesClick");
		Assert.Contains ("Unity Ads: dailygifts shown", Output);
		Assert.Equal (0, gm.adBufferTimer);
		gm.adBufferTimer = 61;
		InterstitialAd.testFills = true;
		Do ("GameManager SpeciesClick");
		Assert.Contains ("Audience Network: interstitial shown", Output);
		Assert.Equal (0, gm.adBufferTimer);
		gm.adBufferTimer = 61;
		AdMob.testReady = true;
		Do ("GameManager SpeciesClick");
		Assert.Contains ("AdMob: interstitial shown", Output);
		Assert.Equal (0, gm.adBufferTimer);
	}

	/// <summary>
	/// A timer of exactly 60 shows nothing. Once purchasednoadsSE is 1, even 61 shows nothing,
	/// though AdMob is ready.
	/// </summary>
	[Fact]
	public void NoInterstitialOnceNoAdsIsBoughtOrWithinSixtySeconds ()
	{
		PlayerPrefs.SetInt ("tutorial7", 1);
		AdMob.testReady = true;
		Start ();
		gm.adBufferTimer = 60;
		Do ("GameManager SpeciesClick");
		PlayerPrefs.SetInt ("purchasednoadsSE", 1);
		gm.adBufferTimer = 61;
		Do ("GameManager SpeciesClick");
		Assert.DoesNotContain ("interstitial", Output);
	}

	/// <summary>
	/// With IAP.testPaid, each button credits its product. Doubling turns 10 coins into 20 and a
	/// rate of 3 into 6. Diamond packs add their count to 0, and ruby packs add 300000 or 1200000
	/// to the 10 starting rubies.
	/// </summary>
	[Theory]
	[InlineData ("sharkdoublebalanceClick", "gameCoins", "20")]
	[InlineData ("sharkdoublemoneypersecondClick", "gamePerSecondValue", "6")]
	[InlineData ("Diamonds60Click", "gameDaimond", "60")]
	[InlineData ("Diamonds200Click", "gameDaimond", "200")]
	[InlineData ("Diamonds500Click", "gameDaimond", "500")]
	[InlineData ("Diamonds1200Click", "gameDaimond", "1200")]
	[InlineData ("Diamonds3500Click", "gameDaimond", "3500")]
	[InlineData ("KRubies300Click", "gameRubies", "300010")]
	[InlineData ("Rubies1MClick", "gameRubies", "1200010")]
	public void APaidPurchaseCreditsItsProduct (string button, string key, string value)
	{
		PlayerPrefs.SetString ("gamePerSecondValue", "3");
		IAP.testPaid = true;
		Start ();
		Do ("GameManager " + button);
		Assert.Equal (value, Saved (key));
		Assert.False (Shown ("loadingPopUp"));
	}

	/// <summary>
	/// Restore finds the owned tigernoads product and sets purchasednoadsSE. A paid purchase sets
	/// it again and removes the AdMob banner.
	/// </summary>
	[Fact]
	public void BoughtOrRestoredNoAdsIsSavedAndTheBannerRemoved ()
	{
		Start ();
		IAP.testOwned.Add ("tigernoads");
		Do ("GameManager Restoreclick");
		Assert.Equal (1, PlayerPrefs.GetInt ("purchasednoadsSE"));
		PlayerPrefs.SetInt ("purchasednoadsSE", 0);
		IAP.testPaid = true;
		Do ("GameManager sharknoadsClick");
		Assert.Equal (1, PlayerPrefs.GetInt ("purchasednoadsSE"));
		Assert.Contains ("AdMob: banner removed", Output);
	}

	/// <summary>
	/// Each case breaks one magnet condition: not bought, switched off, or only one tiger of
	/// species 2. None of them yields a magnet within 5 s.
	/// </summary>
	[Theory]
	[InlineData ("NarwhalMagnetfirstinstance", 0, 2)]
	[InlineData ("NarwhalMagnetActivate", 0, 2)]
	[InlineData ("shark2", 1, 1)]
	public void NoMagnetUnlessBoughtOnAndTwoOfASpecies (string key, int value, int tigers)
	{
		PlayerPrefs.SetInt ("NarwhalMagnetfirstinstance", 1);
		PlayerPrefs.SetInt ("NarwhalMagnetActivate", 1);
		PlayerPrefs.SetInt ("NarwhalMagnet", 1);
		PlayerPrefs.SetInt ("shark2", tigers);
		PlayerPrefs.SetInt (key, value);
		Start ();
		Wait (5);
		Assert.DoesNotContain (In ("bg1Screen"), g => g.name == "magents[0](Clone)");
	}

	/// <summary>
	/// Calculations truncates rather than rounds, so 1999 becomes 1.99K, not 2K. 1000 loses its
	/// trailing zeros, and 5e15 goes no higher than T, becoming 5000T.
	/// </summary>
	[Theory]
	[InlineData ("1000", "1K")]
	[InlineData ("1999", "1.99K")]
	[InlineData ("5000000000000000", "5000T")]
	public void CalculationsShortensByThousandsWithTwoDecimalsAtMost (string stored, string shown)
	{
		Assert.Equal (shown, gm.Calculations (stored));
	}

	/// <summary>
	/// Text that is not a number throws FormatException instead of producing a label.
	/// </summary>
	[Fact]
	public void CalculationsRefusesTextThatIsNotANumber ()
	{
		Assert.Throws<FormatException> (() => gm.Calculations ("ten"));
	}
}
