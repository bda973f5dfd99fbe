/*
 * Pays coins on a one-second cycle while the main tank screen (bg1Screen) is shown, and on clicks.
 * Start schedules pooptime every second. Within each five-tick cycle, tick 2 pays a small amount
 * and tick 4 a large one; each payout shows a dropping and coin, squashes the shark, and rewrites
 * the "gameCoins" preference. Another tank screen being active stops ticking and resets the timer
 * until Update sees bg1Screen again. sharkClick pays the same base amounts without the multiplier.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SharkPoop5 : MonoBehaviour {


	/// <summary>
	/// Fetched once in Start and used for screen checks and label updates.
	/// </summary>
	GameManager gm;
	/// <summary>
	/// poop1 uses index 0 and poop2 index 1 of this array and coins.
	/// </summary>
	public GameObject[] poop;
	public GameObject[] coins;
	/// <summary>
	/// Ranges from 0 to 4 between ticks; the tick that reaches 5 resets it.
	/// </summary>
	int timer;
	/// <summary>
	/// Keeps the shark squashed when true.
	/// </summary>
	public bool compressBool;
	public GameObject shark;
	public GameObject sharkparent;
	/// <summary>
	/// Scratch value for the updated coin total.
	/// </summary>
	double temptime;
	/// <summary>
	/// Tracks whether pooptime is currently scheduled.
	/// </summary>
	bool scheduled;
	void Start () {
		gm = (GameManager)FindObjectOfType(typeof(GameManager));
		// Ticks start one second after Start and repeat each second.
		InvokeRepeating("pooptime",1f,1f);
		scheduled = true;

	}

	void pooptime(){
		timer++;
		float multiplier;
		// With specialfood set but doublepoop not, the multiplier stays at 1.
		if (PlayerPrefs.GetInt ("specialfood") == 1 && PlayerPrefs.GetInt ("doublepoop") == 1) {
			multiplier = 4;
		} else if (PlayerPrefs.GetInt ("doublepoop") == 1) {
			
			multiplier = 2;
		} else {
			multiplier = 1;
		}
		// Tick 2 pays 10 × multiplier and tick 4 pays 100 × multiplier; ticks 1 and 3 pay nothing.
		if (timer >= 2 && timer < 3) {
			poop1 ();
			shark.transform.localScale = new Vector3 (1f, 0.8f, 1f);
			// The coroutine restores the shark only while the main tank is shown.
			if (gm.bg1Screen.activeSelf) {
				StartCoroutine (poopeffecrShark (0.2f));
			} else {
				StopCoroutine ("poopeffecrShark");	
			}
			// With both flags set, tick 2 adds 40, and a full cycle adds 110, 220 or 440.
			temptime = 10 * multiplier + double.Parse (PlayerPrefs.GetString ("gameCoins"));
			PlayerPrefs.SetString ("gameCoins", temptime.ToString ());
			gm.gameCoinLabel.text = gm.Calculations(PlayerPrefs.GetString ("gameCoins"));


		} else if (timer >= 4 && timer < 5) {
			
			poop2 ();
			shark.transform.localScale = new Vector3 (1f, 0.8f, 1f);
			if (gm.bg1Screen.activeSelf) {
				StartCoroutine (poopeffecrShark (0.2f));
			} else {
				StopCoroutine ("poopeffecrShark");	
			}
			// This is the larger payout, 100, 200 or 400 depending on the multiplier.
			temptime = 100 * multiplier + double.Parse (PlayerPrefs.GetString ("gameCoins"));
			PlayerPrefs.SetString ("gameCoins", temptime.ToString ());
			gm.gameCoinLabel.text = gm.Calculations(PlayerPrefs.GetString ("gameCoins"));
		
		} else if (timer >= 5) {
			
			timer = 0;
		}
		// While any other tank is shown, ticking stops and the cycle resets. Clearing scheduled lets
		// Update restart ticking later.
		if (gm.bg2Screen.activeSelf || gm.bg3Screen.activeSelf || gm.bg4Screen.activeSelf ||gm.titansScreen.activeSelf || gm.bgAlien1Screen.activeSelf || gm.bgAlien2Screen.activeSelf) {
			// Coming after the payout, this still lets the current tick pay before ticking stops.
			scheduled = false;
			CancelInvoke ("pooptime");
			timer = 0;
			shark.transform.localScale = new Vector3 (1f, 1f, 1f);
		
		}
	
	}

	/// <summary>
	/// Positions are taken from sharkparent's local position at the moment of the call.
	/// </summary>
	public void poop1(){
		poop[0].SetActive(true);
		coins[0].SetActive(true);
		// At an x scale of exactly 1, the dropping goes 67 right; at any other scale it is
		// mirrored 67 left. Both are 45 below.
		if (sharkparent.transform.localScale.x == 1) {
			poop [0].transform.localScale = new Vector3 (1f, 1f, 1f);
			poop [0].transform.localPosition = new Vector3 (sharkparent.transform.localPosition.x + 67f, sharkparent.transform.localPosition.y + -45f, 0f);
		} else {
			poop [0].transform.localScale = new Vector3 (-1f, 1f, 1f);
			poop [0].transform.localPosition = new Vector3 (sharkparent.transform.localPosition.x + -67f, sharkparent.transform.localPosition.y + -45f, 0f);
		}
		// The coin's offset (-10, -7) is the same for either facing.
		coins [0].transform.localScale = new Vector3 (1f, 1f, 1f);
		coins [0].transform.localPosition = new Vector3 (sharkparent.transform.localPosition.x + -10f, sharkparent.transform.localPosition.y + -7f, 0f);


	}
	/// <summary>
	/// Does what poop1 does, for index 1.
	/// </summary>
	public void poop2(){
		poop[1].SetActive(true);
		coins[1].SetActive(true);
		if (sharkparent.transform.localScale.x == 1) {
			poop [1].transform.localScale = new Vector3 (1f, 1f, 1f);
			poop [1].transform.localPosition = new Vector3 (sharkparent.transform.localPosition.x + 67f, sharkparent.transform.localPosition.y + -45f, 0f);
		} else {
			poop [1].transform.localScale = new Vector3 (-1f, 1f, 1f);
			poop [1].transform.localPosition = new Vector3 (sharkparent.transform.localPosition.x + -67f, sharkparent.transform.localPosition.y + -45f, 0f);
		}
		coins [1].transform.localScale = new Vector3 (1f, 1f, 1f);
		coins [1].transform.localPosition = new Vector3 (sharkparent.transform.localPosition.x + -10f, sharkparent.transform.localPosition.y + -7f, 0f);



	}

	public void sharkClick(){
		// Counted on every click, including at timer 3, where nothing is paid.
		PlayerPrefs.SetInt ("FastFingers", PlayerPrefs.GetInt ("FastFingers") + 1);
		// Timer 0 to 2 pays 10 and timer 4 pays 100, both without the multiplier.
		if (timer >= 0 && timer < 3) {
			
			poop1 ();
			shark.transform.localScale = new Vector3 (1f, 0.8f, 1f);
			StartCoroutine (poopeffecrShark (0.2f));
			temptime = 10 + double.Parse (PlayerPrefs.GetString ("gameCoins"));
			PlayerPrefs.SetString ("gameCoins", temptime.ToString ());
			gm.gameCoinLabel.text = gm.Calculations(PlayerPrefs.GetString ("gameCoins"));

	
		} else if (timer >= 4 && timer < 5) {
			
			poop2 ();
			shark.transform.localScale = new Vector3 (1f, 0.8f, 1f);
			StartCoroutine (poopeffecrShark (0.2f));
			temptime = 100 + double.Parse (PlayerPrefs.GetString ("gameCoins"));
			PlayerPrefs.SetString ("gameCoins", temptime.ToString ());
			gm.gameCoinLabel.text = gm.Calculations(PlayerPrefs.GetString ("gameCoins"));

		}
	}

	/// <summary>
	/// Returns the shark to full height after waitTime, unless compressBool is set.
	/// </summary>
	IEnumerator poopeffecrShark(float waitTime){
		yield return new WaitForSeconds (waitTime);
			if (compressBool == false) {
				shark.transform.localScale = new Vector3 (1f, 1f, 1f);
			}
	}

	void Update(){
		// scheduled ensures ticking is restarted only once per return to the main tank.
		if (gm.bg1Screen.activeSelf && scheduled == false) {
			// The timer was zeroed when ticking stopped, so the cycle starts over.
			InvokeRepeating ("pooptime", 1f, 1f);
			scheduled = true;
		}
	}

}
