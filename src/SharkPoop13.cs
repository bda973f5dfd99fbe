/*
 * Adds coins to the stored balance on a five-second beat tied to the bg3 screen, and on each tap
 * of the shark. Start begins a one-second InvokeRepeating of pooptime. pooptime cancels it when
 * another listed screen shows, and Update reschedules it when bg3 is active again. On ticks 2 and
 * 4 poop1 or poop2 places a dropping and a coin, the shark is squashed, and 10000 times the
 * multiplier is added to gameCoins. poopeffecrShark restores the shark's size 0.2 seconds later.
 */
using UnityEngine;
using System.Collections;

public class SharkPoop13 : MonoBehaviour {


    private GameManager gm;


    public GameObject[] poop;
    public GameObject[] coins;
    /// <summary>
    /// Runs 1 to 5 and returns to 0 on the fifth tick, so two payouts fall in every five seconds.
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
        // Ticks from start; scheduled is set so that Update adds no second repeating call on the first
        // bg3 frame.
        InvokeRepeating("pooptime", 1, 1);
        scheduled = true;

    }

    /// <summary>
    /// timer is an int, so the tests pick tick 2 for poop1 and tick 4 for poop2. Tick 3 is idle,
    /// and tick 5 resets.
    /// </summary>
    void pooptime () {
		timer = timer + 1;
		
		float multiplier;
		// Both flags at 1 give 4 and doublepoop alone gives 2; otherwise the multiplier is 1.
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

            if (gm.bg3Screen.activeSelf)
            {
                StartCoroutine(poopeffecrShark(0.2f));
            }
            else
            {
                StopCoroutine("poopeffecrShark");
            }

            // The balance must parse as a double. With a multiplier of 4, a stored "0" becomes
            // 40000.
            tempCoins = 10000 * multiplier + double.Parse(PlayerPrefs.GetString("gameCoins"));
            PlayerPrefs.SetString("gameCoins", tempCoins.ToString());
            gm.gameCoinLabel.text = gm.Calculations(PlayerPrefs.GetString("gameCoins"));
        }
        else if (timer >= 4 && timer < 5)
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

            // Both drops of the cycle pay the same amount.
            tempCoins = 10000 * multiplier + double.Parse(PlayerPrefs.GetString("gameCoins"));
            PlayerPrefs.SetString("gameCoins", tempCoins.ToString());
            gm.gameCoinLabel.text = gm.Calculations(PlayerPrefs.GetString("gameCoins"));
        }
        else if (timer >= 5)
        {
            timer = 0;
        }
		
		
		// Any screen other than bg3 stops the beat and clears scheduled for a restart.
		if ( gm.bg1Screen.activeSelf || gm.bg2Screen.activeSelf || gm.bg4Screen.activeSelf || gm.titansScreen.activeSelf || gm.bgAlien1Screen.activeSelf || gm.bgAlien2Screen.activeSelf)
		{
			scheduled = false;
            CancelInvoke("pooptime");
			timer = 0;
			// Restores full size, since the tick above may have squashed the shark without a
			// restoring coroutine.
			shark.transform.localScale = new Vector3(1, 1, 1);
		}
		
			

		
	}

    /// <summary>
    /// A parent x scale of exactly 1 puts the dropping 65 right and 40 below at normal scale. Any
    /// other value mirrors it 65 left with x scale -1. The coin sits 10 left and 7 below the parent
    /// either way.
    /// </summary>
    public void poop1()
    {
        poop[0].SetActive(true);
        coins[0].SetActive(true);

        if (sharkparent.transform.localScale.x == 1)
        {
            poop[0].transform.localScale = new Vector3(1, 1, 1);
            poop[0].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + 65, sharkparent.transform.localPosition.y + -40, 0);
        }

        else
        {
            poop[0].transform.localScale = new Vector3(-1, 1, 1);
            poop[0].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -65, sharkparent.transform.localPosition.y + -40, 0);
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
            poop[1].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + 65, sharkparent.transform.localPosition.y + -40, 0);
        }

        else
        {
            poop[1].transform.localScale = new Vector3(-1, 1, 1);
            poop[1].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -65, sharkparent.transform.localPosition.y + -40, 0);
        }

        coins[1].transform.localScale = new Vector3(1, 1, 1);
        coins[1].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -10, sharkparent.transform.localPosition.y + -7, 0);
    }

    /// <summary>
    /// FastFingers counts every tap, including one at timer 3 that pays nothing.
    /// </summary>
    public void sharkClick()
    {
        PlayerPrefs.SetInt("FastFingers", (PlayerPrefs.GetInt("FastFingers") + 1));

        // Timer 0 to 2 shows poop1 and 4 shows poop2. Each pays a flat 10000 with no multiplier.
        if (timer >= 0 && timer < 3)
        {
            poop1();
            shark.transform.localScale = new Vector3(1, 0.8f, 1);
            StartCoroutine(poopeffecrShark(0.2f));

            tempCoins = 10000 + double.Parse(PlayerPrefs.GetString("gameCoins"));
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
    /// Waits waitTime seconds, then always returns the shark to full size.
    /// </summary>
    IEnumerator poopeffecrShark(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        shark.transform.localScale = new Vector3(1, 1, 1);
    }

    void Update()
    {
        // scheduled keeps one repeating call per visit to bg3.
        if (gm.bg3Screen.activeSelf && scheduled == false)
        {
			
            // The first tick comes one second after bg3 is seen.
            InvokeRepeating("pooptime", 1, 1);
            scheduled = true;
        }

    }
}
