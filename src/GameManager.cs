/*
 * Runs an idle game's economy, with every balance kept in PlayerPrefs as a string. Coins, rubies,
 * diamonds, per-second income and each species' price and benefit are parsed as doubles before use
 * and written back after. Start seeds first-run values, rebuilds the saved tigers in three areas,
 * and starts gameTick, which adds the per-second income to the coins once a second. A species buy
 * goes from speciesCoinClick to commonSharkCoin, which charges the price, raises the income and
 * the next price, spawns the prefab and updates the counters. sharkScripts then refreshes the
 * cached species scripts, and Calculations shortens every large number shown on a label.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
using Prime31;
using AudienceNetwork;
using UnityEngine.UI;

public partial class GameManager : MonoBehaviour {

	// Wired in the scene: screens, panels, buttons, popups and their sprites.
	public GameObject musicon, musicoff, mainaud, settings, stats, menu, achivements, speciesNotifyIcon;
	/// <summary>
	/// Species, upgrade, shop and outfit panels; SpeciesClick shows scrollSpecies and hides the
	/// other three scroll views.
	/// </summary>
	public GameObject speciesUpgradeOutfitShop, scrollSpecies, scrollUpgrade, scrollShop, scrollOutfit, scrollOutfitPreview;
	public GameObject speciesUpgradeOutfitShopTitans, speciesUpgradeOutfitShopAlien, gamehandspecieswaitclick, gamehandtutorialtopurchaseshark;
	/// <summary>
	/// storePopUp opens when coins fall short of a price, and NarwhalFullPopUp when an area holds
	/// 16 tigers. bg1Screen to bg3Screen are the parents of the three tiger areas.
	/// </summary>
	public GameObject storePopUp, NarwhalFullPopUp, bg1Screen, bg2Screen, bg3Screen, bg4Screen, titansScreen, bgAlien1Screen, bgAlien2Screen;
	public GameObject AchivementPopupOkay, diamondAnimation, Diamond, scrollUpgradeAlien, scrollShopAlien, alienUpgradeTab, AlienupgradeNotifyIcon, loadingPopUp;
	/// <summary>
	/// AchivementTick and achivementLocks are read at indexes 0–25, tabsActiveDeactive at 0–3 and
	/// AreaFullpopupSprites at 0–4, so the scene must fill at least that many entries.
	/// </summary>
	public GameObject[] AchivementTick, achivementLocks, tabsActiveDeactive, AreaFullpopupSprites, AlientabsActiveDeactive;
	public GameObject[] upgradeCoins, upgradeDaimond, magentsUiSprites;
	// Prefabs: one per tiger species, the three area magnets and the bought egg.
	public GameObject[] sharks, magents;
	public GameObject eggAnimation;

	/// <summary>
	/// Each label is written through Calculations, except gameEggCostLabel, which shows the stored
	/// string as it is.
	/// </summary>
	public Text gameCoinLabel, gameRubiesLabel, gameDiamondLabel, gamePerSecondLabel, gameEggCostLabel;
	/// <summary>
	/// The species arrays are indexed by the species buy index 0–17. statNames and statValues are
	/// written at 1, 2, 4–23 and 25–38.
	/// </summary>
	public Text[] statNames, statValues, speciesDiamondLabel, speciesCoinLabel, speciesPurchasedLabel, upgradeCoinLabel, upgradeDiamondLabel, upgradeDesplabel;

	public AudioSource audio;
	public AudioClip[] IngameAudios;
	/// <summary>
	/// Replaced by a new Audience Network request each time SpeciesClick falls back from AdMob.
	/// </summary>
	public InterstitialAd interstitialAd;

	// Seconds since the last interstitial, seconds towards each area's magnet and whether that magnet is out.
	public int adBufferTimer, MagnetTimerBG1, MagnetTimerBG2, MagnetTimerBG3, magnetCountBg1, magnetCountBg2, magnetCountBg3;
	public bool waitForBurst;

	// The species scripts found in the scene, refreshed by sharkScripts.
	public SharkPoop1[] myScriptObjectsShark1;
	public SharkPoop2[] myScriptObjectsShark2;
	public SharkPoop3[] myScriptObjectsShark3;
	public SharkPoop4[] myScriptObjectsShark4;
	public SharkPoop5[] myScriptObjectsShark5;
	public SharkPoop6[] myScriptObjectsShark6;
	public SharkPoop7[] myScriptObjectsShark7;
	public SharkPoop8[] myScriptObjectsShark8;
	public SharkPoop9[] myScriptObjectsShark9;
	public SharkPoop10[] myScriptObjectsShark10;
	public SharkPoop11[] myScriptObjectsShark11;
	public SharkPoop12[] myScriptObjectsShark12;
	public SharkPoop13[] myScriptObjectsShark13;
	public SharkPoop14[] myScriptObjectsShark14;
	public SharkPoop15[] myScriptObjectsShark15;
	public SharkPoop16[] myScriptObjectsShark16;
	public SharkPoop17[] myScriptObjectsShark17;
	public SharkPoop18[] myScriptObjectsShark18;
	/// <summary>
	/// Filled only by sharkScripts, just as the tiger arrays above are.
	/// </summary>
	public AlienPoop1[] myScriptObjectsAlien1;
	public AlienPoop2[] myScriptObjectsAlien2;
	public AlienPoop3[] myScriptObjectsAlien3;
	public AlienPoop4[] myScriptObjectsAlien4;
	public AlienPoop5[] myScriptObjectsAlien5;
	public AlienPoop6[] myScriptObjectsAlien6;
	public AlienPoop7[] myScriptObjectsAlien7;
	public AlienPoop8[] myScriptObjectsAlien8;
	public AlienPoop9[] myScriptObjectsAlien9;
	public AlienPoop10[] myScriptObjectsAlien10;
	public AlienPoop11[] myScriptObjectsAlien11;
	public AlienPoop12[] myScriptObjectsAlien12;

	/// <summary>
	/// Seeds defaults, sets music, fills the top labels, respawns the saved tigers and then starts
	/// the one-second tick. The defaults must be written first, because the labels and the tick
	/// parse these keys, and a missing key reads as an empty string that double.Parse rejects.
	/// </summary>
	void Start()
	{
		// First-run values, so that the first tiger and the first egg can be bought.
		if (!PlayerPrefs.HasKey ("gameCoins"))
			PlayerPrefs.SetString ("gameCoins", "10");
		// Rubies and coins both start at "10", which is exactly the first species' default price.
		if (!PlayerPrefs.HasKey ("gameRubies"))
			PlayerPrefs.SetString ("gameRubies", "10");
		// The diamond balance is stored under the key spelled "gameDaimond". The same spelling
		// appears in the price keys, so any new code has to match it.
		if (!PlayerPrefs.HasKey ("gameDaimond"))
			PlayerPrefs.SetString ("gameDaimond", "0");
		if (!PlayerPrefs.HasKey ("gamePerSecondValue"))
			PlayerPrefs.SetString ("gamePerSecondValue", "0");
		if (!PlayerPrefs.HasKey ("titanBonus"))
			PlayerPrefs.SetString ("titanBonus", "0");
		if (!PlayerPrefs.HasKey ("eggCost"))
			PlayerPrefs.SetString ("eggCost", "10");
		// Upgrade slot 10 gets its coin price, diamond price and description ("1 -> 2") on first
		// run, and the other upgrade keys get nothing here.
		if (!PlayerPrefs.HasKey ("upgradeCoinPrice10"))
			PlayerPrefs.SetString ("upgradeCoinPrice10", "3000");
		if (!PlayerPrefs.HasKey ("upgradeDaimondPrice10"))
			PlayerPrefs.SetString ("upgradeDaimondPrice10", "40");
		if (!PlayerPrefs.HasKey ("upgradeDesp10"))
			PlayerPrefs.SetString ("upgradeDesp10", "1 -> 2");
		// Species i costs 10·5^i coins and 10·(i+1) diamonds and adds 5^i coins per second. For i
		// = 0 that is 10 coins, 10 diamonds and +1/s. For i = 3 it is 1250 coins, 40 diamonds and
		// +125/s. Only missing keys are written, so prices already raised by buying are kept.
		for (int i = 0; i < 18; i++) {
			if (!PlayerPrefs.HasKey ("speciesCoinPrice" + i))
				PlayerPrefs.SetString ("speciesCoinPrice" + i, (10 * Math.Pow (5, i)).ToString ());
			if (!PlayerPrefs.HasKey ("speciesBenifit" + i))
				PlayerPrefs.SetString ("speciesBenifit" + i, Math.Pow (5, i).ToString ());
			if (!PlayerPrefs.HasKey ("speciesDaimondPrice" + i))
				PlayerPrefs.SetString ("speciesDaimondPrice" + i, (10 * (i + 1)).ToString ());
		}

		// "music" holds 0 for on and 1 for off. GetInt returns 0 for a missing key, so a fresh
		// install starts with music on.
		if (PlayerPrefs.GetInt ("music") == 0)
			MusicOn ();
		else
			MusicOff ();

		// Labels are filled from the saved strings after the defaults above, so they never read a
		// missing key.
		gameCoinLabel.text = Calculations (PlayerPrefs.GetString ("gameCoins"));
		gameRubiesLabel.text = Calculations (PlayerPrefs.GetString ("gameRubies"));
		gameDiamondLabel.text = Calculations (PlayerPrefs.GetString ("gameDaimond"));
		// With Atuna1 set to 1, the income label adds the titanBonus percentage, shown raw and not
		// shortened. The same two-way choice is repeated wherever the income changes.
		if (PlayerPrefs.GetInt ("Atuna1") == 1) {
			gamePerSecondLabel.text = Calculations(PlayerPrefs.GetString("gamePerSecondValue"))+" Coins/Sec + "+PlayerPrefs.GetString("titanBonus")+" %";
		} else {
			gamePerSecondLabel.text = Calculations(PlayerPrefs.GetString("gamePerSecondValue"))+" Coins/Sec";
		}
		// The egg cost is shown without Calculations, so a large value appears in full.
		gameEggCostLabel.text = PlayerPrefs.GetString ("eggCost");

		// The saved tigers come back into the area of their species, as commonSharkCoin places them.
		for (int n = 1; n <= 18; n++) {
			// "shark" + n holds how many of species n (1–18) the player owns, as incremented by
			// commonSharkCoin. For example, shark8 = 2 spawns two copies of sharks[7] into area 2.
			for (int k = 0; k < PlayerPrefs.GetInt ("shark" + n); k++) {
				GameObject newShark = Instantiate (sharks [n - 1], transform.position, Quaternion.identity) as GameObject;
				// Species 1–6 go to area 1, 7–12 to area 2 and 13–18 to area 3, the same split
				// commonSharkCoin uses for buy indexes 0–5, 6–11 and 12–17.
				newShark.transform.parent = n <= 6 ? bg1Screen.transform : n <= 12 ? bg2Screen.transform : bg3Screen.transform;
				// The scale is reset to 1 because parenting under a scaled screen would otherwise
				// change the tiger's size.
				newShark.transform.localScale = new Vector3 (1f, 1f, 1f);
				// Only area-1 tigers wait for tutorial4: until it is 1 they sit at the centre.
				// Other areas always get a random spot, with x from -215 to 229 and y from -130 to
				// 224, since Random.Range with ints excludes the maximum.
				if (n > 6 || PlayerPrefs.GetInt ("tutorial4") == 1) {
					newShark.transform.GetChild (0).localPosition = new Vector3 (UnityEngine.Random.Range (-215, 230), UnityEngine.Random.Range (-130, 225), 0);
				} else {
					newShark.transform.GetChild (0).localPosition = new Vector3 (0, 0, 0);
				}
				// The object and its first child are both named with the species number 1–18, one
				// more than the buy index.
				newShark.name = n.ToString ();
				newShark.transform.GetChild (0).name = n.ToString ();
			}
		}
		// Called after every saved tiger exists, so the cached arrays include them.
		sharkScripts ();

		// The first tick comes one second after Start and then one every second.
		InvokeRepeating ("gameTick", 1, 1);
	}

	/// <summary>
	/// Once a second: the per-second income is paid, the ad buffer counts on and the magnets are
	/// checked.
	/// </summary>
	void gameTick()
	{
		// Income is added as whole per-second steps. For example, coins "100" with income "25"
		// saves "125" and shows "125".
		double gameCoinValue = double.Parse (PlayerPrefs.GetString ("gameCoins")) + double.Parse (PlayerPrefs.GetString ("gamePerSecondValue"));
		PlayerPrefs.SetString ("gameCoins", gameCoinValue.ToString ());
		gameCoinLabel.text = Calculations (PlayerPrefs.GetString ("gameCoins"));
		// SpeciesClick shows an interstitial only once this counter passes 60, that is, after at
		// least 61 ticks since the last reset.
		adBufferTimer = adBufferTimer + 1;
		// Run after the coins are saved, one magnet check per area each second.
		magentBG1 ();
		magentBG2 ();
		magentBG3 ();
	}

	/// <summary>
	/// A species buy button: the species index 0–17.
	/// </summary>
	public void speciesCoinClick(int value)
	{
		commonSharkCoin (value);
	}

	/// <summary>
	/// The two buttons show the action available: with music on, the "on" button is hidden and the
	/// "off" button shown, and mainaud, the music object, is active.
	/// </summary>
	public void MusicOn()
	{
		PlayerPrefs.SetInt ("music", 0);
		musicon.SetActive (false);
		musicoff.SetActive (true);
		mainaud.SetActive (true);
	}
	public void MusicOff()
	{
		PlayerPrefs.SetInt ("music", 1);
		musicon.SetActive (true);
		musicoff.SetActive (false);
		mainaud.SetActive (false);
	}

	public void settingsClose()
	{
		settings.SetActive (false);
	}

	/// <summary>
	/// Opens the stats panel in place of the menu and fills it from counters saved elsewhere. Each
	/// species' name is shown only once its popup flag is 1; until then it reads "?????". Entries
	/// 0, 3 and 24 are not written here.
	/// </summary>
	public void statsClick()
	{
		stats.SetActive (true);
		menu.SetActive (false);
		// "totalrecreation" and "totalmerge" are read with GetInt, so a counter that was never
		// written shows 0.
		statNames [1].text = "Total Recreation";
		statValues [1].text = PlayerPrefs.GetInt ("totalrecreation").ToString ();
		statNames [2].text = "Total Merges Done";
		statValues [2].text = PlayerPrefs.GetInt ("totalmerge").ToString ();

		statNames [4].text = "Merges Done";
		statValues [4].text = PlayerPrefs.GetInt ("sharkmerge").ToString ();
		statNames [5].text = "Tigers Purchased";
		statValues [5].text = PlayerPrefs.GetInt ("totalpurchased").ToString ();

		//Species stats
		//1
		if (PlayerPrefs.GetInt ("shark1Popup") == 1)
			statNames [6].text = "Baby Tiger";
		else
			statNames [6].text = "?????";
		// Tiger species k (1–18) uses its popup flag "shark" + k + "Popup", the name slot 5 + k
		// and the count "sharkstats" + (k − 1). Here that is the flag shark1Popup, slot 6 and the
		// count sharkstats0.
		statValues [6].text = PlayerPrefs.GetInt ("sharkstats0").ToString ();
		//2
		if (PlayerPrefs.GetInt ("shark2Popup") == 1)
			statNames [7].text = "Tiger";
		else
			statNames [7].text = "?????";
		statValues [7].text = PlayerPrefs.GetInt ("sharkstats1").ToString ();
		//3
		if (PlayerPrefs.GetInt ("shark3Popup") == 1)
			statNames [8].text = "Sharekhaan";
		else
			statNames [8].text = "?????";
		statValues [8].text = PlayerPrefs.GetInt ("sharkstats2").ToString ();
		//4
		if (PlayerPrefs.GetInt ("shark4Popup") == 1)
			statNames [9].text = "Squriger";
		else
			statNames [9].text = "?????";
		statValues [9].text = PlayerPrefs.GetInt ("sharkstats3").ToString ();
		//5
		if (PlayerPrefs.GetInt ("shark5Popup") == 1)
			statNames [10].text = "Cat Hog";
		else
			statNames [10].text = "?????";
		statValues [10].text = PlayerPrefs.GetInt ("sharkstats4").ToString ();
		//6
		if (PlayerPrefs.GetInt ("shark6Popup") == 1)
			statNames [11].text = "Tiger Fly";
		else
			statNames [11].text = "?????";
		statValues [11].text = PlayerPrefs.GetInt ("sharkstats5").ToString ();
		//7
		if (PlayerPrefs.GetInt ("shark7Popup") == 1)
			statNames [12].text = "Triger";
		else
			statNames [12].text = "?????";
		statValues [12].text = PlayerPrefs.GetInt ("sharkstats6").ToString ();
		//8
		if (PlayerPrefs.GetInt ("shark8Popup") == 1)
			statNames [13].text = "Tino";
		else
			statNames [13].text = "?????";
		statValues [13].text = PlayerPrefs.GetInt ("sharkstats7").ToString ();
		//9
		if (PlayerPrefs.GetInt ("shark9Popup") == 1)
			statNames [14].text = "Buliger";
		else
			statNames [14].text = "?????";
		statValues [14].text = PlayerPrefs.GetInt ("sharkstats8").ToString ();
		//10
		if (PlayerPrefs.GetInt ("shark10Popup") == 1)
			statNames [15].text = "Tigermon";
		else
			statNames [15].text = "?????";
		statValues [15].text = PlayerPrefs.GetInt ("sharkstats9").ToString ();
		//11
		if (PlayerPrefs.GetInt ("shark11Popup") == 1)
			statNames [16].text = "Biger";
		else
			statNames [16].text = "?????";
		statValues [16].text = PlayerPrefs.GetInt ("sharkstats10").ToString ();
		//12
		if (PlayerPrefs.GetInt ("shark12Popup") == 1)
			statNames [17].text = "Liger";
		else
			statNames [17].text = "?????";
		statValues [17].text = PlayerPrefs.GetInt ("sharkstats11").ToString ();
		//13
		if (PlayerPrefs.GetInt ("shark13Popup") == 1)
			statNames [18].text = "Uniger";
		else
			statNames [18].text = "?????";
		statValues [18].text = PlayerPrefs.GetInt ("sharkstats12").ToString ();
		//14
		if (PlayerPrefs.GetInt ("shark14Popup") == 1)
			statNames [19].text = "Teal";
		else
			statNames [19].text = "?????";
		statValues [19].text = PlayerPrefs.GetInt ("sharkstats13").ToString ();
		//15
		if (PlayerPrefs.GetInt ("shark15Popup") == 1)
			statNames [20].text = "Slither";
		else
			statNames [20].text = "?????";
		statValues [20].text = PlayerPrefs.GetInt ("sharkstats14").ToString ();
		//16
		if (PlayerPrefs.GetInt ("shark16Popup") == 1)
			statNames [21].text = "Tigerion";
		else
			statNames [21].text = "?????";
		statValues [21].text = PlayerPrefs.GetInt ("sharkstats15").ToString ();
		//17
		if (PlayerPrefs.GetInt ("shark17Popup") == 1)
			statNames [22].text = "Stinger";
		else
			statNames [22].text = "?????";
		statValues [22].text = PlayerPrefs.GetInt ("sharkstats16").ToString ();
		//18
		if (PlayerPrefs.GetInt ("shark18Popup") == 1)
			statNames [23].text = "Tragon";
		else
			statNames [23].text = "?????";
		statValues [23].text = PlayerPrefs.GetInt ("sharkstats17").ToString ();

		// Alien rows start at 27: alien species k (1–12) uses the flag "alien" + k + "Popup", the
		// slot 26 + k and the count "alienstats" + (k − 1).
		statNames [25].text = "Abducted Tigers";
		statValues [25].text = PlayerPrefs.GetInt ("totalAbducted").ToString ();
		statNames [26].text = "Alien Egg Purchased";
		statValues [26].text = PlayerPrefs.GetInt ("totalEggs").ToString ();

		if (PlayerPrefs.GetInt ("alien1Popup") == 1)
			statNames [27].text = "Alien Baby Tiger";
		else
			statNames [27].text = "?????";
		statValues [27].text = PlayerPrefs.GetInt ("alienstats0").ToString ();

		if (PlayerPrefs.GetInt ("alien2Popup") == 1)
			statNames [28].text = "Alien Tiger";
		else
			statNames [28].text = "?????";
		statValues [28].text = PlayerPrefs.GetInt ("alienstats1").ToString ();

		if (PlayerPrefs.GetInt ("alien3Popup") == 1)
			statNames [29].text = "Alien Sharekhaan";
		else
			statNames [29].text = "?????";
		statValues [29].text = PlayerPrefs.GetInt ("alienstats2").ToString ();

		if (PlayerPrefs.GetInt ("alien4Popup") == 1)
			statNames [30].text = "Hacy";
		else
			statNames [30].text = "?????";
		statValues [30].text = PlayerPrefs.GetInt ("alienstats3").ToString ();

		if (PlayerPrefs.GetInt ("alien5Popup") == 1)
			statNames [31].text = "Tolheh";
		else
			statNames [31].text = "?????";
		statValues [31].text = PlayerPrefs.GetInt ("alienstats4").ToString ();
		//6
		if (PlayerPrefs.GetInt ("alien6Popup") == 1)
			statNames [32].text = "Zrard";
		else
			statNames [32].text = "?????";
		statValues [32].text = PlayerPrefs.GetInt ("alienstats5").ToString ();
		//7
		if (PlayerPrefs.GetInt ("alien7Popup") == 1)
			statNames [33].text = "Ukie";
		else
			statNames [33].text = "?????";
		statValues [33].text = PlayerPrefs.GetInt ("alienstats6").ToString ();
		//8
		if (PlayerPrefs.GetInt ("alien8Popup") == 1)
			statNames [34].text = "Cueth";
		else
			statNames [34].text = "?????";
		statValues [34].text = PlayerPrefs.GetInt ("alienstats7").ToString ();
		//9
		if (PlayerPrefs.GetInt ("alien9Popup") == 1)
			statNames [35].text = "Fitsbue";
		else
			statNames [35].text = "?????";
		statValues [35].text = PlayerPrefs.GetInt ("alienstats8").ToString ();
		//10
		if (PlayerPrefs.GetInt ("alien10Popup") == 1)
			statNames [36].text = "Crub";
		else
			statNames [36].text = "?????";
		statValues [36].text = PlayerPrefs.GetInt ("alienstats9").ToString ();
		//11
		if (PlayerPrefs.GetInt ("alien11Popup") == 1)
			statNames [37].text = "Statar";
		else
			statNames [37].text = "?????";
		statValues [37].text = PlayerPrefs.GetInt ("alienstats10").ToString ();
		//12
		if (PlayerPrefs.GetInt ("alien12Popup") == 1)
			statNames [38].text = "Simbalien";
		else
			statNames [38].text = "?????";
		statValues [38].text = PlayerPrefs.GetInt ("alienstats11").ToString ();


	}

	public void statsClose()
	{
		stats.SetActive (false);
	}

	/// <summary>
	/// Opens the achievement panel in place of the menu. Achievement i is shown as earned (tick on,
	/// lock off) only when "achivement" + i is 1, and as locked otherwise, for i = 0 to 25.
	/// </summary>
	public void achivementsClick()
	{
		achivements.SetActive (true);
		menu.SetActive (false);

		for(int i=0; i<26; i++)
		{
			if (PlayerPrefs.GetInt ("achivement" + i) == 1) {
				AchivementTick [i].SetActive (true);
				achivementLocks [i].SetActive (false);
			}
			else {
				AchivementTick [i].SetActive (false);
				achivementLocks [i].SetActive (true);
			}

		}
	}

	public void achivementsClose()
	{
		achivements.SetActive (false);
	}


	/// <summary>
	/// Opens the species tab of the shop. Opening is allowed when lockTabs is 0 or tutorial7 is 1,
	/// and only the tutorial7 path can trigger an interstitial.
	/// </summary>
	public void SpeciesClick()
	{
		// This block and the tutorial7 block below are checked separately. When lockTabs is 0 and
		// tutorial7 is 1, both run and the labels are filled twice; menuclickCount rises once.
		if (PlayerPrefs.GetInt ("lockTabs") == 0) {
			speciesNotifyIcon.SetActive (false);
			speciesUpgradeOutfitShop.SetActive (true);
			scrollSpecies.SetActive (true);
			scrollUpgrade.SetActive (false);
			scrollShop.SetActive (false);
			scrollOutfit.SetActive (false);
		
			// Entry 0 is hidden and entries 1–3 are shown, which marks the species tab as the
			// active one among the four.
			tabsActiveDeactive [0].SetActive (false);
			tabsActiveDeactive [1].SetActive (true);
			tabsActiveDeactive [2].SetActive (true);
			tabsActiveDeactive [3].SetActive (true);

			scrollOutfitPreview.SetActive (false);

			speciesUpgradeOutfitShopTitans.SetActive (false);
			speciesUpgradeOutfitShopAlien.SetActive (false);

			gamehandspecieswaitclick.SetActive (false);

			// Prices are refreshed from PlayerPrefs on each open, so raises made by
			// commonSharkCoin show up. Diamond prices appear raw and coin prices shortened.
			for (int i = 0; i < 18; i++) {
				speciesDiamondLabel [i].text = PlayerPrefs.GetString ("speciesDaimondPrice" + i);
				speciesCoinLabel [i].text = Calculations (PlayerPrefs.GetString ("speciesCoinPrice" + i));
				speciesPurchasedLabel [i].text = "- " + PlayerPrefs.GetInt ("speciesPurchased" + i).ToString () + " purchased";
			}
			// The hint hand for buying a tiger appears 0.2 s after the first open only; tutorial2
			// is set at once so later opens skip it.
			if (PlayerPrefs.GetInt ("tutorial2") == 0) {
				StartCoroutine (tutorialtopurchaseshark (0.2f));
				PlayerPrefs.SetInt ("tutorial2", 1);
			}
			PlayerPrefs.SetInt ("menuclickCount", PlayerPrefs.GetInt ("menuclickCount") + 1);
		}
		if(PlayerPrefs.GetInt("tutorial7")==1)
		{
			speciesNotifyIcon.SetActive (false);
			speciesUpgradeOutfitShop.SetActive (true);
			scrollSpecies.SetActive (true);
			scrollUpgrade.SetActive (false);
			scrollShop.SetActive (false);
			scrollOutfit.SetActive (false);
			tabsActiveDeactive [0].SetActive (false);
			tabsActiveDeactive [1].SetActive (true);
			tabsActiveDeactive [2].SetActive (true);
			tabsActiveDeactive [3].SetActive (true);

			scrollOutfitPreview.SetActive (false);

			speciesUpgradeOutfitShopTitans.SetActive (false);
			speciesUpgradeOutfitShopAlien.SetActive (false);

			gamehandspecieswaitclick.SetActive (false);

			for (int i = 0; i < 18; i++) {
				speciesDiamondLabel [i].text = PlayerPrefs.GetString ("speciesDaimondPrice" + i);
				speciesCoinLabel [i].text = Calculations (PlayerPrefs.GetString ("speciesCoinPrice" + i));
				speciesPurchasedLabel [i].text = "- " + PlayerPrefs.GetInt ("speciesPurchased" + i).ToString () + " purchased";
			}

			// Counts the click here only when the lockTabs block above did not, so one open never
			// adds two.
			if (PlayerPrefs.GetInt ("lockTabs") != 0)
				PlayerPrefs.SetInt ("menuclickCount", PlayerPrefs.GetInt ("menuclickCount") + 1);


			//admob full
			if (PlayerPrefs.GetInt ("purchasednoadsSE") == 0) {
				// An ad is tried only without the no-ads purchase and only after more than 60
				// seconds since the last ad shown.
				if (adBufferTimer > 60) {

					// AdMob is used first if an interstitial is already loaded, and the buffer
					// restarts only when one is shown.
					if (AdMob.isInterstitialReady ()) {
						AdMob.displayInterstitial ();
						adBufferTimer = 0;
					} else {
						// Otherwise an Audience Network interstitial is requested. The callbacks
						// below decide what is shown, so the buffer is reset only if something
						// actually displays.
						interstitialAd = new InterstitialAd("YOUR_PLACEMENT_ID");
						interstitialAd.Register(this.gameObject);

						// Shows the ad as soon as it loads and restarts the 60-second buffer.
						interstitialAd.InterstitialAdDidLoad = delegate() {
							Debug.Log("Interstitial ad loaded.");
							interstitialAd.Show();
							adBufferTimer = 0;
						};

						// On a load error, a Unity Ads video under the "dailygifts" placement is
						// shown instead, and the timer resets only if that placement is ready.
						interstitialAd.InterstitialAdDidFailWithError = delegate(string error) {
							Debug.Log("Interstitial ad failed to load with error: " + error);
							if (Advertisement.IsReady ("dailygifts")) {
								ShowOptions options = new ShowOptions ();
								Advertisement.Show ("dailygifts", options);
								adBufferTimer = 0;
							}
						};

						interstitialAd.InterstitialAdWillLogImpression = delegate() {
							Debug.Log("Interstitial ad logged impression.");
						};

						interstitialAd.InterstitialAdDidClick = delegate() {
							Debug.Log("Interstitial ad clicked.");
						};

						// Loading starts only after every callback is attached, so none of the
						// events can be missed.
						interstitialAd.LoadAd();
					}
				} 

			}

		}

	}

	/// <summary>
	/// Waits in scaled game time, so a paused timescale delays the hint.
	/// </summary>
	IEnumerator tutorialtopurchaseshark(float wait)
	{
		yield return new WaitForSeconds (wait);
		gamehandtutorialtopurchaseshark.SetActive (true);
	}

	/// <summary>
	/// Adds one species' benefit to the per-second income and then pays the new total income into
	/// the coins at once.
	/// </summary>
	private void commonShark(int value)
	{

		// For example, income 5 with speciesBenifit0 = 1 becomes 6 coins/s, and the coins then
		// grow by 6, the new total and not just the benefit.
		double perSecondValue = double.Parse(PlayerPrefs.GetString("gamePerSecondValue")) + double.Parse(PlayerPrefs.GetString("speciesBenifit"+value));
		PlayerPrefs.SetString ("gamePerSecondValue", perSecondValue.ToString ());

		if (PlayerPrefs.GetInt ("Atuna1") == 1) {
			gamePerSecondLabel.text = Calculations(PlayerPrefs.GetString("gamePerSecondValue"))+" Coins/Sec + "+PlayerPrefs.GetString("titanBonus")+" %";
		} else {
			gamePerSecondLabel.text = Calculations(PlayerPrefs.GetString("gamePerSecondValue"))+" Coins/Sec";
		}


		//give benifit of individual cost
		double gameCoinValue = double.Parse(PlayerPrefs.GetString("gamePerSecondValue")) + double.Parse(PlayerPrefs.GetString ("gameCoins"));
		PlayerPrefs.SetString ("gameCoins", gameCoinValue.ToString ());
		gameCoinLabel.text = Calculations(PlayerPrefs.GetString ("gameCoins"));
	}

	/// <summary>
	/// Buys one tiger of species index value (0–17) if its area has room and the player has the
	/// coins. It charges the price, adds the income, raises the price, updates the counters and
	/// spawns the tiger. The three area branches differ only in their counter, their parent screen
	/// and the placement rule.
	/// </summary>
	private void commonSharkCoin(int value)
	{
		// Area 1 takes indexes 0–5, counted by boxcount, area 2 takes 6–11 with boxcount1, and
		// area 3 takes 12–17 with boxcount2. Each counter allows a buy only while it is below 16.
		if (PlayerPrefs.GetInt ("boxcount") <16 && (value>=0 && value<=5)) {
			//save and do deduction from game coins
			if (double.Parse (PlayerPrefs.GetString ("gameCoins")) >= double.Parse (PlayerPrefs.GetString ("speciesCoinPrice" + value))) {
				// The balance is checked first, so the coins never go below zero here. For a first
				// buy of index 0, coins 10 − price 10 saves "0".
				double temp = double.Parse (PlayerPrefs.GetString ("gameCoins")) - double.Parse (PlayerPrefs.GetString ("speciesCoinPrice" + value));
				PlayerPrefs.SetString ("gameCoins", temp.ToString ());
				//display new coins
				gameCoinLabel.text = Calculations(PlayerPrefs.GetString ("gameCoins"));

				//give benifit 
				double perSecondValue = double.Parse(PlayerPrefs.GetString("gamePerSecondValue")) + double.Parse(PlayerPrefs.GetString("speciesBenifit"+value));
				PlayerPrefs.SetString ("gamePerSecondValue", perSecondValue.ToString ());
				if (PlayerPrefs.GetInt ("Atuna1") == 1) {
					gamePerSecondLabel.text = Calculations(PlayerPrefs.GetString("gamePerSecondValue"))+" Coins/Sec + "+PlayerPrefs.GetString("titanBonus")+" %";
				} else {
					gamePerSecondLabel.text = Calculations(PlayerPrefs.GetString("gamePerSecondValue"))+" Coins/Sec";
				}

				//raise new price of shark box
				double riseSharkValue = double.Parse (PlayerPrefs.GetString ("speciesCoinPrice" + value)) * 115 / 100;
				// Each buy raises the next price by 15%: 10 becomes 11.5, then 13.225. The label
				// shows "11" because Calculations floors values under 1000.
				PlayerPrefs.SetString ("speciesCoinPrice" + value, riseSharkValue.ToString ());
				speciesCoinLabel [value].text = Calculations (PlayerPrefs.GetString ("speciesCoinPrice" + value));
				// Updates the total bought (shown in stats), the per-species count behind the "- n
				// purchased" label, and "shark" + (value + 1), which Start reads to respawn the
				// tiger.
				PlayerPrefs.SetInt("totalpurchased",(PlayerPrefs.GetInt("totalpurchased")+1));
				PlayerPrefs.SetInt ("speciesPurchased" + value, PlayerPrefs.GetInt ("speciesPurchased" + value) + 1);
				speciesPurchasedLabel [value].text = "- " + PlayerPrefs.GetInt ("speciesPurchased" + value).ToString () + " purchased";



				// Spawned like the respawn in Start, so a bought tiger and a restored one look
				// alike.
				GameObject newShark = Instantiate(sharks[value], transform.position, Quaternion.identity)as GameObject; 
				newShark.transform.parent = bg1Screen.transform;
				newShark.transform.localScale = new Vector3(1f,1f,1f);
				//shark moving in self background
				if (PlayerPrefs.GetInt ("tutorial4") == 1) {
					newShark.transform.GetChild (0).localPosition = new Vector3(UnityEngine.Random.Range(-215,230),UnityEngine.Random.Range(-130,225),0);
				} else {
					newShark.transform.GetChild (0).localPosition = new Vector3(0,0,0);
				}
				newShark.name = (value+1).ToString();
				newShark.transform.GetChild (0).name = (value+1).ToString ();
				PlayerPrefs.SetInt ("shark" + (value+1), PlayerPrefs.GetInt ("shark" + (value+1)) + 1);

				// The area counter rises only on a successful buy, and that is what fills the area
				// toward its 16 limit.
				PlayerPrefs.SetInt ("boxcount", (PlayerPrefs.GetInt ("boxcount")) + 1);

			} else {
				// With too few coins, nothing is charged or saved and the store popup opens
				// instead.
				storePopUp.SetActive (true);
			}
		}
		else if (PlayerPrefs.GetInt ("boxcount1") <16 && (value>=6  && value <=11)) {
			//save and do deduction from game coins
			if (double.Parse (PlayerPrefs.GetString ("gameCoins")) >= double.Parse (PlayerPrefs.GetString ("speciesCoinPrice" + value))) {
				double temp = double.Parse (PlayerPrefs.GetString ("gameCoins")) - double.Parse (PlayerPrefs.GetString ("speciesCoinPrice" + value));
				PlayerPrefs.SetString ("gameCoins", temp.ToString ());
				//display new coins
				gameCoinLabel.text = Calculations(PlayerPrefs.GetString ("gameCoins"));

				//give benifit 
				double perSecondValue = double.Parse(PlayerPrefs.GetString("gamePerSecondValue")) + double.Parse(PlayerPrefs.GetString("speciesBenifit"+value));
				PlayerPrefs.SetString ("gamePerSecondValue", perSecondValue.ToString ());
				if (PlayerPrefs.GetInt ("Atuna1") == 1) {
					gamePerSecondLabel.text = Calculations(PlayerPrefs.GetString("gamePerSecondValue"))+" Coins/Sec + "+PlayerPrefs.GetString("titanBonus")+" %";
				} else {
					gamePerSecondLabel.text = Calculations(PlayerPrefs.GetString("gamePerSecondValue"))+" Coins/Sec";
				}
				//raise new price of shark box
				double riseSharkValue = double.Parse (PlayerPrefs.GetString ("speciesCoinPrice" + value)) * 115 / 100;
				PlayerPrefs.SetString ("speciesCoinPrice" + value, riseSharkValue.ToString ());
				speciesCoinLabel [value].text = Calculations (PlayerPrefs.GetString ("speciesCoinPrice" + value));
				PlayerPrefs.SetInt("totalpurchased",(PlayerPrefs.GetInt("totalpurchased")+1));
				PlayerPrefs.SetInt ("speciesPurchased" + value, PlayerPrefs.GetInt ("speciesPurchased" + value) + 1);
				speciesPurchasedLabel[value].text = "- "+PlayerPrefs.GetInt("speciesPurchased"+value).ToString()+" purchased";



				// Area-2 tigers always start at a random spot, whatever the tutorial state.
				GameObject newShark = Instantiate (sharks [value], transform.position, Quaternion.identity)as GameObject; 
				newShark.transform.parent = bg2Screen.transform;
				newShark.transform.localScale = new Vector3(1f,1f,1f);
				//shark moving in self background
				newShark.transform.GetChild (0).localPosition = new Vector3(UnityEngine.Random.Range(-215,230),UnityEngine.Random.Range(-130,225),0);
				newShark.name = (value+1).ToString();
				newShark.transform.GetChild (0).name = (value+1).ToString ();
				PlayerPrefs.SetInt ("shark" + (value+1), PlayerPrefs.GetInt ("shark" + (value+1)) + 1);
				PlayerPrefs.SetInt ("boxcount1", (PlayerPrefs.GetInt ("boxcount1")) + 1);

			} else {
				storePopUp.SetActive (true);
			}


		}
		else if (PlayerPrefs.GetInt ("boxcount2") <16 && (value>=12  && value <=17)) {
			//save and do deduction from game coins
			if (double.Parse (PlayerPrefs.GetString ("gameCoins")) >= double.Parse (PlayerPrefs.GetString ("speciesCoinPrice" + value))) {
				double temp = double.Parse (PlayerPrefs.GetString ("gameCoins")) - double.Parse (PlayerPrefs.GetString ("speciesCoinPrice" + value));
				PlayerPrefs.SetString ("gameCoins", temp.ToString ());
				//display new coins
				gameCoinLabel.text = Calculations(PlayerPrefs.GetString ("gameCoins"));

				//give benifit 
				double perSecondValue = double.Parse(PlayerPrefs.GetString("gamePerSecondValue")) + double.Parse(PlayerPrefs.GetString("speciesBenifit"+value));
				PlayerPrefs.SetString ("gamePerSecondValue", perSecondValue.ToString ());
				if (PlayerPrefs.GetInt ("Atuna1") == 1) {
					gamePerSecondLabel.text = Calculations(PlayerPrefs.GetString("gamePerSecondValue"))+" Coins/Sec + "+PlayerPrefs.GetString("titanBonus")+" %";
				} else {
					gamePerSecondLabel.text = Calculations(PlayerPrefs.GetString("gamePerSecondValue"))+" Coins/Sec";
				}
				//raise new price of shark box
				double riseSharkValue = double.Parse (PlayerPrefs.GetString ("speciesCoinPrice" + value)) * 115 / 100;
				PlayerPrefs.SetString ("speciesCoinPrice" + value, riseSharkValue.ToString ());
				speciesCoinLabel [value].text = Calculations (PlayerPrefs.GetString ("speciesCoinPrice" + value));
				PlayerPrefs.SetInt("totalpurchased",(PlayerPrefs.GetInt("totalpurchased")+1));
				PlayerPrefs.SetInt ("speciesPurchased" + value, PlayerPrefs.GetInt ("speciesPurchased" + value) + 1);
				speciesPurchasedLabel[value].text = "- "+PlayerPrefs.GetInt("speciesPurchased"+value).ToString()+" purchased";



				// Area-3 tigers are placed the same way as area 2, under bg3Screen.
				GameObject newShark = Instantiate (sharks [value], transform.position, Quaternion.identity)as GameObject; 
				newShark.transform.parent = bg3Screen.transform;
				newShark.transform.localScale = new Vector3(1f,1f,1f);
				//shark moving in self background
				newShark.transform.GetChild (0).localPosition  = new Vector3(UnityEngine.Random.Range(-215,230),UnityEngine.Random.Range(-130,225),0);
				newShark.name = (value+1).ToString();
				newShark.transform.GetChild (0).name = (value+1).ToString ();
				PlayerPrefs.SetInt ("shark" + (value+1), PlayerPrefs.GetInt ("shark" + (value+1)) + 1);
				PlayerPrefs.SetInt ("boxcount2", (PlayerPrefs.GetInt ("boxcount2")) + 1);

			} else {
				storePopUp.SetActive (true);
			}


		}


		else {
			// This branch also runs for an index outside 0–17, not only when an area is full. The
			// sprite shown is that of the index's own area.
			NarwhalFullPopUp.SetActive(true);
			// A sprite is picked only when the area's counter is exactly 16. With any other count,
			// the popup opens with the sprites left as they were.
			if (PlayerPrefs.GetInt ("boxcount") == 16 && (value>=0 && value<=5)) {
				AreaFullpopupSprites [0].SetActive (true);
				AreaFullpopupSprites [1].SetActive (false);
				AreaFullpopupSprites [2].SetActive (false);
				AreaFullpopupSprites [3].SetActive (false);
				AreaFullpopupSprites [4].SetActive (false);
			}
			if (PlayerPrefs.GetInt ("boxcount1") == 16 && (value>=6  && value <=11)) {
				AreaFullpopupSprites [0].SetActive (false);
				AreaFullpopupSprites [1].SetActive (true);
				AreaFullpopupSprites [2].SetActive (false);
				AreaFullpopupSprites [3].SetActive (false);
				AreaFullpopupSprites [4].SetActive (false);
			}
			if (PlayerPrefs.GetInt ("boxcount2") == 16 && (value>=12  && value <=17)) {
				AreaFullpopupSprites [0].SetActive (false);
				AreaFullpopupSprites [1].SetActive (false);
				AreaFullpopupSprites [2].SetActive (true);
				AreaFullpopupSprites [3].SetActive (false);
				AreaFullpopupSprites [4].SetActive (false);
			}
		}
		// Runs on every path, including a failed buy, so the cached arrays always match the scene
		// after a click.
		sharkScripts ();

	}

	/// <summary>
	/// A stored number shortened for a label: under 1000 the whole number, then thousands as K, M,
	/// B and T with at most two decimals ("1234" gives "1.23K", "2500000" gives "2.5M").
	/// </summary>
	public string Calculations(string value)
	{
		// The value is parsed from the stored string, so an empty or non-numeric value throws here
		// and no label is set.
		double number = double.Parse (value);
		string[] units = { "", "K", "M", "B", "T" };
		int step = 0;
		// Division stops at T: 5,000,000,000,000,000 becomes "5000T" and is not shortened further.
		while (number >= 1000 && step < units.Length - 1) {
			number = number / 1000;
			step++;
		}
		// Below 1000 the fraction is dropped, not rounded: "999.9" shows "999".
		if (step == 0)
			return Math.Floor (number).ToString ();
		// Multiplying by 100 and flooring in decimal cuts to two places instead of rounding, so
		// 1,239 shows "1.23K", and "0.##" drops trailing zeros, so 2,500,000 shows "2.5M".
		return (Math.Floor ((decimal)number * 100) / 100).ToString ("0.##") + units [step];
	}

	/// <summary>
	/// Finds the species scripts in the scene again, after a creature is added.
	/// </summary>
	public void sharkScripts()
	{
		// FindObjectsOfType returns only active loaded objects, so tigers that are disabled at the
		// time of the call are left out until it runs again.
		myScriptObjectsShark1 = FindObjectsOfType<SharkPoop1> ();
		myScriptObjectsShark2 = FindObjectsOfType<SharkPoop2> ();
		myScriptObjectsShark3 = FindObjectsOfType<SharkPoop3> ();
		myScriptObjectsShark4 = FindObjectsOfType<SharkPoop4> ();
		myScriptObjectsShark5 = FindObjectsOfType<SharkPoop5> ();
		myScriptObjectsShark6 = FindObjectsOfType<SharkPoop6> ();
		myScriptObjectsShark7 = FindObjectsOfType<SharkPoop7> ();
		myScriptObjectsShark8 = FindObjectsOfType<SharkPoop8> ();
		myScriptObjectsShark9 = FindObjectsOfType<SharkPoop9> ();
		myScriptObjectsShark10 = FindObjectsOfType<SharkPoop10> ();
		myScriptObjectsShark11 = FindObjectsOfType<SharkPoop11> ();
		myScriptObjectsShark12 = FindObjectsOfType<SharkPoop12> ();
		myScriptObjectsShark13 = FindObjectsOfType<SharkPoop13> ();
		myScriptObjectsShark14 = FindObjectsOfType<SharkPoop14> ();
		myScriptObjectsShark15 = FindObjectsOfType<SharkPoop15> ();
		myScriptObjectsShark16 = FindObjectsOfType<SharkPoop16> ();
		myScriptObjectsShark17 = FindObjectsOfType<SharkPoop17> ();
		myScriptObjectsShark18 = FindObjectsOfType<SharkPoop18> ();
		myScriptObjectsAlien1 = FindObjectsOfType<AlienPoop1> ();
		myScriptObjectsAlien2 = FindObjectsOfType<AlienPoop2> ();
		myScriptObjectsAlien3 = FindObjectsOfType<AlienPoop3> ();
		myScriptObjectsAlien4 = FindObjectsOfType<AlienPoop4> ();
		myScriptObjectsAlien5 = FindObjectsOfType<AlienPoop5> ();
		myScriptObjectsAlien6 = FindObjectsOfType<AlienPoop6> ();
		myScriptObjectsAlien7 = FindObjectsOfType<AlienPoop7> ();
		myScriptObjectsAlien8 = FindObjectsOfType<AlienPoop8> ();
		myScriptObjectsAlien9 = FindObjectsOfType<AlienPoop9> ();
		myScriptObjectsAlien10 = FindObjectsOfType<AlienPoop10> ();
		myScriptObjectsAlien11 = FindObjectsOfType<AlienPoop11> ();
		myScriptObjectsAlien12 = FindObjectsOfType<AlienPoop12> ();
	}






}
