/*
 * Adds coins to the gameCoins string in PlayerPrefs from a one-second repeating tick and from
 * shark clicks. Each payout shows a poop and a coins object beside sharkparent and squashes shark
 * for a moment. Start and Update schedule pooptime through InvokeRepeating, pooptime cancels
 * itself when another screen is showing, and scheduled tracks which is in effect. timer is shared,
 * so the tick phase sets what a click pays.
 */
using UnityEngine;
using System.Collections;

public class SharkPoop16 : MonoBehaviour
{

	GameManager gm;
	public GameObject[] poop;
	public GameObject[] coins;
	/// <summary>
	/// Outside pooptime this stays within 0 to 4, since the tick counts up to 5 and immediately
	/// resets it to 0.
	/// </summary>
	int timer;
	public bool compressBool;
	public GameObject shark;
	public GameObject sharkparent;
	double temptime;
	bool scheduled;

	// Use this for initialization
	void Start()
	{
		gm = FindObjectOfType(typeof(GameManager)) as GameManager;
		InvokeRepeating("pooptime", 1f, 1f);
		scheduled = true;
	}

	void pooptime()
	{
		timer++;
		float multiplier;
		// Both flags give 4, doublepoop alone gives 2, and specialfood without doublepoop gives 1.
		if (PlayerPrefs.GetInt("specialfood") == 1 && PlayerPrefs.GetInt("doublepoop") == 1)
		{
			multiplier = 4;
		}
		else if (PlayerPrefs.GetInt("doublepoop") == 1)
		{
			multiplier = 2;
		}
		else
		{
			multiplier = 1;
		}

		// Only timer == 2 matches; both tick payouts here are 100000 * multiplier. Example: with
		// doublepoop only and gameCoins "300", the total is 100000 * 2 + 300 = 200300. gameCoins
		// must parse as a double or this throws.
		if (timer >= 2 && timer < 3)
		{
			poop1();
			shark.transform.localScale = new Vector3(1, 0.8f, 1);
			if (gm.bg3Screen.activeSelf)
			{
				StartCoroutine(poopeffecrShark(0.2f));
			}
			else
			{
				StopCoroutine("poopeffecrShark");
			}

			temptime = (100000) * multiplier + double.Parse(PlayerPrefs.GetString("gameCoins"));

			PlayerPrefs.SetString("gameCoins", temptime.ToString());

			gm.gameCoinLabel.text = (gm.Calculations(PlayerPrefs.GetString("gameCoins")));
		}
		// timer == 4 pays the same amount. The else resets on tick 5, so each five-tick cycle pays
		// twice.
		if (timer >= 4 && timer < 5)
		{
			poop2();
			shark.transform.localScale = new Vector3(1, 0.8f, 1);

			if (gm.bg3Screen.activeSelf)
			{
				StartCoroutine(poopeffecrShark(0.2f));
			}
			else
			{
				StopCoroutine("poopeffecrShark");
			}

			temptime = (100000) * multiplier + double.Parse(PlayerPrefs.GetString("gameCoins"));

			PlayerPrefs.SetString("gameCoins", temptime.ToString());

			gm.gameCoinLabel.text = (gm.Calculations(PlayerPrefs.GetString("gameCoins")));
		}

		else if (timer >= 5)
		{
			timer = 0;
		}
		// Leaving for any other screen stops the tick and clears scheduled, so that Update restarts the
		// tick when bg3Screen is active again.
		if (gm.bg1Screen.activeSelf || gm.bg2Screen.activeSelf ||
		 gm.bg4Screen.activeSelf || gm.titansScreen.activeSelf
		  || gm.bgAlien1Screen.activeSelf || gm.bgAlien2Screen.activeSelf)
		{
			// This check follows the payouts, so a tick that lands on another screen can still pay
			// before the repeat stops.
			scheduled = false;
			CancelInvoke("pooptime");
			timer = 0;
			shark.transform.localScale = new Vector3(1, 1, 1);
		}
	}

	/// <summary>
	/// Needs poop and coins entries at 0 and 1. An x scale of exactly 1 on sharkparent puts the
	/// poop 60 right and 60 down; any other value mirrors it left and flips it. The coin ignores
	/// facing.
	/// </summary>
	public void poop1()
	{
		poop[0].SetActive(true);
		coins[0].SetActive(true);
		if (sharkparent.transform.localScale.x == 1)
		{
			poop[0].transform.localScale = new Vector3(1, 1, 1);
			poop[0].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + 60, sharkparent.transform.localPosition.y + -60, 0);
		}
		else
		{
			poop[0].transform.localScale = new Vector3(-1, 1, 1);
			poop[0].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -60, sharkparent.transform.localPosition.y + -60, 0);
		}

		coins[0].transform.localScale = new Vector3(1, 1, 1);
		coins[0].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -10, sharkparent.transform.localPosition.y + -7, 0);
	}

	public void poop2()
	{
		poop[1].SetActive(true);
		coins[1].SetActive(true);
		if (sharkparent.transform.localScale.x == 1)
		{
			poop[1].transform.localScale = new Vector3(1, 1, 1);
			poop[1].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + 60, sharkparent.transform.localPosition.y + -60, 0);
		}
		else
		{
			poop[1].transform.localScale = new Vector3(-1, 1, 1);
			poop[1].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -60, sharkparent.transform.localPosition.y + -60, 0);
		}

		coins[1].transform.localScale = new Vector3(1, 1, 1);
		coins[1].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -10, sharkparent.transform.localPosition.y + -7, 0);
	}

	/// <summary>
	/// Increments FastFingers, then pays a flat 100000 with no multiplier when timer is 0 to 2 or
	/// 4. At 3 a click only counts. The restore starts on any screen.
	/// </summary>
	public void sharkClick()
	{
		PlayerPrefs.SetInt("FastFingers", PlayerPrefs.GetInt("FastFingers") + 1);

		if (timer >= 0 && timer < 3)
		{
			poop1();
			shark.transform.localScale = new Vector3(1, 0.8f, 1);
			StartCoroutine(poopeffecrShark(0.2f));

			temptime = 100000 + double.Parse(PlayerPrefs.GetString("gameCoins"));

			PlayerPrefs.SetString("gameCoins", temptime.ToString());

			gm.gameCoinLabel.text = (gm.Calculations(PlayerPrefs.GetString("gameCoins")));
		}

		if (timer >= 4 && timer < 5)
		{
			poop2();
			shark.transform.localScale = new Vector3(1, 0.8f, 1);
			StartCoroutine(poopeffecrShark(0.2f));

			temptime = 100000 + double.Parse(PlayerPrefs.GetString("gameCoins"));

			PlayerPrefs.SetString("gameCoins", temptime.ToString());

			gm.gameCoinLabel.text = (gm.Calculations(PlayerPrefs.GetString("gameCoins")));
		}
	}

	/// <summary>
	/// Restores scale 1 after waitTime, ending the 0.8 y squash.
	/// </summary>
	IEnumerator poopeffecrShark(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		shark.transform.localScale = new Vector3(1, 1, 1);
	}

	void Update()
	{
		// scheduled stops InvokeRepeating from being queued again on every frame while bg3Screen stays
		// active.
		if (gm.bg3Screen.activeSelf && !scheduled)
		{
			InvokeRepeating("pooptime", 1f, 1f);
			scheduled = true;
		}
	}
}
