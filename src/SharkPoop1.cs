/*
 * Adds coins to the stored balance on a five-second beat while the bg1 screen shows, and on each
 * tap of the shark. Update starts a one-second InvokeRepeating of pooptime once bg1 is active.
 * Each tick advances timer, and on ticks 2 and 4 poop1 or poop2 places a dropping and a coin
 * beside the shark, squashes the shark and adds to gameCoins in PlayerPrefs. sharkClick reads the
 * same timer, so which dropping a tap shows depends on where the beat is.
 */
using UnityEngine;
using System.Collections;

public class SharkPoop1 : MonoBehaviour {


    private GameManager gm;


    public GameObject[] poop;
    public GameObject[] coins;
    /// <summary>
    /// Beat position advanced once a second by pooptime: it runs 1 to 5, and the fifth tick resets
    /// it to 0.
    /// </summary>
    private int timer = 0;

    public bool compressBool = false;

    public GameObject shark;
    public GameObject sharkparent;


    private double temptime;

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
     

    }

    /// <summary>
    /// Runs once a second. timer is an int, so the range tests pick exact ticks: 2 runs poop1, 4
    /// runs poop2, 3 does nothing, and 5 resets without a payout.
    /// </summary>
    void pooptime () {
		timer = timer + 1;
        float multiplier;
        // Both flags at 1 give 4 and doublepoop alone gives 2; specialfood alone leaves the
        // multiplier at 1.
        if(PlayerPrefs.GetInt("specialfood") == 1 && PlayerPrefs.GetInt("doublepoop") == 1)
        {
            multiplier = 4f;
        }
        else if (PlayerPrefs.GetInt("doublepoop") == 1)
        {
            multiplier = 2f;
        }
        else
        {
            multiplier = 1;
        }
        if (timer >= 2 && timer < 3)
        {
            poop1();
            shark.transform.localScale = new Vector3(1, 0.8f, 1);

            if (gm.bg1Screen.activeSelf)
            {
                StartCoroutine(poopeffecrShark(0.2f));
            }
            else
            {
                StopCoroutine("poopeffecrShark");
            }

            // gameCoins is kept as a string that must parse as a double. With doublepoop on, a
            // stored "500" becomes 1 * 2 + 500 = 502 and is saved as "502".
            temptime = 1 * multiplier + double.Parse(PlayerPrefs.GetString("gameCoins"));
            PlayerPrefs.SetString("gameCoins", temptime.ToString());
            gm.gameCoinLabel.text = gm.Calculations(PlayerPrefs.GetString("gameCoins"));
        }
        else if (timer >= 4 && timer < 5)
        {
            poop2();
            shark.transform.localScale = new Vector3(1, 0.8f, 1);

            if (gm.bg1Screen.activeSelf)
            {
                StartCoroutine(poopeffecrShark(0.2f));
            }
            else
            {
                StopCoroutine("poopeffecrShark");
            }

            temptime = 1 * multiplier + double.Parse(PlayerPrefs.GetString("gameCoins"));
            PlayerPrefs.SetString("gameCoins", temptime.ToString());
            gm.gameCoinLabel.text = gm.Calculations(PlayerPrefs.GetString("gameCoins"));
        }
        else if (timer >= 5)
        {
            // The next tick makes timer 1 again, so the cycle repeats every five seconds.
            timer = 0;
        }
		
		
		// Any other screen being active stops the repeating call and clears scheduled, so Update
		// restarts it a second after bg1 shows again.
		if ( gm.bg2Screen.activeSelf || gm.bg3Screen.activeSelf || gm.bg4Screen.activeSelf || gm.titansScreen.activeSelf || gm.bgAlien1Screen.activeSelf || gm.bgAlien2Screen.activeSelf)
		{
			scheduled = false;
            CancelInvoke("pooptime");
			timer = 0;
			shark.transform.localScale = new Vector3(1, 1, 1);
		}
		
		
	}

    /// <summary>
    /// A parent x scale of exactly 1 puts the dropping 41 right and 32 below the parent at normal
    /// scale. Any other value mirrors it 41 to the left with x scale -1. For example, a parent at
    /// (100, 50) with scale 1 gives (141, 18).
    /// </summary>
    public void poop1()
    {
        poop[0].SetActive(true);
        coins[0].SetActive(true);


        if (sharkparent.transform.localScale.x == 1)
        {
            poop[0].transform.localScale = new Vector3(1, 1, 1);
            poop[0].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + 41, sharkparent.transform.localPosition.y + -32, 0);
        }

        else
        {
            poop[0].transform.localScale = new Vector3(-1, 1, 1);
            poop[0].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -41, sharkparent.transform.localPosition.y + -32, 0);
        }

        coins[0].transform.localScale = new Vector3(1, 1, 1);
        // The coin keeps this offset whichever way the shark faces.
        coins[0].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -10, sharkparent.transform.localPosition.y + -7, 0);



    }

    public void poop2()
    {
        poop[1].SetActive(true);
        coins[1].SetActive(true);

        if (sharkparent.transform.localScale.x == 1)
        {
            poop[1].transform.localScale = new Vector3(1, 1, 1);
            poop[1].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + 41, sharkparent.transform.localPosition.y + -32, 0);
        }

        else
        {
            poop[1].transform.localScale = new Vector3(-1, 1, 1);
            poop[1].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -41, sharkparent.transform.localPosition.y + -32, 0);
        }

        coins[1].transform.localScale = new Vector3(1, 1, 1);
        coins[1].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -10, sharkparent.transform.localPosition.y + -7, 0);
    }

    /// <summary>
    /// Every tap counts in FastFingers, even one that pays nothing.
    /// </summary>
    public void sharkClick()
    {
        PlayerPrefs.SetInt("FastFingers", (PlayerPrefs.GetInt("FastFingers") + 1));

        // Timer 0 to 2 shows poop1 and 4 shows poop2; a tap at 3 pays nothing. A tap adds a flat 1
        // with no multiplier and no screen check.
        if (timer >= 0 && timer < 3)
        {
            poop1();
            shark.transform.localScale = new Vector3(1, 0.8f, 1);
            StartCoroutine(poopeffecrShark(0.2f));

            temptime = 1 + double.Parse(PlayerPrefs.GetString("gameCoins"));
            PlayerPrefs.SetString("gameCoins", temptime.ToString());
            gm.gameCoinLabel.text = gm.Calculations(PlayerPrefs.GetString("gameCoins"));
        }
        else if (timer >= 4 && timer < 5)
        {
            poop2();
            shark.transform.localScale = new Vector3(1, 0.8f, 1);
            StartCoroutine(poopeffecrShark(0.2f));

            temptime = 1 + double.Parse(PlayerPrefs.GetString("gameCoins"));
            PlayerPrefs.SetString("gameCoins", temptime.ToString());
            gm.gameCoinLabel.text = gm.Calculations(PlayerPrefs.GetString("gameCoins"));
        }
    }

    /// <summary>
    /// After waitTime the shark returns to full size, unless compressBool is true, which leaves the
    /// squash in place.
    /// </summary>
    IEnumerator poopeffecrShark(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if (compressBool == false)
        {


            shark.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    /// <summary>
    /// scheduled guards against stacking several InvokeRepeating calls on the same method while bg1
    /// stays visible.
    /// </summary>
    void Update()
    {
        if (gm.bg1Screen.activeSelf && scheduled == false)
        {
			
            // The first tick comes one second after bg1 is seen.
            InvokeRepeating("pooptime", 1, 1);
            scheduled = true;
        }

    }
}
