/*
 * Gives one habitat a repeating 21-second drop cycle. pooptime ticks each second and shows poop[0]
 * with coins[0] at count 10 and poop[1] with coins[1] at count 20, positioned from sharkparent.
 * Each drop briefly shrinks shark and adds 1 or 10 to the gameRubies string stored in PlayerPrefs,
 * then refreshes the GameManager label. sharkAlienClick pays the same drops early. Other screens
 * cancel the repeat, and Update restores it when bgAlien1Screen is active.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AlienPoop6 : MonoBehaviour
{


    private GameManager gm;
    /// <summary>
    /// Slot 0 is the first drop of the cycle and slot 1 the second, so both arrays need two
    /// entries.
    /// </summary>
    public GameObject[] poop, coins;
    int timer;
    public GameObject shark;
    public GameObject sharkparent;
    double temptime;
    /// <summary>
    /// Set by Start and Update when scheduling and cleared by the cancel block; it keeps Update
    /// from adding a second repeat.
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

        // An int in this range can only be 10, so this is the first drop of the cycle.
        if (timer >= 10 && timer < 11)
        {
            poop1();
            shark.transform.localScale = new Vector3(1f, 0.8f, 1f);

            // While this habitat is hidden no coroutine runs, so the squash waits for the
            // other-screen block below to undo it.
            if (gm.bgAlien1Screen.activeSelf == true)
            {
                StartCoroutine(poopeffecrShark(0.2f));
            }
            else
            {
                StopCoroutine("poopeffecrShark");
            }
            // Parse throws on an empty or non-numeric stored string, so the key must already hold
            // a number; e.g. "9" becomes "10".
            temptime = 1f + System.Double.Parse(PlayerPrefs.GetString("gameRubies"));
            PlayerPrefs.SetString("gameRubies", temptime.ToString());
            gm.gameRubiesLabel.text = gm.Calculations(PlayerPrefs.GetString("gameRubies"));
        }
        else if (timer >= 20 && timer < 21)
        {
            poop2();
            shark.transform.localScale = new Vector3(1f, 0.8f, 1f);

            if (gm.bgAlien1Screen.activeSelf == true)
            {
                StartCoroutine(poopeffecrShark(0.2f));
            }
            else
            {
                StopCoroutine("poopeffecrShark");
            }
            temptime = 10f + System.Double.Parse(PlayerPrefs.GetString("gameRubies"));
            PlayerPrefs.SetString("gameRubies", temptime.ToString());
            gm.gameRubiesLabel.text = gm.Calculations(PlayerPrefs.GetString("gameRubies"));
        }
        else if (timer >= 21)
        {
            // Tick 21 just resets, so the count reads 1 on the next tick.
            timer = 0;
        }
        // Any other screen showing stops the schedule, resets the count, restores the shape and
        // clears scheduled so Update can resume later.
        if (gm.bg2Screen.activeSelf == true ||
                   gm.bg3Screen.activeSelf == true ||
                        gm.bg4Screen.activeSelf == true ||
                        gm.titansScreen.activeSelf == true ||
                        gm.bg1Screen.activeSelf == true ||
                        gm.bgAlien2Screen.activeSelf == true
            )
        {
            // Reached after the drop checks, so a drop on this tick is still paid before the
            // repeat stops.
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
        // Only an x scale of exactly 1 counts as facing right; any other value takes the mirrored
        // branch.
        if (sharkparent.transform.localScale.x == 1)
        {
            poop[0].transform.localScale = new Vector3(1f, 1f, 1f);
            // e.g. a parent at (0, 0) puts the drop at (70, -45).
            poop[0].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + 70, sharkparent.transform.localPosition.y + -45, 0);
        }
        else
        {
            poop[0].transform.localScale = new Vector3(-1f, 1f, 1f);
            poop[0].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -70, sharkparent.transform.localPosition.y + -45, 0);
        }


        // The coin keeps this offset whichever way the parent faces.
        coins[0].transform.localScale = new Vector3(1f, 1f, 1f);
        coins[0].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -10, sharkparent.transform.localPosition.y + -7, 0);
    }
    public void poop2()
    {
        poop[1].SetActive(true);
        coins[1].SetActive(true);
        if (sharkparent.transform.localScale.x == 1)
        {
            poop[1].transform.localScale = new Vector3(1f, 1f, 1f);
            poop[1].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + 70, sharkparent.transform.localPosition.y + -45, 0);
        }
        else
        {
            poop[1].transform.localScale = new Vector3(-1f, 1f, 1f);
            poop[1].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -70, sharkparent.transform.localPosition.y + -45, 0);
        }


        coins[1].transform.localScale = new Vector3(1f, 1f, 1f);
        coins[1].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -10, sharkparent.transform.localPosition.y + -7, 0);
    }
    /// <summary>
    /// A click pays from the current count: 0 to 9 gives the first drop and 1, 11 to 20 gives the
    /// second and 10, and exactly 10 pays nothing. The count is untouched, so clicks can repeat and
    /// the timed drops still come.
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
            temptime = 1f + System.Double.Parse(PlayerPrefs.GetString("gameRubies"));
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
            temptime = 10f + System.Double.Parse(PlayerPrefs.GetString("gameRubies"));
            PlayerPrefs.SetString("gameRubies", temptime.ToString());
            gm.gameRubiesLabel.text = gm.Calculations(PlayerPrefs.GetString("gameRubies"));
        }
    }


    /// <summary>
    /// Waits waitTime seconds and sets full size again; several overlapping runs just set the same
    /// scale.
    /// </summary>
    IEnumerator poopeffecrShark(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        shark.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    // Update is called once per frame
    void Update()
    {
        // Polled each frame; a restart begins with the count at 0, about ten seconds before the
        // next timed drop.
        if (gm.bgAlien1Screen.activeSelf == true)
        {
            if (scheduled == false)
            {
                InvokeRepeating("pooptime", 1f, 1f);
                scheduled = true;
            }

        }
    }
}
