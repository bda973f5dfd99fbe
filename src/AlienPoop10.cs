/*
 * Gives a creature on the second alien screen a one-second tick that, over a 21-tick cycle, shows
 * a drop and a coin and adds rubies to the saved "gameRubies" balance: 10 at tick 10 and 100 at
 * tick 20. A tap pays the same amounts, chosen by where the timer stands. Start begins the ticks,
 * pooptime counts and pays them and cancels itself when another listed screen, bgAlien1Screen
 * included, is showing, and Update registers them again on bgAlien2Screen; scheduled, shared by
 * all three, keeps one repeating call. poop1 and poop2 place the two drops 57 units to one side of
 * the body.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AlienPoop10 : MonoBehaviour
{


    private GameManager gm;
    public GameObject[] poop, coins;
    /// <summary>
    /// Rests only at 0 to 20; reaching 21 resets it in the same tick.
    /// </summary>
    int timer;
    public GameObject shark;
    public GameObject sharkparent;
    double temptime;
    /// <summary>
    /// True while a repeating pooptime call is registered.
    /// </summary>
    bool scheduled;
    // Use this for initialization
    void Start()
    {
        gm = (GameManager)FindObjectOfType(typeof(GameManager));
        InvokeRepeating("pooptime", 1f, 1f);
        scheduled = true;
    }

    void pooptime()
    {
        timer++;

        // For an int this matches exactly tick 10, and the test below exactly tick 20.
        if (timer >= 10 && timer < 11)
        {
            poop1();
            shark.transform.localScale = new Vector3(1f, 0.8f, 1f);

            // Off this screen the squash stays until the leave check below restores it.
            if (gm.bgAlien2Screen.activeSelf == true)
            {
                StartCoroutine(poopeffecrShark(0.2f));
            }
            else
            {
                StopCoroutine("poopeffecrShark");
            }
            // Tick 10 adds 10: a saved "250" becomes "260".
            temptime = 10f + System.Double.Parse(PlayerPrefs.GetString("gameRubies"));
            PlayerPrefs.SetString("gameRubies", temptime.ToString());
            gm.gameRubiesLabel.text = gm.Calculations(PlayerPrefs.GetString("gameRubies"));
        }
        else if (timer >= 20 && timer < 21)
        {
            poop2();
            shark.transform.localScale = new Vector3(1f, 0.8f, 1f);

            if (gm.bgAlien2Screen.activeSelf == true)
            {
                StartCoroutine(poopeffecrShark(0.2f));
            }
            else
            {
                StopCoroutine("poopeffecrShark");
            }
            // Tick 20 pays ten times tick 10: a saved "250" becomes "350".
            temptime = 100f + System.Double.Parse(PlayerPrefs.GetString("gameRubies"));
            PlayerPrefs.SetString("gameRubies", temptime.ToString());
            gm.gameRubiesLabel.text = gm.Calculations(PlayerPrefs.GetString("gameRubies"));
        }
        else if (timer >= 21)
        {
            timer = 0;
        }
        // Runs after the payout, so the tick on which leaving is seen can still pay before the
        // ticks stop.
        if (gm.bg2Screen.activeSelf == true ||
                   gm.bg3Screen.activeSelf == true ||
                        gm.bg4Screen.activeSelf == true ||
                        gm.titansScreen.activeSelf == true ||
                        gm.bg1Screen.activeSelf == true ||
                        gm.bgAlien1Screen.activeSelf == true
            )
        {
            scheduled = false;
            CancelInvoke("pooptime");
            timer = 0;
            shark.transform.localScale = new Vector3(1f, 1f, 1f);
        }

    }
    public void poop1()
    {
        poop[0].SetActive(true);
        coins[0].SetActive(true);
        // Exact float test: a body x scale of exactly 1 puts the drop unmirrored 57 right and 30
        // below the body, and any other scale mirrors it 57 left. With the body at (0, 0) and
        // scale 1 it lands at (57, -30).
        if (sharkparent.transform.localScale.x == 1)
        {
            poop[0].transform.localScale = new Vector3(1f, 1f, 1f);
            poop[0].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + 57, sharkparent.transform.localPosition.y + -30, 0);
        }
        else
        {
            poop[0].transform.localScale = new Vector3(-1f, 1f, 1f);
            poop[0].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -57, sharkparent.transform.localPosition.y + -30, 0);
        }


        coins[0].transform.localScale = new Vector3(1f, 1f, 1f);
        // The coin always sits 10 left and 7 below the body, whichever way it faces.
        coins[0].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -10, sharkparent.transform.localPosition.y + -7, 0);
    }
    public void poop2()
    {
        poop[1].SetActive(true);
        coins[1].SetActive(true);
        if (sharkparent.transform.localScale.x == 1)
        {
            poop[1].transform.localScale = new Vector3(1f, 1f, 1f);
            poop[1].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + 57, sharkparent.transform.localPosition.y + -30, 0);
        }
        else
        {
            poop[1].transform.localScale = new Vector3(-1f, 1f, 1f);
            poop[1].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -57, sharkparent.transform.localPosition.y + -30, 0);
        }


        coins[1].transform.localScale = new Vector3(1f, 1f, 1f);
        coins[1].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -10, sharkparent.transform.localPosition.y + -7, 0);
    }
    /// <summary>
    /// A tap with timer at 0 to 9 pays 10 through the first drop, and with 11 to 20 pays 100
    /// through the second; at exactly 10 nothing happens. There is no screen check and the timer
    /// does not move, so repeated taps in one window each pay.
    /// </summary>
    public void sharkAlienClick()
    {
        if (timer >= 0 && timer < 10)
        {
            poop1();
            shark.transform.localScale = new Vector3(1f, 0.8f, 1f);

            // power up effect
            StartCoroutine(poopeffecrShark(0.2f));

            // update gamerubies
            temptime = 10f + System.Double.Parse(PlayerPrefs.GetString("gameRubies"));
            PlayerPrefs.SetString("gameRubies", temptime.ToString());
            gm.gameRubiesLabel.text = gm.Calculations(PlayerPrefs.GetString("gameRubies"));
        }
        else if (timer >= 11 && timer < 21)
        {
            poop2();
            shark.transform.localScale = new Vector3(1f, 0.8f, 1f);

            // power up effect
            StartCoroutine(poopeffecrShark(0.2f));

            // update gamerubies
            temptime = 100f + System.Double.Parse(PlayerPrefs.GetString("gameRubies"));
            PlayerPrefs.SetString("gameRubies", temptime.ToString());
            gm.gameRubiesLabel.text = gm.Calculations(PlayerPrefs.GetString("gameRubies"));
        }
    }


    IEnumerator poopeffecrShark(float waitTime)
    {
        // The 0.2 second wait is how long the body stays squashed.
        yield return new WaitForSeconds(waitTime);
        shark.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    // Update is called once per frame
    void Update()
    {
        // Re-registers the ticks once per return to this screen; the first comes one second later.
        if (gm.bgAlien2Screen.activeSelf == true)
        {
            if (scheduled == false)
            {
                InvokeRepeating("pooptime", 1f, 1f);
                scheduled = true;
            }

        }
    }
}
