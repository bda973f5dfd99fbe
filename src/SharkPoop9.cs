/*
 * Drives one shark on the bg2 screen from a once-a-second tick that counts a timer through a
 * five-tick cycle, dropping poop and coin objects beside the shark and adding coins to the saved
 * balance on ticks 2 and 4. Each drop squashes the shark vertically and starts a short coroutine
 * that restores its scale. Update starts the repeating tick whenever bg2 is showing and no tick is
 * scheduled, and pooptime cancels the tick when another listed screen is active. Taps through
 * sharkClick read the same timer to choose their payout but never advance it.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Same cycle as the bg1 sharks but tied to the bg2 screen, paying 100 on tick 2 and 1000 on tick
/// 4.
/// </summary>
public class SharkPoop9 : MonoBehaviour {


    /// <summary>
    /// Set in Start; pooptime, sharkClick and Update all read it, and Start runs before the first
    /// Update.
    /// </summary>
    private GameManager gm;


    /// <summary>
    /// Slot 0 is used on tick 2 and slot 1 on tick 4, so each array needs at least two entries.
    /// </summary>
    public GameObject[] poop;
    public GameObject[] coins;
    private int timer = 0;

    /// <summary>
    /// While true, the coroutine leaves the shark squashed.
    /// </summary>
    public bool compressBool = false;

    public GameObject shark;
    public GameObject sharkparent;


    private double temptime;

    private bool scheduled = false;





    /// <summary>
    ///  Start is called on the frame
    /// </summary>
    void Start()
    {
        gm = (GameManager)FindObjectOfType(typeof(GameManager));
        // Starts ticking at once even before Update sees bg2; scheduled is set so that the first bg2
        // frame adds no second repeating call.
        InvokeRepeating("pooptime", 1, 1);
        scheduled = true;

    }

    void pooptime () {
		timer = timer + 1;
		
		float multiplier;
		// The specialfood flag only matters together with doublepoop: both set gives 4, doublepoop
		// alone gives 2, and specialfood alone still gives 1.
		if ( PlayerPrefs.GetInt ("specialfood") == 1 && PlayerPrefs.GetInt ("doublepoop") == 1 )
		{
			multiplier = 4;
		}
		else if ( PlayerPrefs.GetInt ("doublepoop") == 1 )
		{
			multiplier = 2;
		}
		else
		{
			multiplier = 1;
		}
		
		
        // The timer runs 1 to 5 and is set back to 0 on tick 5, so ticks 1 and 3 pay nothing and a
        // full cycle takes five seconds.
        if (timer >= 2 && timer < 3)
        {
            poop1();
            shark.transform.localScale = new Vector3(1, 0.8f, 1);

            if (gm.bg2Screen.activeSelf)
            {
                StartCoroutine(poopeffecrShark(0.2f));
            }
            else
            {
                StopCoroutine("poopeffecrShark");
            }

            // Tick 2 pays 100 times the multiplier, e.g. with 2x: 100 * 2 + 500 = 700.
            temptime = 100 * multiplier + double.Parse(PlayerPrefs.GetString("gameCoins"));
            // The balance is stored as text, so each payout parses it, adds to it and writes it
            // back before Calculations formats the label.
            PlayerPrefs.SetString("gameCoins", temptime.ToString());
            gm.gameCoinLabel.text = gm.Calculations(PlayerPrefs.GetString("gameCoins"));
        }
        else if (timer >= 4 && timer < 5)
        {
            poop2();
            shark.transform.localScale = new Vector3(1, 0.8f, 1);

            if (gm.bg2Screen.activeSelf)
            {
                StartCoroutine(poopeffecrShark(0.2f));
            }
            else
            {
                StopCoroutine("poopeffecrShark");
            }

            // Tick 4 pays ten times tick 2, e.g. with 4x: 1000 * 4 = 4000 added.
            temptime = 1000 * multiplier + double.Parse(PlayerPrefs.GetString("gameCoins"));
            PlayerPrefs.SetString("gameCoins", temptime.ToString());
            gm.gameCoinLabel.text = gm.Calculations(PlayerPrefs.GetString("gameCoins"));
        }
        else if (timer >= 5)
        {
            timer = 0;
        }
		
		// Leaving bg2 for any listed screen stops ticking and clears scheduled so Update restarts it on
		// return.
		if ( gm.bg1Screen.activeSelf || gm.bg3Screen.activeSelf || gm.bg4Screen.activeSelf || gm.titansScreen.activeSelf || gm.bgAlien1Screen.activeSelf || gm.bgAlien2Screen.activeSelf)
		{
			scheduled = false;
            CancelInvoke("pooptime");
			timer = 0;
			// Undoes any squash at once, because the cycle stops here.
			shark.transform.localScale = new Vector3(1, 1, 1);
		}
		
		
			
		
	}

    public void poop1()
    {
        poop[0].SetActive(true);
        coins[0].SetActive(true);

        // An x scale of exactly 1 places the poop 55 units to the right; any other value mirrors
        // it to the left and flips it. The coin offset is the same either way.
        if (sharkparent.transform.localScale.x == 1)
        {
            poop[0].transform.localScale = new Vector3(1, 1, 1);
            poop[0].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + 55, sharkparent.transform.localPosition.y + -30, 0);
        }

        else
        {
            poop[0].transform.localScale = new Vector3(-1, 1, 1);
            poop[0].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -55, sharkparent.transform.localPosition.y + -30, 0);
        }

        coins[0].transform.localScale = new Vector3(1, 1, 1);
        coins[0].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -10, sharkparent.transform.localPosition.y + -7, 0);
    }

    /// <summary>
    /// Same placement as poop1, using the second slot of each array.
    /// </summary>
    public void poop2()
    {
        poop[1].SetActive(true);
        coins[1].SetActive(true);

        if (sharkparent.transform.localScale.x == 1)
        {
            poop[1].transform.localScale = new Vector3(1, 1, 1);
            poop[1].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + 55, sharkparent.transform.localPosition.y + -30, 0);
        }

        else
        {
            poop[1].transform.localScale = new Vector3(-1, 1, 1);
            poop[1].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -55, sharkparent.transform.localPosition.y + -30, 0);
        }

        coins[1].transform.localScale = new Vector3(1, 1, 1);
        coins[1].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -10, sharkparent.transform.localPosition.y + -7, 0);
    }

    /// <summary>
    /// Tap pays 100 or 1000 with no boost multiplier and bumps the FastFingers count.
    /// </summary>
    public void sharkClick()
    {
        PlayerPrefs.SetInt("FastFingers", (PlayerPrefs.GetInt("FastFingers") + 1));

        // Timer values 0 to 2 pay 100 and 4 pays 1000; a tap at timer 3 pays nothing, since no
        // branch matches it.
        if (timer >= 0 && timer < 3)
        {
            poop1();
            shark.transform.localScale = new Vector3(1, 0.8f, 1);
            StartCoroutine(poopeffecrShark(0.2f));

            temptime = 100 + double.Parse(PlayerPrefs.GetString("gameCoins"));
            PlayerPrefs.SetString("gameCoins",temptime.ToString());
            gm.gameCoinLabel.text = gm.Calculations(PlayerPrefs.GetString("gameCoins"));
        }
        else if (timer >= 4 && timer < 5)
        {
            poop2();
            shark.transform.localScale = new Vector3(1, 0.8f, 1);
            StartCoroutine(poopeffecrShark(0.2f));

            temptime = 1000 + double.Parse(PlayerPrefs.GetString("gameCoins"));
            PlayerPrefs.SetString("gameCoins", temptime.ToString());
            gm.gameCoinLabel.text = gm.Calculations(PlayerPrefs.GetString("gameCoins"));
        }
    }

    /// <summary>
    /// Waits waitTime seconds and then restores the shark's normal scale unless compressBool is
    /// set.
    /// </summary>
    IEnumerator poopeffecrShark(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if (compressBool == false)
        {

            shark.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    void Update()
    {
        // scheduled ensures only one repeating call is added per visit to bg2.
        if (gm.bg2Screen.activeSelf && scheduled == false)
        {
			
            // The first tick comes one second after bg2 is seen, and then one every second.
            InvokeRepeating("pooptime", 1, 1);
            scheduled = true;
        }

    }
}
