/*
 * Drives the game through the same button handlers and timing a player meets, then checks the
 * saved PlayerPrefs values, label texts, shown objects and spawned creatures that result. Each
 * test seeds PlayerPrefs before calling Start, because values saved before Start show up in the
 * labels it fills. Later steps advance time with Wait or press handlers with Do, and read state
 * back through Saved, Label, Shown, In and the Coins and Rubies totals. NextDrop is checked
 * against the amount one drop adds: the rubies go 0, then +1, then +10, and the label then reads
 * 11.
 */
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>One test for each thing the game offers a player, run as a player runs it.</summary>
public class JobTests : GameTest
{
	/// <summary>
	/// With no saved balances, Start writes the first-run values (10 coins, 10 rubies, 0 diamonds)
	/// and the price tables. Seeding shark2 = 2 and shark8 = 1 makes Start place two objects named
	/// "2" in bg1Screen and one named "8" in bg2Screen, so a species number decides which area it
	/// returns to.
	/// </summary>
	[Fact]
	public void StartSavesFirstRunValuesFillsLabelsBringsBackTigersAndTicks ()
	{
		PlayerPrefs.SetInt ("shark2", 2);
		PlayerPrefs.SetInt ("shark8", 1);
		Start ();

		Assert.Equal ("10", Saved ("gameCoins"));
		Assert.Equal ("1250", Saved ("speciesCoinPrice3"));
		Assert.Equal ("25", Saved ("speciesBenifit2"));
		Assert.Equal ("180", Saved ("speciesDaimondPrice17"));
		Assert.Equal (new[] { "10", "10", "0", "0 Coins/Sec", "10" }, new[] { "gameCoinLabel", "gameRubiesLabel", "gameDiamondLabel", "gamePerSecondLabel", "gameEggCostLabel" }.Select (Label));
		// The music key is unset here, which gives the same pair as music = 0 in the music test:
		// musicoff shown and musicon hidden.
		Assert.False (Shown ("musicon"));
		Assert.True (Shown ("musicoff"));
		Assert.Equal (new[] { "2", "2" }, In ("bg1Screen").Select (g => g.name));
		Assert.Equal ("8", In ("bg2Screen").Single ().name);
		Assert.Equal (2, gm.myScriptObjectsShark2.Length);
		// adBufferTimer reaches 3 after three seconds, so it counts one per second from Start. The
		// interstitial rule in RuleTests needs it above 60.
		Wait (3);
		Assert.Equal (3, gm.adBufferTimer);
	}

	/// <summary>
	/// A single tiger of species 1 or 2 has dropped nothing by 1.2 s and one coin by 2.2 s, then
	/// one more by 4.2 s and by 7.2 s. There is no coin at 3.2 s, 5.2 s or 6.2 s, and each drop
	/// adds one coin.
	/// </summary>
	[Theory]
	[InlineData (1)]
	[InlineData (2)]
	public void TigerDropsCoinsOnTicksTwoAndFour (int species)
	{
		PlayerPrefs.SetInt ("shark" + species, 1);
		Start ();
		GameObject tiger = Find (species.ToString ());
		Wait (1.2f);
		Assert.Equal (10, Coins);
		Wait (1);
		Assert.Equal (11, Coins);
		Assert.Equal ("11", Label ("gameCoinLabel"));
		Assert.True (Shown ("poop[0]"));
		// The tiger's inner child is squashed to a y scale of 0.8 at the drop and is back to 1 a
		// tenth of a second later.
		Assert.Equal (0.8f, tiger.transform.GetChild (0).GetChild (0).localScale.y);
		Wait (0.1f);
		Assert.Equal (1f, tiger.transform.GetChild (0).GetChild (0).localScale.y);
		Wait (1);
		Assert.Equal (11, Coins);
		Wait (1);
		Assert.Equal (12, Coins);
		Wait (2);
		Assert.Equal (12, Coins);
		Wait (1);
		Assert.Equal (13, Coins);
	}

	/// <summary>
	/// A tap at 0.2 s, before the first timed drop, still pays one coin and counts one tap in
	/// FastFingers. A tap at 3.2 s in RuleTests pays nothing, so taps pay only in certain ticks.
	/// </summary>
	[Fact]
	public void TappingATigerCountsTheTapAndPaysInItsWindow ()
	{
		PlayerPrefs.SetInt ("shark1", 1);
		Start ();
		Wait (0.2f);
		Do ("1 sharkClick");
		Assert.Equal (11, Coins);
		Assert.True (Shown ("poop[0]"));
		Assert.Equal (1, PlayerPrefs.GetInt ("FastFingers"));
	}

	/// <summary>
	/// Egg quality 3 hatches alien "4". The egg takes the 10 starting rubies, so the total stays 0
	/// until a first drop of 1, and a drop of 10 then brings the label to 11.
	/// </summary>
	[Fact]
	public void AnAlienDropsRubiesOnItsScreen ()
	{
		PlayerPrefs.SetInt ("AlienEggQuality", 3);
		Start ();
		Show ("bgAlien1Screen");
		Do ("GameManager eggBtnClick");
		Wait (9.5f);
		Assert.Equal (0, Rubies);
		Assert.Equal (1, NextDrop (() => Rubies));
		Assert.Equal (10, NextDrop (() => Rubies));
		Assert.Equal ("11", Label ("gameRubiesLabel"));
	}

	/// <summary>
	/// With the default egg quality the alien is named "1", and tapping it 1.5 s after the egg pays
	/// one ruby.
	/// </summary>
	[Fact]
	public void TappingAnAlienPaysInItsWindow ()
	{
		Start ();
		Show ("bgAlien1Screen");
		Do ("GameManager eggBtnClick");
		Wait (1.5f);
		Do ("1 sharkAlienClick");
		Assert.Equal (1, Rubies);
		Assert.True (Shown ("poop[0]"));
	}

	/// <summary>
	/// MusicOff saves music = 1 and hides musicoff and the mainaud source. MusicOn saves 0 and
	/// shows them again.
	/// </summary>
	[Fact]
	public void MusicButtonsSaveTheSettingAndSwitchTheAudio ()
	{
		Start ();
		Do ("GameManager MusicOff");
		Assert.Equal (1, PlayerPrefs.GetInt ("music"));
		Assert.Equal (new[] { true, false, false }, new[] { "musicon", "musicoff", "mainaud" }.Select (Shown));
		Do ("GameManager MusicOn");
		Assert.Equal (0, PlayerPrefs.GetInt ("music"));
		Assert.Equal (new[] { false, true, true }, new[] { "musicon", "musicoff", "mainaud" }.Select (Shown));
		// The settings panel is opened by hand so that settingsClose has a shown panel to hide.
		Do ("settings SetActive true");
		Do ("GameManager settingsClose");
		Assert.False (Shown ("settings"));
	}

	/// <summary>
	/// Species n has stat row statNames[5 + n], filled from sharkstats(n - 1) and named only once
	/// shark{n}Popup is 1. Alien n has row statNames[26 + n], filled from alienstats(n - 1).
	/// Unrevealed rows show "?????" and 0, as species 2 and alien 11 do here.
	/// </summary>
	[Fact]
	public void StatsShowSavedCountsAndHideUnrevealedSpecies ()
	{
		PlayerPrefs.SetInt ("totalpurchased", 2);
		PlayerPrefs.SetInt ("shark1Popup", 1);
		PlayerPrefs.SetInt ("sharkstats0", 3);
		PlayerPrefs.SetInt ("alien12Popup", 1);
		PlayerPrefs.SetInt ("alienstats11", 4);
		Start ();
		Do ("GameManager statsClick");
		Assert.True (Shown ("stats"));
		Assert.False (Shown ("menu"));
		Assert.Equal (new[] { "Tigers Purchased", "2", "Baby Tiger", "3", "?????", "0" }, new[] { "statNames[5]", "statValues[5]", "statNames[6]", "statValues[6]", "statNames[7]", "statValues[7]" }.Select (Label));
		Assert.Equal (new[] { "Simbalien", "4", "?????" }, new[] { "statNames[38]", "statValues[38]", "statNames[37]" }.Select (Label));
		Do ("GameManager statsClose");
		Assert.False (Shown ("stats"));
	}

	/// <summary>
	/// Each achivement{n} flag set to 1 shows AchivementTick[n] and hides achivementLocks[n]. An
	/// unset flag, as for 1, does the reverse.
	/// </summary>
	[Fact]
	public void AchievementsShowTicksForEarnedOnesAndLocksForTheRest ()
	{
		PlayerPrefs.SetInt ("achivement0", 1);
		PlayerPrefs.SetInt ("achivement25", 1);
		Start ();
		Do ("GameManager achivementsClick");
		Assert.True (Shown ("achivements"));
		Assert.Equal (new[] { true, false, false, true, true, false }, new[] { "AchivementTick[0]", "achivementLocks[0]", "AchivementTick[1]", "achivementLocks[1]", "AchivementTick[25]", "achivementLocks[25]" }.Select (Shown));
		Do ("GameManager achivementsClose");
		Assert.False (Shown ("achivements"));
	}

	/// <summary>
	/// The diamond is credited only when the animation ends: it is still 0 saved at 0.9 s, and at 1
	/// s the animation is hidden and the label reads 1. The Diamond icon pulses to 1.05 and is back
	/// to 1 within 0.3 s, and IngameAudios[6] plays.
	/// </summary>
	[Fact]
	public void AchievementRewardPlaysTheAnimationThenGivesADiamond ()
	{
		Start ();
		Do ("AchivementPopupOkay SetActive true");
		Do ("GameManager AchivementPopupOkayClick");
		Assert.False (Shown ("AchivementPopupOkay"));
		Assert.True (Shown ("diamondAnimation"));
		Wait (0.9f);
		Assert.Equal ("0", Saved ("gameDaimond"));
		Wait (0.1f);
		Assert.False (Shown ("diamondAnimation"));
		Assert.Equal ("1", Label ("gameDiamondLabel"));
		Assert.Equal (1.05f, Find ("Diamond").transform.localScale.x);
		Wait (0.3f);
		Assert.Equal (1f, Find ("Diamond").transform.localScale.x);
		Assert.Contains ("sound: IngameAudios[6]", Output);
	}

	/// <summary>
	/// Row 3 shows the saved 1250 coin price shortened to 1.25K and a diamond price of 40. The hand
	/// hint appears 0.2 s after the first opening, and once dismissed, a second opening does not
	/// bring it back.
	/// </summary>
	[Fact]
	public void SpeciesShopFillsTheRowsAndShowsTheHintTheFirstTime ()
	{
		Start ();
		Do ("GameManager SpeciesClick");
		Assert.True (Shown ("speciesUpgradeOutfitShop"));
		Assert.True (Shown ("scrollSpecies"));
		Assert.False (Shown ("tabsActiveDeactive[0]"));
		Assert.Equal (new[] { "40", "1.25K", "- 0 purchased" }, new[] { "speciesDiamondLabel[3]", "speciesCoinLabel[3]", "speciesPurchasedLabel[3]" }.Select (Label));
		Wait (0.2f);
		Assert.True (Shown ("gamehandtutorialtopurchaseshark"));
		Do ("gamehandtutorialtopurchaseshark SetActive false");
		Do ("GameManager SpeciesClick");
		Wait (0.5f);
		Assert.False (Shown ("gamehandtutorialtopurchaseshark"));
	}

	/// <summary>
	/// Species 0 costs all 10 starting coins, adds 1 coin per second, and raises its price to 11.5
	/// (10 × 1.15). The buy is counted in totalpurchased, shark1 and boxcount, and the new tiger
	/// appears as "1" in bg1Screen.
	/// </summary>
	[Fact]
	public void BuyingATigerPaysForItAndPutsItInItsArea ()
	{
		Start ();
		Do ("GameManager speciesCoinClick 0");
		Assert.Equal (0, Coins);
		Assert.Equal ("1 Coins/Sec", Label ("gamePerSecondLabel"));
		Assert.Equal ("11.5", Saved ("speciesCoinPrice0"));
		Assert.Equal ("- 1 purchased", Label ("speciesPurchasedLabel[0]"));
		Assert.Equal (new[] { 1, 1, 1 }, new[] { "totalpurchased", "shark1", "boxcount" }.Select (PlayerPrefs.GetInt));
		Assert.Equal ("1", In ("bg1Screen").Single ().name);
		Assert.Single (gm.myScriptObjectsShark1);
		Assert.False (Shown ("storePopUp"));
	}

	/// <summary>
	/// A saved rate of 500 is paid once per second: 10 + 3 × 500 = 1510, shown as 1.51K.
	/// </summary>
	[Fact]
	public void PerSecondIncomeIsPaidEachSecond ()
	{
		PlayerPrefs.SetString ("gamePerSecondValue", "500");
		Start ();
		Wait (3);
		Assert.Equal (1510, Coins);
		Assert.Equal ("1.51K", Label ("gameCoinLabel"));
	}

	/// <summary>
	/// alienShopClick opens nothing while bgAlien1Screen is hidden. Upgrade row 10 asks 3K for 1
	/// -&gt; 2. Its tab button stays hidden here because alien6Popup is unset; RuleTests sets it to
	/// show the tab.
	/// </summary>
	[Fact]
	public void AlienShopAndUpgradeTabsSwitchPanels ()
	{
		Start ();
		Do ("GameManager alienShopClick");
		Assert.False (Shown ("speciesUpgradeOutfitShopAlien"));
		Show ("bgAlien1Screen");
		Do ("GameManager alienShopClick");
		Assert.Equal (new[] { true, true, false, true, false }, new[] { "speciesUpgradeOutfitShopAlien", "scrollShopAlien", "scrollUpgradeAlien", "AlientabsActiveDeactive[0]", "AlientabsActiveDeactive[1]" }.Select (Shown));
		Do ("GameManager alienUpgradeTabClick");
		Assert.Equal (new[] { false, true, true, false }, new[] { "scrollShopAlien", "scrollUpgradeAlien", "upgradeCoins[10]", "upgradeDaimond[10]" }.Select (Shown));
		Assert.Equal (new[] { "3K", "1 -> 2" }, new[] { "upgradeCoinLabel[10]", "upgradeDesplabel[10]" }.Select (Label));
		Assert.False (Shown ("alienUpgradeTab"));
		Do ("GameManager alienShopTabClick");
		Assert.True (Shown ("scrollShopAlien"));
		Do ("GameManager totalAllAlienClose");
		Assert.False (Shown ("speciesUpgradeOutfitShopAlien"));
	}

	/// <summary>
	/// The first egg quality level costs 3000 rubies, so 3500 leaves 500. Row 10 then asks 30K for
	/// 2 -&gt; 3, and the level it shows is one above the saved AlienEggQuality.
	/// </summary>
	[Fact]
	public void UpgradingEggQualitySpendsRubiesAndAdvancesTheRow ()
	{
		PlayerPrefs.SetString ("gameRubies", "3500");
		Start ();
		Do ("GameManager AlienEggQualityCoinsClick");
		Assert.Equal (500, Rubies);
		Assert.Equal (1, PlayerPrefs.GetInt ("AlienEggQuality"));
		Assert.Equal (new[] { "500", "30K", "2 -> 3" }, new[] { "gameRubiesLabel", "upgradeCoinLabel[10]", "upgradeDesplabel[10]" }.Select (Label));
		Assert.False (Shown ("storePopUp"));
	}

	/// <summary>
	/// The egg costs the 10 rubies and raises the next egg's price to 11. Within 0.2 s an
	/// eggAnimation clone sits in the screen. By 1.2 s it has become alien "1" with its AlienPoop1
	/// script, listed in gm.myScriptObjectsAlien1, and its first drop is one ruby.
	/// </summary>
	[Fact]
	public void BuyingAnEggSpendsRubiesAndItBurstsIntoAnAlienThatDrops ()
	{
		Start ();
		Show ("bgAlien1Screen");
		Do ("GameManager eggBtnClick");
		Assert.Equal ("0", Label ("gameRubiesLabel"));
		Wait (0.2f);
		Assert.Equal ("eggAnimation(Clone)", In ("bgAlien1Screen").Single ().name);
		Assert.Equal ("11", Label ("gameEggCostLabel"));
		Assert.Equal (new[] { 1, 1, 0 }, new[] { "totalEggs", "aliencount", "egg" }.Select (PlayerPrefs.GetInt));
		Wait (1);
		GameObject alien = In ("bgAlien1Screen").Single ();
		Assert.Equal ("1", alien.name);
		Assert.NotNull (alien.GetComponent<AlienPoop1> ());
		Assert.Single (gm.myScriptObjectsAlien1);
		Assert.Equal (1, NextDrop (() => Rubies));
	}

	/// <summary>
	/// Without IAP.testPaid, every store button, restore included, leaves the balances and the
	/// no-ads flag unchanged and leaves loadingPopUp hidden after each press. The purchase error is
	/// logged to Output.
	/// </summary>
	[Fact]
	public void PurchasesOnTheUnpaidStoreCreditNothing ()
	{
		Start ();
		string[] buttons = { "sharkdoublebalanceClick", "sharkdoublemoneypersecondClick", "Diamonds60Click", "Diamonds200Click", "Diamonds500Click", "Diamonds1200Click", "Diamonds3500Click", "KRubies300Click", "Rubies1MClick", "sharknoadsClick", "Restoreclick" };
		foreach (string button in buttons) {
			Do ("GameManager " + button);
			Assert.False (Shown ("loadingPopUp"));
		}
		Assert.Equal (new[] { "10", "10", "0", "0" }, new[] { "gameCoins", "gameRubies", "gameDaimond", "gamePerSecondValue" }.Select (Saved));
		Assert.Equal (0, PlayerPrefs.GetInt ("purchasednoadsSE"));
		Assert.Contains ("purchase error: no store here: not paid", Output);
	}

	/// <summary>
	/// Each press flips the area's flag between 1 and 0 and shows one sprite of its pair. Area 1
	/// uses NarwhalMagnetActivate with sprites 0 and 1, and area 2 uses BigNarwhalMagnetActivate
	/// with sprites 2 and 3.
	/// </summary>
	[Fact]
	public void MagnetToggleFlipsTheFlagAndSwapsTheSprites ()
	{
		Start ();
		Do ("GameManager activateDeactivateMagentBG1");
		Assert.Equal (1, PlayerPrefs.GetInt ("NarwhalMagnetActivate"));
		Assert.Equal (new[] { true, false }, new[] { "magentsUiSprites[0]", "magentsUiSprites[1]" }.Select (Shown));
		Do ("GameManager activateDeactivateMagentBG1");
		Assert.Equal (0, PlayerPrefs.GetInt ("NarwhalMagnetActivate"));
		Assert.Equal (new[] { false, true }, new[] { "magentsUiSprites[0]", "magentsUiSprites[1]" }.Select (Shown));
		Do ("GameManager activateDeactivateMagentBG2");
		Assert.Equal (1, PlayerPrefs.GetInt ("BigNarwhalMagnetActivate"));
		Assert.Equal (new[] { true, false }, new[] { "magentsUiSprites[2]", "magentsUiSprites[3]" }.Select (Shown));
	}

	/// <summary>
	/// The setup is two tigers of species 2, a magnet bought and switched on, and NarwhalMagnet at
	/// 3. No magnet exists at 2.5 s, but one does by 7.5 s.
	/// </summary>
	[Fact]
	public void AMagnetAppearsInTheAreaAfterItsTicks ()
	{
		PlayerPrefs.SetInt ("shark2", 2);
		PlayerPrefs.SetInt ("NarwhalMagnetfirstinstance", 1);
		PlayerPrefs.SetInt ("NarwhalMagnetActivate", 1);
		PlayerPrefs.SetInt ("NarwhalMagnet", 3);
		Start ();
		Wait (2.5f);
		Assert.DoesNotContain (In ("bg1Screen"), g => g.name == "magents[0](Clone)");
		Wait (5);
		Assert.Single (In ("bg1Screen"), g => g.name == "magents[0](Clone)");
	}

	/// <summary>
	/// Labels shorten large numbers (2500000 to 2.5M) and drop the fraction of small ones (132.25
	/// to 132).
	/// </summary>
	[Fact]
	public void LabelsShowNumbersShortened ()
	{
		PlayerPrefs.SetString ("gameCoins", "2500000");
		PlayerPrefs.SetString ("gameRubies", "132.25");
		Start ();
		Assert.Equal ("2.5M", Label ("gameCoinLabel"));
		Assert.Equal ("132", Label ("gameRubiesLabel"));
	}
}
