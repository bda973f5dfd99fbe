/*
 * Adds coins to the stored balance on a five-second beat tied to the bg2 screen, and on each tap
 * of the shark. Start begins a one-second InvokeRepeating of pooptime, and pooptime cancels it
 * once another listed screen shows. Update starts it again when bg2 returns. Ticks 2 and 4 show
 * poop1 or poop2, squash the shark and add 1000 or 10000 times the multiplier to gameCoins in
 * PlayerPrefs. sharkClick pays flat amounts, keyed on the same timer.
 */
using UnityEngine;
using System.Collections;

public class SharkPoop11 : MonoBehaviour {


    private GameManager gm;


    public GameObject[] poop;
    public GameObject[] coins;
    /// <summary>
    /// Cycles through ticks 1 to 5 and returns to 0 on the fifth.
    /// </summary>
    private int timer = 0;

    public bool compressBool = false;

    public GameObject shark;
    public GameObject sharkparent;


    /// <summary>
    /// Holds the sum between parsing and saving the balance.
    /// </summary>
    private double tempCoins;

    private bool scheduled = false;





    /// <summary>
    ///  Start is called on the frame
    /// </summary>
    void Start()
    {
        gm = (GameManager)FindObjectOfType(typeof(GameManager));
        // Begins ticking immediately; scheduled is set so that the first bg2 frame in Update adds no
        // second repeating call.
        InvokeRepeating("pooptime", 1, 1);
        scheduled = true;

    }

    /// <summary>
    /// Because timer is an int, the tests match tick 2 for poop1 and tick 4 for poop2. Tick 3 is
    /// idle, and tick 5 only resets.
    /// </summary>
    void pooptime () {
		timer = timer + 1;
		float multiplier;
		// specialfood counts only together with doublepoop (4); doublepoop alone gives 2.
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

            // The stored string must parse as a double. With a multiplier of 2, a stored "100"
            // becomes 2000 + 100 = 2100.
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

            // The second drop pays ten times the first.
            tempCoins = 10000 * multiplier + double.Parse(PlayerPrefs.GetString("gameCoins"));
            PlayerPrefs.SetString("gameCoins", tempCoins.ToString());
            gm.gameCoinLabel.text = gm.Calculations(PlayerPrefs.GetString("gameCoins"));
        }
        else if (timer >= 5)
        {
            timer = 0;
        }
		
		// Leaving bg2 for a listed screen stops the beat, clears scheduled, rewinds timer and
		// unsquashes the shark. This check runs after the payout, so the tick that detects the
		// change still pays.
		if ( gm.bg1Screen.activeSelf || gm.bg3Screen.activeSelf || gm.bg4Screen.activeSelf || gm.titansScreen.activeSelf || gm.bgAlien1Screen.activeSelf || gm.bgAlien2Screen.activeSelf)
		{
			scheduled = false;
            CancelInvoke("pooptime");
			timer = 0;
			shark.transform.localScale = new Vector3(1, 1, 1);
		}
		
		
		
		
	}

    /// <summary>
    /// A parent x scale of exactly 1 puts the dropping 75 right and 35 below at normal scale. Any
    /// other value mirrors it 75 left with x scale -1. For example, a parent at (0, 0) with scale
    /// -1 gives (-75, -35).
    /// </summary>
    public void poop1()
    {
        poop[0].SetActive(true);
        coins[0].SetActive(true);

        if (sharkparent.transform.localScale.x == 1)
        {
            poop[0].transform.localScale = new Vector3(1, 1, 1);
            poop[0].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + 75, sharkparent.transform.localPosition.y + -35, 0);
        }

        else
        {
            poop[0].transform.localScale = new Vector3(-1, 1, 1);
            poop[0].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -75, sharkparent.transform.localPosition.y + -35, 0);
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
            poop[1].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + 75, sharkparent.transform.localPosition.y + -35, 0);
        }

        else
        {
            poop[1].transform.localScale = new Vector3(-1, 1, 1);
            poop[1].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -75, sharkparent.transform.localPosition.y + -35, 0);
        }

        coins[1].transform.localScale = new Vector3(1, 1, 1);
        coins[1].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -10, sharkparent.transform.localPosition.y + -7, 0);
    }

    /// <summary>
    /// FastFingers counts every tap, paid or not.
    /// </summary>
    public void sharkClick()
    {
        PlayerPrefs.SetInt("FastFingers", (PlayerPrefs.GetInt("FastFingers") + 1));

        // Timer 0 to 2 pays 1000 and 4 pays 10000, with no multiplier. A tap at 3 has no effect
        // beyond the counter.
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
    /// Skips the restore while compressBool is true.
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
        // scheduled prevents repeated InvokeRepeating calls while bg2 stays visible.
        if (gm.bg2Screen.activeSelf && scheduled == false)
        {
			
            // The first call comes one second after bg2 is seen.
            InvokeRepeating("pooptime", 1, 1);
            scheduled = true;
        }

    }
}
