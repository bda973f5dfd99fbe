/*
 * Pays coins on a one-second cycle while the main tank screen (bg1Screen) is shown, and on clicks.
 * Start schedules pooptime every second. On ticks 2 and 4 of each five-tick cycle it shows a
 * dropping (poop1 or poop2), squashes the shark, adds coins to the "gameCoins" preference and
 * refreshes gm's coin label. Showing any of six other screens cancels the ticking, and Update
 * restarts it once bg1Screen is active again. The coin total lives as a string in PlayerPrefs, so
 * every payout parses it, adds, and writes it back.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SharkPoop2 : MonoBehaviour
{

	/// <summary>
	/// Found once in Start; supplies the screens checked on every tick and the coin label.
	/// </summary>
	GameManager gm;
	/// <summary>
	/// Needs at least two entries, as does coins: index 0 goes with tick 2 (poop1), index 1 with
	/// tick 4 (poop2).
	/// </summary>
	public GameObject[] poop;
	public GameObject[] coins;
	/// <summary>
	/// Between ticks this holds 0 to 4, because reaching 5 resets it to 0 within the same tick.
	/// </summary>
	int timer;
	/// <summary>
	/// When true, poopeffecrShark leaves the shark squashed instead of restoring its scale.
	/// </summary>
	public bool compressBool;
	public GameObject shark;
	public GameObject sharkparent;

	/// <summary>
	/// Holds the new coin total until it is written back as a string.
	/// </summary>
	double temptime;
	/// <summary>
	/// True while pooptime is scheduled, so Update does not schedule a second repeating call.
	/// </summary>
	bool scheduled;
	void Start ()
	{
		gm = (GameManager)FindObjectOfType (typeof(GameManager));
		// The first tick fires one second after Start, then one fires every second.
		InvokeRepeating ("pooptime", 1f, 1f);
		scheduled = true;

	}

	void pooptime ()
	{
		timer++;
		float multiplier;
		// specialfood alone gives no bonus; it only turns doublepoop's 2 into 4.
		if (PlayerPrefs.GetInt ("specialfood") == 1 && PlayerPrefs.GetInt ("doublepoop") == 1) {
			multiplier = 4;
		} else if (PlayerPrefs.GetInt ("doublepoop") == 1) {
			
			multiplier = 2;
		} else {
			multiplier = 1;
		}
		// Ticks 1 and 3 pay nothing, tick 2 pays here and tick 4 below, and tick 5 resets, so the
		// next tick is 1 again and a cycle lasts five seconds.
		if (timer >= 2 && timer < 3) {
			poop1 ();
			shark.transform.localScale = new Vector3 (1f, 0.8f, 1f);
			// The restore runs only while the main tank is visible; otherwise the squash stays
			// until the screen check below resets it.
			if (gm.bg1Screen.activeSelf) {

				StartCoroutine (poopeffecrShark (0.2f));
			} else {
				StopCoroutine ("poopeffecrShark");
			}
			// Each payout here adds 1 × multiplier, so a full cycle adds 2, 4 or 8 coins.
			temptime = 1 * multiplier + double.Parse (PlayerPrefs.GetString ("gameCoins"));
			PlayerPrefs.SetString ("gameCoins", temptime.ToString ());
			gm.gameCoinLabel.text = gm.Calculations (PlayerPrefs.GetString ("gameCoins"));


		} else if (timer >= 4 && timer < 5) {

			poop2 ();
			shark.transform.localScale = new Vector3 (1f, 0.8f, 1f);
			if (gm.bg1Screen.activeSelf) {
				StartCoroutine (poopeffecrShark (0.2f));
			} else {
				StopCoroutine ("poopeffecrShark");
			}
			temptime = 1 * multiplier + double.Parse (PlayerPrefs.GetString ("gameCoins"));
			PlayerPrefs.SetString ("gameCoins", temptime.ToString ());
			gm.gameCoinLabel.text = gm.Calculations (PlayerPrefs.GetString ("gameCoins"));
		
		} else if (timer >= 5) {
			
			timer = 0;
		}
		// While any other tank is shown, ticking stops and the cycle restarts from 0. Clearing
		// scheduled lets Update restart ticking once bg1Screen is active again.
		if (gm.bg2Screen.activeSelf || gm.bg3Screen.activeSelf || gm.bg4Screen.activeSelf || gm.titansScreen.activeSelf || gm.bgAlien1Screen.activeSelf || gm.bgAlien2Screen.activeSelf) {
			// This check runs after the payout, so a tick landing on 2 or 4 still pays once before
			// ticking stops.
			scheduled = false;
			CancelInvoke ("pooptime");
			timer = 0;
			shark.transform.localScale = new Vector3 (1f, 1f, 1f);
		
		}
	
	}

	public void poop1 ()
	{
		poop [0].SetActive (true);
		coins [0].SetActive (true);
		// Only an exact x scale of 1 counts as the default facing; any other value mirrors the
		// dropping and puts it 50 right of the parent instead of 50 left, 30 below.
		if (sharkparent.transform.localScale.x == 1) {
			poop [0].transform.localScale = new Vector3 (1f, 1f, 1f);
			poop [0].transform.localPosition = new Vector3 (sharkparent.transform.localPosition.x + -50f, sharkparent.transform.localPosition.y + -30f, 0f);
		} else {
			poop [0].transform.localScale = new Vector3 (-1f, 1f, 1f);
			poop [0].transform.localPosition = new Vector3 (sharkparent.transform.localPosition.x + 50f, sharkparent.transform.localPosition.y + -30f, 0f);
		}
		// The coin always sits 10 left and 7 below the parent, whichever way the shark faces.
		coins [0].transform.localScale = new Vector3 (1f, 1f, 1f);
		coins [0].transform.localPosition = new Vector3 (sharkparent.transform.localPosition.x + -10f, sharkparent.transform.localPosition.y + -7f, 0f);
	}

	/// <summary>
	/// Same placement as poop1, using index 1 of both arrays.
	/// </summary>
	public void poop2 ()
	{
		poop [1].SetActive (true);
		coins [1].SetActive (true);
		if (sharkparent.transform.localScale.x == 1) {
			poop [1].transform.localScale = new Vector3 (1f, 1f, 1f);
			poop [1].transform.localPosition = new Vector3 (sharkparent.transform.localPosition.x + -50f, sharkparent.transform.localPosition.y + -30f, 0f);
		} else {
			poop [1].transform.localScale = new Vector3 (-1f, 1f, 1f);
			poop [1].transform.localPosition = new Vector3 (sharkparent.transform.localPosition.x + 50f, sharkparent.transform.localPosition.y + -30f, 0f);
		}
		coins [1].transform.localScale = new Vector3 (1f, 1f, 1f);
		coins [1].transform.localPosition = new Vector3 (sharkparent.transform.localPosition.x + -10f, sharkparent.transform.localPosition.y + -7f, 0f);
	}

	public void sharkClick ()
	{
		// Every click counts toward FastFingers, including one at timer 3 that pays nothing.
		PlayerPrefs.SetInt ("FastFingers", PlayerPrefs.GetInt ("FastFingers") + 1);	
		// Clicks pay a flat 1 with no multiplier: timer 0 to 2 shows the first dropping, timer 4
		// the second, and timer 3 pays nothing.
		if (timer >= 0 && timer < 3) {

			poop1 ();
			shark.transform.localScale = new Vector3 (1f, 0.8f, 1f);
			StartCoroutine (poopeffecrShark (0.2f));
			temptime = 1 + double.Parse (PlayerPrefs.GetString ("gameCoins"));
			PlayerPrefs.SetString ("gameCoins", temptime.ToString ());
			gm.gameCoinLabel.text = gm.Calculations (PlayerPrefs.GetString ("gameCoins"));


		} else if (timer >= 4 && timer < 5) {

			poop2 ();
			shark.transform.localScale = new Vector3 (1f, 0.8f, 1f);
			StartCoroutine (poopeffecrShark (0.2f));
			temptime = 1 + double.Parse (PlayerPrefs.GetString ("gameCoins"));
			PlayerPrefs.SetString ("gameCoins", temptime.ToString ());
			gm.gameCoinLabel.text = gm.Calculations (PlayerPrefs.GetString ("gameCoins"));

		}
	}

	/// <summary>
	/// After waitTime seconds, undoes the 0.8 vertical squash set by the caller.
	/// </summary>
	IEnumerator poopeffecrShark (float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		if (!compressBool) {
			shark.transform.localScale = new Vector3 (1f, 1f, 1f);
		}
	}

	void Update ()
	{
		// scheduled ensures ticking is restarted only once per return to the main tank.
		if (gm.bg1Screen.activeSelf && scheduled == false) {
			// When ticking restarts, timer is already 0 from the cancel, so the first payout comes
			// two seconds later.
			InvokeRepeating ("pooptime", 1f, 1f);
			scheduled = true;
		}

	}
}
