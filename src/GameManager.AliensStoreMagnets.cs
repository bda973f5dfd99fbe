/*
 * Shop, upgrade and reward handlers for a Unity game. They keep all balances (coins, rubies,
 * diamonds), upgrade levels and flags in PlayerPrefs, parsing the numeric ones as double strings
 * and refreshing the matching label after each write. UI click handlers switch panels, buy the
 * alien egg-quality upgrade and hatch eggs. In-app purchase callbacks credit currency or remove
 * ads. Private magnet routines count calls per background and spawn one magnet prefab once a
 * stored threshold is reached, and public toggles switch each magnet on or off.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using System;
using Prime31;
using System.Collections.Generic; 

public partial class GameManager : MonoBehaviour {

    /// <summary>
    /// Starts the achievement reward sequence: hide the popup, play the diamond animation for 0.98
    /// seconds, then grant the diamond through the two coroutines below.
    /// </summary>
    public void AchivementPopupOkayClick() {
        AchivementPopupOkay.SetActive(false);
        diamondAnimation.SetActive(true);
        StartCoroutine(waitforDiamondAni(0.98f));
    }

    /// <summary>
    /// Waits out the animation before hiding it, so the diamond is granted only after the animation
    /// has played.
    /// </summary>
    IEnumerator waitforDiamondAni(float wait) {
        yield return new WaitForSeconds(wait);
        diamondAnimation.SetActive(false);
        StartCoroutine(waitforDiamond(0.25f));
    }
    /// <summary>
    /// Adds one diamond before the wait, so the saved balance and label are already updated while
    /// the icon is enlarged to 1.05 for the given delay. The scale is reset and the sound plays
    /// afterwards. "gameDaimond" must hold a numeric string, or double.Parse throws.
    /// </summary>
    IEnumerator waitforDiamond(float wait) {
        double tempDiamond = double.Parse(PlayerPrefs.GetString("gameDaimond")) + 1;
        PlayerPrefs.SetString("gameDaimond", tempDiamond.ToString());
        gameDiamondLabel.text = Calculations(PlayerPrefs.GetString("gameDaimond"));
        Diamond.transform.localScale = new Vector3(1.05f, 1.05f, 1.05f);
        yield return new WaitForSeconds(wait);
        Diamond.transform.localScale = new Vector3(1f, 1f, 1f);
        audio.PlayOneShot(IngameAudios[6]);
    }

    // UPGRADE Alien Species CLICK
    public void alienUpgradeClick() {
        // Opens the alien panel on its upgrade tab: tab marker 1 is shown and 0 hidden, and the
        // other two species panels are closed so only one panel is visible.
        speciesUpgradeOutfitShopAlien.SetActive(true);
        scrollUpgradeAlien.SetActive(true);
        scrollShopAlien.SetActive(false);
        AlientabsActiveDeactive[1].SetActive(true);
        AlientabsActiveDeactive[0].SetActive(false);

        speciesUpgradeOutfitShopTitans.SetActive(false);
        speciesUpgradeOutfitShop.SetActive(false);

        // The notify icon is cleared on every visit; the tutorial check below may turn it back on
        // once.
        AlienupgradeNotifyIcon.SetActive(false);

        // Upgrade slot 10 is the egg-quality upgrade. Levels 0–2 are paid in coins-style rubies,
        // levels 3–4 in diamonds, and anything higher is the cap, where both price buttons hide
        // and the description becomes "Max 6".
        if (PlayerPrefs.GetInt("AlienEggQualityCoins") >= 0 && PlayerPrefs.GetInt("AlienEggQualityCoins") <= 2) {
            upgradeCoins[10].SetActive(true);
            upgradeDaimond[10].SetActive(false);
        } else if (PlayerPrefs.GetInt("AlienEggQualityCoins") >= 3 && PlayerPrefs.GetInt("AlienEggQualityCoins") <= 4) {
            upgradeCoins[10].SetActive(false);
            upgradeDaimond[10].SetActive(true);
        } else {
            upgradeCoins[10].SetActive(false);
            upgradeDaimond[10].SetActive(false);
            PlayerPrefs.SetString("upgradeDesp10", "Max 6");
        }
        // The coin price goes through Calculations before display, but the diamond price is shown
        // raw.
        upgradeCoinLabel[10].text = Calculations(PlayerPrefs.GetString("upgradeCoinPrice10"));
        upgradeDiamondLabel[10].text = PlayerPrefs.GetString("upgradeDaimondPrice10");
        upgradeDesplabel[10].text = PlayerPrefs.GetString("upgradeDesp10");

        // The upgrade tab is shown only after "alien6Popup" is set. "tutorial43" makes the notify
        // icon appear on the first such visit only, because the flag is saved as 1 straight away.
        if (PlayerPrefs.GetInt("alien6Popup") == 1) {
            alienUpgradeTab.SetActive(true);
            if (PlayerPrefs.GetInt("tutorial43") == 0) {
                AlienupgradeNotifyIcon.SetActive(true);
                PlayerPrefs.SetInt("tutorial43", 1);
            }
        } else {
            alienUpgradeTab.SetActive(false);
        }
    }
    /// <summary>
    /// Switches to the shop tab, but only while one of the two alien backgrounds is active.
    /// Otherwise the click does nothing.
    /// </summary>
    public void alienShopClick() {
        if (bgAlien1Screen.activeSelf || bgAlien2Screen.activeSelf) {
            speciesUpgradeOutfitShopAlien.SetActive(true);
            scrollUpgradeAlien.SetActive(false);
            scrollShopAlien.SetActive(true);
            AlientabsActiveDeactive[0].SetActive(true);
            AlientabsActiveDeactive[1].SetActive(false);

            speciesUpgradeOutfitShopTitans.SetActive(false);
            speciesUpgradeOutfitShop.SetActive(false);
        }
    }

    // UPGRADE Alien Species clicks
    public void alienUpgradeTabClick() {
        // Same steps as alienUpgradeClick: it shows the upgrade tab, refreshes slot 10's buttons
        // and labels from the saved level, and applies the one-time tutorial icon. Changes to one
        // should be copied to the other.
        speciesUpgradeOutfitShopAlien.SetActive(true);
        scrollUpgradeAlien.SetActive(true);
        scrollShopAlien.SetActive(false);
        AlientabsActiveDeactive[1].SetActive(true);
        AlientabsActiveDeactive[0].SetActive(false);

        speciesUpgradeOutfitShopTitans.SetActive(false);
        speciesUpgradeOutfitShop.SetActive(false);

        AlienupgradeNotifyIcon.SetActive(false);

        if (PlayerPrefs.GetInt("AlienEggQualityCoins") >= 0 && PlayerPrefs.GetInt("AlienEggQualityCoins") <= 2) {
            upgradeCoins[10].SetActive(true);
            upgradeDaimond[10].SetActive(false);
        } else if (PlayerPrefs.GetInt("AlienEggQualityCoins") >= 3 && PlayerPrefs.GetInt("AlienEggQualityCoins") <= 4) {
            upgradeCoins[10].SetActive(false);
            upgradeDaimond[10].SetActive(true);
        } else {
            upgradeCoins[10].SetActive(false);
            upgradeDaimond[10].SetActive(false);
            PlayerPrefs.SetString("upgradeDesp10", "Max 6" );
        }
        upgradeCoinLabel[10].text = Calculations(PlayerPrefs.GetString("upgradeCoinPrice10"));
        upgradeDiamondLabel[10].text = PlayerPrefs.GetString("upgradeDaimondPrice10");
        upgradeDesplabel[10].text = PlayerPrefs.GetString("upgradeDesp10");

        if (PlayerPrefs.GetInt("alien6Popup") == 1) {
            alienUpgradeTab.SetActive(true);
            if (PlayerPrefs.GetInt("tutorial43") == 0) {
                AlienupgradeNotifyIcon.SetActive(true);
                PlayerPrefs.SetInt("tutorial43", 1);
            }
        } else {
            alienUpgradeTab.SetActive(false);
        }

    }
    /// <summary>
    /// Unlike alienShopClick, this switches to the shop tab without checking which background is
    /// active.
    /// </summary>
    public void alienShopTabClick() {
        speciesUpgradeOutfitShopAlien.SetActive(true);
        scrollUpgradeAlien.SetActive(false);
        scrollShopAlien.SetActive(true);
        AlientabsActiveDeactive[0].SetActive(true);
        AlientabsActiveDeactive[1].SetActive(false);

        speciesUpgradeOutfitShopTitans.SetActive(false);
        speciesUpgradeOutfitShop.SetActive(false);
    }

    /// <summary>
    /// Closes only the alien panel. The tab and scroll states stay as they were for the next
    /// opening.
    /// </summary>
    public void totalAllAlienClose() {
        speciesUpgradeOutfitShopAlien.SetActive(false);
    }
         
    /// <summary>
    /// Buys the next egg-quality level. Each purchase raises "AlienEggQualityCoins" by one, sets
    /// "AlienEggQuality" to the new level and marks that level's own flag. It then saves the next
    /// price and description and refreshes slot 10.
    /// </summary>
    public void AlienEggQualityCoinsClick() {

        // While the level is 0–2, the ruby tiers are tried in order and the first one with enough
        // rubies and an unset flag wins. For example, with 50000 rubies and AlienEggQuality1
        // already set, the 3000 tier is skipped and the 30000 tier runs, leaving 20000 rubies and
        // raising the level to 2.
        if (PlayerPrefs.GetInt("AlienEggQualityCoins") >= 0 && PlayerPrefs.GetInt("AlienEggQualityCoins") <= 2) {
            if (double.Parse(PlayerPrefs.GetString("gameRubies")) >= 3000 && PlayerPrefs.GetInt("AlienEggQuality1") == 0) {
                double tempBalance = double.Parse(PlayerPrefs.GetString("gameRubies")) - 3000;
                PlayerPrefs.SetString("gameRubies", tempBalance.ToString());
                gameRubiesLabel.text = Calculations(PlayerPrefs.GetString("gameRubies"));
                PlayerPrefs.SetInt("AlienEggQualityCoins", PlayerPrefs.GetInt("AlienEggQualityCoins") + 1);
                PlayerPrefs.SetInt("AlienEggQuality", 1);
                PlayerPrefs.SetInt("AlienEggQuality1", 1);
            } else if (double.Parse(PlayerPrefs.GetString("gameRubies")) >= 30000 && PlayerPrefs.GetInt("AlienEggQuality2") == 0) {
                double tempBalance = double.Parse(PlayerPrefs.GetString("gameRubies")) - 30000;
                PlayerPrefs.SetString("gameRubies", tempBalance.ToString());
                gameRubiesLabel.text = Calculations(PlayerPrefs.GetString("gameRubies"));
                PlayerPrefs.SetInt("AlienEggQualityCoins", PlayerPrefs.GetInt("AlienEggQualityCoins") + 1);
                PlayerPrefs.SetInt("AlienEggQuality", 2);
                PlayerPrefs.SetInt("AlienEggQuality2", 1);
            } else if (double.Parse(PlayerPrefs.GetString("gameRubies")) >= 150000 && PlayerPrefs.GetInt("AlienEggQuality3") == 0) {
                double tempBalance = double.Parse(PlayerPrefs.GetString("gameRubies")) - 150000;
                PlayerPrefs.SetString("gameRubies", tempBalance.ToString());
                gameRubiesLabel.text = Calculations(PlayerPrefs.GetString("gameRubies"));
                PlayerPrefs.SetInt("AlienEggQualityCoins", PlayerPrefs.GetInt("AlienEggQualityCoins") + 1);
                PlayerPrefs.SetInt("AlienEggQuality", 3);
                PlayerPrefs.SetInt("AlienEggQuality3", 1);
            } else {
                storePopUp.SetActive(true);
            }
        } else if (double.Parse(PlayerPrefs.GetString("gameDaimond")) >= 40 && PlayerPrefs.GetInt("AlienEggQuality4") == 0) {
            double tempBalance = double.Parse(PlayerPrefs.GetString("gameDaimond")) - 40;
            PlayerPrefs.SetString("gameDaimond", tempBalance.ToString());
            gameDiamondLabel.text = Calculations(PlayerPrefs.GetString("gameDaimond"));
            PlayerPrefs.SetInt("AlienEggQualityCoins", PlayerPrefs.GetInt("AlienEggQualityCoins") + 1);
            PlayerPrefs.SetInt("AlienEggQuality", 4);
            PlayerPrefs.SetInt("AlienEggQuality4", 1);
        } else if (double.Parse(PlayerPrefs.GetString("gameDaimond")) >= 80 && PlayerPrefs.GetInt("AlienEggQuality5") == 0) {
            double tempBalance = double.Parse(PlayerPrefs.GetString("gameDaimond")) - 80;
            PlayerPrefs.SetString("gameDaimond", tempBalance.ToString());
            gameDiamondLabel.text = Calculations(PlayerPrefs.GetString("gameDaimond"));
            PlayerPrefs.SetInt("AlienEggQualityCoins", PlayerPrefs.GetInt("AlienEggQualityCoins") + 1);
            PlayerPrefs.SetInt("AlienEggQuality", 5);
            PlayerPrefs.SetInt("AlienEggQuality5", 1);
        } else {
            storePopUp.SetActive(true);
        }

        // The saved level picks the price and description for the next purchase: after level 1 the
        // next costs 30000 rubies, after 2 it costs 150000, after 3 it costs 40 diamonds and after
        // 4 it costs 80. Level 5 leaves the prices unchanged and is caught by the cap branch
        // below.
        if (PlayerPrefs.GetInt("AlienEggQualityCoins") == 1) {
            PlayerPrefs.SetString("upgradeCoinPrice10", "30000");
            PlayerPrefs.SetString("upgradeDesp10", "2 -> 3" );
        }
        if (PlayerPrefs.GetInt("AlienEggQualityCoins") == 2) {
            PlayerPrefs.SetString("upgradeCoinPrice10", "150000");
            PlayerPrefs.SetString("upgradeDesp10", "3 -> 4" );
        }
        if (PlayerPrefs.GetInt("AlienEggQualityCoins") == 3) {
            PlayerPrefs.SetString("upgradeDaimondPrice10", "40");
            PlayerPrefs.SetString("upgradeDesp10", "4 -> 5" );
        }
        if (PlayerPrefs.GetInt("AlienEggQualityCoins") == 4) {
            PlayerPrefs.SetString("upgradeDaimondPrice10", "80");
            PlayerPrefs.SetString("upgradeDesp10", "5 -> 6");
        }

        // Repeats the button and label refresh from the upgrade tab, so the slot reflects the new
        // level right away.
        if (PlayerPrefs.GetInt("AlienEggQualityCoins") >= 0 && PlayerPrefs.GetInt("AlienEggQualityCoins") <= 2) {
            upgradeCoins[10].SetActive(true);
            upgradeDaimond[10].SetActive(false);
        } else if (PlayerPrefs.GetInt("AlienEggQualityCoins") >= 3 && PlayerPrefs.GetInt("AlienEggQualityCoins") <= 4) {
            upgradeCoins[10].SetActive(false);
            upgradeDaimond[10].SetActive(true);
        } else {
            upgradeCoins[10].SetActive(false);
            upgradeDaimond[10].SetActive(false);
            PlayerPrefs.SetString("upgradeDesp10", "Max 6");
        }
        upgradeCoinLabel[10].text = Calculations(PlayerPrefs.GetString("upgradeCoinPrice10"));
        upgradeDesplabel[10].text = PlayerPrefs.GetString("upgradeDesp10");
        upgradeDiamondLabel[10].text = PlayerPrefs.GetString("upgradeDaimondPrice10");
    }

    /// <summary>
    /// The alien total is recounted on each click from the twelve species arrays plus eggs still
    /// waiting to hatch. The saved "aliencount" is overwritten when it differs.
    /// </summary>
    public void eggBtnClick() {
        int tempCount = myScriptObjectsAlien1.Length + myScriptObjectsAlien2.Length + myScriptObjectsAlien3.Length + myScriptObjectsAlien4.Length + myScriptObjectsAlien5.Length + myScriptObjectsAlien6.Length + myScriptObjectsAlien7.Length + myScriptObjectsAlien8.Length + myScriptObjectsAlien9.Length + myScriptObjectsAlien10.Length + myScriptObjectsAlien11.Length + myScriptObjectsAlien12.Length + PlayerPrefs.GetInt("egg");
        if (tempCount != PlayerPrefs.GetInt("aliencount")) {
            PlayerPrefs.SetInt("aliencount", tempCount);
        }

        // waitForBurst blocks new purchases while a hatch coroutine is running, so the cost and
        // counters are updated one egg at a time.
        if (!waitForBurst) {
            // The area holds at most 16 aliens. At that count the full-area popup opens with only
            // sprite 3 of its five variants visible.
            if (PlayerPrefs.GetInt("aliencount") < 16) {
                // Rubies are charged at the current "eggCost". For example, with 12 rubies and a
                // cost of 5, the balance drops to 7 and the pending-egg counter rises by one until
                // the hatch below runs. Too few rubies does nothing.
                if (double.Parse(PlayerPrefs.GetString("gameRubies")) >= double.Parse(PlayerPrefs.GetString("eggCost"))) {
                    double tempBalance = double.Parse(PlayerPrefs.GetString("gameRubies")) - double.Parse(PlayerPrefs.GetString("eggCost")); 
                    PlayerPrefs.SetString("gameRubies", tempBalance.ToString());
                    gameRubiesLabel.text = Calculations(PlayerPrefs.GetString("gameRubies"));
                    PlayerPrefs.SetInt("egg", PlayerPrefs.GetInt("egg") + 1);
                    StartCoroutine("waitTillEggburst");
                }
            } else {
                NarwhalFullPopUp.SetActive(true);
                AreaFullpopupSprites[0].SetActive(false);
                AreaFullpopupSprites[1].SetActive(false);
                AreaFullpopupSprites[2].SetActive(false);
                AreaFullpopupSprites[3].SetActive(true);
                AreaFullpopupSprites[4].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Holds the waitForBurst flag for 0.1 seconds, then spawns the egg animation under the first
    /// alien background at a random x in [-325, 325) and a height of 600. UnityEngine.Random is
    /// written out because System also defines a Random type.
    /// </summary>
    IEnumerator waitTillEggburst() {
        waitForBurst = true;
        yield return new WaitForSeconds(0.1f);
        GameObject myObject = (GameObject)Instantiate(eggAnimation, transform.position, Quaternion.identity);
        myObject.transform.parent = bgAlien1Screen.transform;
        myObject.transform.localScale = new Vector3(1f, 1f, 1f);
        myObject.transform.localPosition = new Vector3(UnityEngine.Random.Range(-325, 325), 600, 0);
        // Each hatched egg raises the next egg's price by one, so a cost of 5 becomes 6.
        double tempEggCost = double.Parse(PlayerPrefs.GetString("eggCost")) + 1;
        PlayerPrefs.SetString("eggCost", tempEggCost.ToString());
        gameEggCostLabel.text = PlayerPrefs.GetString("eggCost");
        // The pending egg is moved out of "egg" and into both the lifetime total and "aliencount",
        // which keeps the recount in eggBtnClick consistent.
        PlayerPrefs.SetInt("egg", PlayerPrefs.GetInt("egg") - 1);
        PlayerPrefs.SetInt("totalEggs", PlayerPrefs.GetInt("totalEggs") + 1);
        PlayerPrefs.SetInt("aliencount", PlayerPrefs.GetInt("aliencount") + 1);
        waitForBurst = false;
    }


    // IAP clicks

    public void sharkdoublebalanceClick() {
        // The loading popup stays up until the purchase callback runs. Both the success and
        // failure branches hide it again.
        loadingPopUp.SetActive(true);
        string productId = "tigerdoublebalance";
        IAP.purchaseConsumableProduct(productId, (didSucceed, error) => {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);

            if (didSucceed) {
                // On success the current coin balance is doubled, so 1500 coins become 3000.
                double temp = double.Parse(PlayerPrefs.GetString("gameCoins")) * 2;
                PlayerPrefs.SetString("gameCoins", temp.ToString());
                gameCoinLabel.text = Calculations(PlayerPrefs.GetString("gameCoins"));
                loadingPopUp.SetActive(false);
            }

            if (!didSucceed) {
                Debug.Log("purchase error: " + error);
                loadingPopUp.SetActive(false);
            }
        });
    }

    public void sharkdoublemoneypersecondClick() {
        loadingPopUp.SetActive(true);
        string productId = "tigerdoublemoneypersecond";
        IAP.purchaseConsumableProduct(productId, (didSucceed, error) => {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);

            if (didSucceed) {
                // The per-second income is added to itself, which doubles it. The label gains the
                // titan bonus percentage only when "Atuna1" is 1.
                double temp = double.Parse(PlayerPrefs.GetString("gamePerSecondValue")) + double.Parse(PlayerPrefs.GetString("gamePerSecondValue"));
                PlayerPrefs.SetString("gamePerSecondValue", temp.ToString());
                if (PlayerPrefs.GetInt("Atuna1") == 1) {
                    gamePerSecondLabel.text = Calculations(PlayerPrefs.GetString("gamePerSecondValue")) + " Coins/Sec + " + PlayerPrefs.GetString("titanBonus") + " %";
                } else {
                    gamePerSecondLabel.text = Calculations(PlayerPrefs.GetString("gamePerSecondValue")) + " Coins/Sec";
                }
                loadingPopUp.SetActive(false);
            }
            if (!didSucceed) {
                Debug.Log("purchase error: " + error);
                loadingPopUp.SetActive(false);
            }
        });

    }

    /// <summary>
    /// Diamond packs share one pattern: on success the pack's amount is added to "gameDaimond" and
    /// the label is refreshed, and on failure only the error is logged.
    /// </summary>
    public void Diamonds60Click() {
        loadingPopUp.SetActive(true);
        string productId = "60diamondstiger";
        IAP.purchaseConsumableProduct(productId, (didSucceed, error) => {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);

            if (didSucceed) {
                double temp = double.Parse(PlayerPrefs.GetString("gameDaimond")) + 60;
                PlayerPrefs.SetString("gameDaimond", temp.ToString());
                gameDiamondLabel.text = Calculations(PlayerPrefs.GetString("gameDaimond"));
                loadingPopUp.SetActive(false);
            }

            if (!didSucceed) {
                Debug.Log("purchase error: " + error);
                loadingPopUp.SetActive(false);
            }
        });
    }
    /// <summary>
    /// Adds 200 diamonds on a successful purchase.
    /// </summary>
    public void Diamonds200Click() {
        loadingPopUp.SetActive(true);
        string productId = "200diamondstiger";
        IAP.purchaseConsumableProduct(productId, (didSucceed, error) => {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);

            if (didSucceed) {
                double temp = double.Parse(PlayerPrefs.GetString("gameDaimond")) + 200;
                PlayerPrefs.SetString("gameDaimond", temp.ToString());
                gameDiamondLabel.text = Calculations(PlayerPrefs.GetString("gameDaimond"));
                loadingPopUp.SetActive(false);
            }

            if (!didSucceed) {
                Debug.Log("purchase error: " + error);
                loadingPopUp.SetActive(false);
            }
        });
    }
    /// <summary>
    /// Adds 500 diamonds on a successful purchase.
    /// </summary>
    public void Diamonds500Click() {
        loadingPopUp.SetActive(true);
        string productId = "500diamondstiger";
        IAP.purchaseConsumableProduct(productId, (didSucceed, error) => {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);

            if (didSucceed) {
                double temp = double.Parse(PlayerPrefs.GetString("gameDaimond")) + 500;
                PlayerPrefs.SetString("gameDaimond", temp.ToString());
                gameDiamondLabel.text = Calculations(PlayerPrefs.GetString("gameDaimond"));
                loadingPopUp.SetActive(false);
            }

            if (!didSucceed) {
                Debug.Log("purchase error: " + error);
                loadingPopUp.SetActive(false);
            }
        });
    }
    /// <summary>
    /// Adds 1200 diamonds on a successful purchase.
    /// </summary>
    public void Diamonds1200Click() {
        loadingPopUp.SetActive(true);
        string productId = "1200diamondstiger";
        IAP.purchaseConsumableProduct(productId, (didSucceed, error) => {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);

            if (didSucceed) {
                double temp = double.Parse(PlayerPrefs.GetString("gameDaimond")) + 1200;
                PlayerPrefs.SetString("gameDaimond", temp.ToString());
                gameDiamondLabel.text = Calculations(PlayerPrefs.GetString("gameDaimond"));
                loadingPopUp.SetActive(false);
            }

            if (!didSucceed) {
                Debug.Log("purchase error: " + error);
                loadingPopUp.SetActive(false);
            }
        });
    }

    /// <summary>
    /// Adds 3500 diamonds on a successful purchase.
    /// </summary>
    public void Diamonds3500Click() {
        loadingPopUp.SetActive(true);
        string productId = "3500diamondstiger";
        IAP.purchaseConsumableProduct(productId, (didSucceed, error) => {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);

            if (didSucceed) {
                double temp = double.Parse(PlayerPrefs.GetString("gameDaimond")) + 3500;
                PlayerPrefs.SetString("gameDaimond", temp.ToString());
                gameDiamondLabel.text = Calculations(PlayerPrefs.GetString("gameDaimond"));
                loadingPopUp.SetActive(false);
            }

            if (!didSucceed) {
                Debug.Log("purchase error: " + error);
                loadingPopUp.SetActive(false);
            }
        });
    }

    /// <summary>
    /// On success this adds 300000 rubies to the balance.
    /// </summary>
    public void KRubies300Click() {
        loadingPopUp.SetActive(true);
        string productId = "300krubiestiger";
        IAP.purchaseConsumableProduct(productId, (didSucceed, error) => {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);

            if (didSucceed) {
                double temp = double.Parse(PlayerPrefs.GetString("gameRubies")) + 300000;
                PlayerPrefs.SetString("gameRubies", temp.ToString());
                gameRubiesLabel.text = Calculations(PlayerPrefs.GetString("gameRubies"));
                loadingPopUp.SetActive(false);
            }

            if (!didSucceed) {
                Debug.Log("purchase error: " + error);
                loadingPopUp.SetActive(false);
            }
        });
    }
    /// <summary>
    /// On success this adds 1200000 rubies to the balance.
    /// </summary>
    public void Rubies1MClick() {
        loadingPopUp.SetActive(true);
        string productId = "1mrubiestiger";
        IAP.purchaseConsumableProduct(productId, (didSucceed, error) => {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);

            if (didSucceed) {
                double temp = double.Parse(PlayerPrefs.GetString("gameRubies")) + 1200000;
                PlayerPrefs.SetString("gameRubies", temp.ToString());
                gameRubiesLabel.text = Calculations(PlayerPrefs.GetString("gameRubies"));
                loadingPopUp.SetActive(false);
            }

            if (!didSucceed) {
                Debug.Log("purchase error: " + error);
                loadingPopUp.SetActive(false);
            }
        });
    }

    /// <summary>
    /// Bought as a non-consumable product. Success saves "purchasednoadsSE" as 1 and removes the
    /// AdMob banner at once.
    /// </summary>
    public void sharknoadsClick() {
        loadingPopUp.SetActive(true);
        string productId = "tigernoads";
        IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) => {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed) {
                PlayerPrefs.SetInt("purchasednoadsSE", 1);
                AdMob.destroyBanner();
                loadingPopUp.SetActive(false);
            }
            if (!didSucceed) {
                Debug.Log("purchase error: " + error);
                loadingPopUp.SetActive(false);
            }
        });
    }

    /// <summary>
    /// The callback receives each restored product id in turn. Any id containing the no-ads product
    /// id re-applies the no-ads flag and removes the banner, and other ids are only logged.
    /// </summary>
    public void Restoreclick() {
        IAP.restoreCompletedTransactions(productId => {
            Debug.Log("restored purchased product: " + productId);
            if (productId.Contains("tigernoads")) {
                PlayerPrefs.SetInt("purchasednoadsSE", 1);
                AdMob.destroyBanner();
            }
        });
    }

    // Magnet spawn functions
    private void magentBG1() {
        // Magnet spawning for the first background needs the magnet unlocked, switched on, and at
        // least one of species 1–6 with two or more instances. Each call that meets all three adds
        // one to MagnetTimerBG1.
        if (PlayerPrefs.GetInt("NarwhalMagnetfirstinstance") == 1) {
            if (PlayerPrefs.GetInt("NarwhalMagnetActivate") == 1) {
                if (myScriptObjectsShark6.Length >= 2 || myScriptObjectsShark5.Length >= 2 || myScriptObjectsShark4.Length >= 2 || myScriptObjectsShark3.Length >= 2 || myScriptObjectsShark2.Length >= 2 || myScriptObjectsShark1.Length >= 2) {
                    MagnetTimerBG1 = MagnetTimerBG1 + 1;
                    // The threshold is read from "NarwhalMagnet" on every call. If it is 30, the
                    // magnet appears on the 30th qualifying call. While magnetCountBg1 is still 1
                    // nothing spawns and the timer keeps climbing, so a spawn follows on the first
                    // call after the count is cleared.
                    if (MagnetTimerBG1 >= PlayerPrefs.GetInt("NarwhalMagnet")) {
                        if (magnetCountBg1 == 0) {
                            GameObject myObject = (GameObject)Instantiate(magents[0], transform.position, Quaternion.identity);
                            myObject.transform.parent = bg1Screen.transform;
                            myObject.transform.localScale = new Vector3(1f, 1f, 1f);
                            // The spawn position is a random point with x in [-240, 240) and y in
                            // [-160, 250) inside bg1Screen. The timer resets and the count marks
                            // one magnet as present.
                            myObject.transform.localPosition = new Vector3(UnityEngine.Random.Range(-240, 240), UnityEngine.Random.Range(-160, 250), 0);
                            MagnetTimerBG1 = 0;
                            magnetCountBg1 = 1;       
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same steps as magentBG1 for the second background. It uses the "BigNarwhal" keys, species
    /// 7–12, prefab magents[1], bg2Screen and its own timer and count.
    /// </summary>
    private void magentBG2() {
        if (PlayerPrefs.GetInt("BigNarwhalMagnetfirstinstance") == 1) {
            if (PlayerPrefs.GetInt("BigNarwhalMagnetActivate") == 1) {
                if (myScriptObjectsShark12.Length >= 2 || myScriptObjectsShark11.Length >= 2 || myScriptObjectsShark10.Length >= 2 || myScriptObjectsShark9.Length >= 2 || myScriptObjectsShark8.Length >= 2 || myScriptObjectsShark7.Length >= 2) {
                    MagnetTimerBG2 = MagnetTimerBG2 + 1;
                    if (MagnetTimerBG2 >= PlayerPrefs.GetInt("BigNarwhalMagnet")) {
                        if (magnetCountBg2 == 0) {
                            GameObject myObject = (GameObject)Instantiate(magents[1], transform.position, Quaternion.identity);
                            myObject.transform.parent = bg2Screen.transform;
                            myObject.transform.localScale = new Vector3(1f, 1f, 1f);
                            myObject.transform.localPosition = new Vector3(UnityEngine.Random.Range(-240, 240), UnityEngine.Random.Range(-160, 250), 0);
                            MagnetTimerBG2 = 0;
                            magnetCountBg2 = 1;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Same steps as magentBG1 for the third background. It uses the "HugeNarwhal" keys, species
    /// 13–18, prefab magents[2], bg3Screen and its own timer and count.
    /// </summary>
    private void magentBG3() {
        if (PlayerPrefs.GetInt("HugeNarwhalMagnetfirstinstance") == 1) {
            if (PlayerPrefs.GetInt("HugeNarwhalMagnetActivate") == 1) {
                if (myScriptObjectsShark18.Length >= 2 || myScriptObjectsShark17.Length >= 2 || myScriptObjectsShark16.Length >= 2 || myScriptObjectsShark15.Length >= 2 || myScriptObjectsShark14.Length >= 2 || myScriptObjectsShark13.Length >= 2) {
                    MagnetTimerBG3 = MagnetTimerBG3 + 1;
                    if (MagnetTimerBG3 >= PlayerPrefs.GetInt("HugeNarwhalMagnet")) {
                        if (magnetCountBg3 == 0) {
                            GameObject myObject = (GameObject)Instantiate(magents[2], transform.position, Quaternion.identity);
                            myObject.transform.parent = bg3Screen.transform;
                            myObject.transform.localScale = new Vector3(1f, 1f, 1f);
                            myObject.transform.localPosition = new Vector3(UnityEngine.Random.Range(-240, 240), UnityEngine.Random.Range(-160, 250), 0);
                            MagnetTimerBG3 = 0;
                            magnetCountBg3 = 1;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Flips the first background's magnet switch and shows sprite 0 when on or sprite 1 when off.
    /// A saved value other than 0 or 1 matches neither branch and is left unchanged.
    /// </summary>
    public void activateDeactivateMagentBG1() {
        if (PlayerPrefs.GetInt("NarwhalMagnetActivate") == 1) {
            magentsUiSprites[1].SetActive(true);
            magentsUiSprites[0].SetActive(false);
            PlayerPrefs.SetInt("NarwhalMagnetActivate", 0);

        } else if (PlayerPrefs.GetInt("NarwhalMagnetActivate") == 0) {
            magentsUiSprites[0].SetActive(true);
            magentsUiSprites[1].SetActive(false);
            PlayerPrefs.SetInt("NarwhalMagnetActivate", 1);

        }
    }
    /// <summary>
    /// Flips the second background's magnet switch in the same way, using sprites 2 (on) and 3
    /// (off).
    /// </summary>
    public void activateDeactivateMagentBG2() {
        if (PlayerPrefs.GetInt("BigNarwhalMagnetActivate") == 1) {
            magentsUiSprites[3].SetActive(true);
            magentsUiSprites[2].SetActive(false);
            PlayerPrefs.SetInt("BigNarwhalMagnetActivate", 0);
        } else if (PlayerPrefs.GetInt("BigNarwhalMagnetActivate") == 0) {
            magentsUiSprites[2].SetActive(true);
            magentsUiSprites[3].SetActive(false);
            PlayerPrefs.SetInt("BigNarwhalMagnetActivate", 1);

        }
    }
}
