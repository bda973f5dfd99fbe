/*
 * Adds coins to the stored balance on a five-second beat tied to the bg2 screen, and on each tap
 * of the shark. Start begins InvokeRepeating of pooptime every second. pooptime cancels it when
 * another listed screen shows, and Update schedules it again on return to bg2. Ticks 2 and 4 show
 * a dropping through poop1 or poop2, squash the shark, and add 1000 or 10000 times the multiplier
 * to gameCoins. sharkClick pays flat amounts chosen by the same timer.
 */
using UnityEngine;
using System.Collections;

public class SharkPoop12 : MonoBehaviour {


    private GameManager gm;


    public GameObject[] poop;
    public GameObject[] coins;
    /// <summary>
    /// Ticks 1 to 5, then back to 0.
    /// </summary>
    private int timer = 0;

    public bool compressBool = false;

    public GameObject shark;
    public GameObject sharkparent;


    private double tempCoins;

    /// <summary>
    /// True while a repeating pooptime call is pending.
    /// </summary>
    private bool scheduled = false;





    /// <summary>
    ///  Start is called on the frame
    /// </summary>
    void Start()
    {
        gm = (GameManager)FindObjectOfType(typeof(GameManager));
        // Ticks from start; scheduled is set so that Update adds no other repeating call on the first
        // bg2 frame.
        InvokeRepeating("pooptime", 1, 1);
        scheduled = true;

    }

    /// <summary>
    /// timer is an int, so tick 2 runs poop1 and tick 4 runs poop2. Tick 3 is idle, and tick 5
    /// rewinds without paying.
    /// </summary>
    void pooptime () {
		timer = timer + 1;
		float multiplier;
		// Both flags give 4, doublepoop alone gives 2, and anything else gives 1.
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

            // The balance must parse as a double. With a multiplier of 1, a stored "42" becomes
            // 1042.
            tempCoins = 1000 * multiplier + double.Parse(PlayerPrefs.GetString("gameCoins"));
            PlayerPrefs.SetString("gameCoins", tempCoins.ToString());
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

            // The second drop of the cycle pays ten times the first.
            tempCoins = 10000 * multiplier + double.Parse(PlayerPrefs.GetString("gameCoins"));
            PlayerPrefs.SetString("gameCoins", tempCoins.ToString());
            gm.gameCoinLabel.text = gm.Calculations(PlayerPrefs.GetString("gameCoins"));
        }
        else if (timer >= 5)
        {
            timer = 0;
        }
		
		
		// The payout above has already happened before a screen change is noticed here. The cancel
		// then resets timer and restores the shark's size.
		if ( gm.bg1Screen.activeSelf || gm.bg3Screen.activeSelf || gm.bg4Screen.activeSelf || gm.titansScreen.activeSelf || gm.bgAlien1Screen.activeSelf || gm.bgAlien2Screen.activeSelf)
		{
			scheduled = false;
            CancelInvoke("pooptime");
			timer = 0;
			shark.transform.localScale = new Vector3(1, 1, 1);
		}
		
			
	}

    /// <summary>
    /// A parent x scale of exactly 1 puts the dropping 80 right and 55 down at normal scale. Any
    /// other value mirrors it 80 left with x scale -1. The coin offset is the same both ways.
    /// </summary>
    public void poop1()
    {
        poop[0].SetActive(true);
        coins[0].SetActive(true);

        if (sharkparent.transform.localScale.x == 1)
        {
            poop[0].transform.localScale = new Vector3(1, 1, 1);
            poop[0].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + 80, sharkparent.transform.localPosition.y + -55, 0);
        }

        else
        {
            poop[0].transform.localScale = new Vector3(-1, 1, 1);
            poop[0].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -80, sharkparent.transform.localPosition.y + -55, 0);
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
            poop[1].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + 80, sharkparent.transform.localPosition.y + -55, 0);
        }

        else
        {
            poop[1].transform.localScale = new Vector3(-1, 1, 1);
            poop[1].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -80, sharkparent.transform.localPosition.y + -55, 0);
        }

        coins[1].transform.localScale = new Vector3(1, 1, 1);
        coins[1].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -10, sharkparent.transform.localPosition.y + -7, 0);
    }

    /// <summary>
    /// FastFingers rises on every tap, even a tap at timer 3.
    /// </summary>
    public void sharkClick()
    {
        PlayerPrefs.SetInt("FastFingers", (PlayerPrefs.GetInt("FastFingers") + 1));

        // Timer 0 to 2 pays a flat 1000 and 4 pays a flat 10000. No multiplier applies, and the
        // active screen is not checked.
        if (timer >= 0 && timer < 3)
        {
            poop1();
            shark.transform.localScale = new Vector3(1, 0.8f, 1);
            StartCoroutine(poopeffecrShark(0.2f));

            tempCoins = 1000 + double.Parse(PlayerPrefs.GetString("gameCoins"));
            PlayerPrefs.SetString("gameCoins", tempCoins.ToString());
            gm.gameCoinLabel.text = gm.Calculations(PlayerPrefs.GetString("gameCoins"));
        }
        else if (timer >= 4 && timer < 5)
        {
            poop2();
            shark.transform.localScale = new Vector3(1, 0.8f, 1);
            StartCoroutine(poopeffecrShark(0.2f));

            tempCoins = 10000 + double.Parse(PlayerPrefs.GetString("gameCoins"));
            PlayerPrefs.SetString("gameCoins", tempCoins.ToString());
            gm.gameCoinLabel.text = gm.Calculations(PlayerPrefs.GetString("gameCoins"));
        }
    }

    /// <summary>
    /// If compressBool is true after the wait, the shark stays squashed.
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
        // scheduled limits restarts to one per visit to bg2.
        if (gm.bg2Screen.activeSelf && scheduled == false)
        {
			
            // Gives a one-second delay, then one call per second.
            InvokeRepeating("pooptime", 1, 1);
            scheduled = true;
        }

    }
}
