/*
 * Runs a timed drop cycle for one habitat. Once a second pooptime counts up. At count 10 it shows
 * poop[0] and coins[0] beside sharkparent, and at count 20 it shows poop[1] and coins[1]. Each
 * drop shrinks shark's height to 0.8 for a moment and adds to the numeric gameRubies string in
 * PlayerPrefs before refreshing the GameManager label. sharkAlienClick grants the same drops early
 * according to the count. Showing any listed other screen cancels the repeat, and Update starts it
 * again once bgAlien1Screen is active.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AlienPoop5 : MonoBehaviour
{


    private GameManager gm;
    /// <summary>
    /// Index 0 serves the count-10 drop and index 1 the count-20 drop, so each array needs two
    /// entries.
    /// </summary>
    public GameObject[] poop, coins;
    int timer;
    public GameObject shark;
    public GameObject sharkparent;
    double temptime;
    /// <summary>
    /// True while pooptime repeats; Update schedules again only when this is false, so repeats do
    /// not stack.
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

        // With an int count this matches only 10; ticks 1 to 9 do nothing.
        if (timer >= 10 && timer < 11)
        {
            poop1();
            shark.transform.localScale = new Vector3(1f, 0.8f, 1f);

            // The coroutine undoes the squash only while this habitat shows; otherwise the shape
            // stays squashed until the other-screen block below or a later coroutine resets it.
            if (gm.bgAlien1Screen.activeSelf == true)
            {
                StartCoroutine(poopeffecrShark(0.2f));
            }
            else
            {
                StopCoroutine("poopeffecrShark");
            }
            // Double.Parse throws if the stored string is empty or not a number, so gameRubies
            // must already hold one; e.g. "41" is saved back as "42".
            temptime = 1f + System.Double.Parse(PlayerPrefs.GetString("gameRubies"));
            PlayerPrefs.SetString("gameRubies", temptime.ToString());
            // The label is built from the stored string, so it shows exactly what was saved.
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
            // Tick 21 only resets, so the next tick counts 1 and drops land on ticks 10 and 20 of
            // every 21-tick cycle.
            timer = 0;
        }
        // When any other screen is showing, this stops the schedule, clears the count and restores
        // the shape. Clearing scheduled lets Update restart the timer when this habitat is shown again.
        if (gm.bg2Screen.activeSelf == true ||
                   gm.bg3Screen.activeSelf == true ||
                        gm.bg4Screen.activeSelf == true ||
                        gm.titansScreen.activeSelf == true ||
                        gm.bg1Screen.activeSelf == true ||
                        gm.bgAlien2Screen.activeSelf == true
            )
        {
            // This runs after the drop checks, so a drop due on this tick is still granted before
            // the repeat stops.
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
        // Exact float test: only an x scale of exactly 1 puts the drop on the right, and any other
        // value, such as -1, mirrors it left.
        if (sharkparent.transform.localScale.x == 1)
        {
            poop[0].transform.localScale = new Vector3(1f, 1f, 1f);
            // e.g. a parent at (100, 50) puts the drop at (167, 5).
            poop[0].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + 67, sharkparent.transform.localPosition.y + -45, 0);
        }
        else
        {
            poop[0].transform.localScale = new Vector3(-1f, 1f, 1f);
            poop[0].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -67, sharkparent.transform.localPosition.y + -45, 0);
        }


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
            poop[1].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + 67, sharkparent.transform.localPosition.y + -45, 0);
        }
        else
        {
            poop[1].transform.localScale = new Vector3(-1f, 1f, 1f);
            poop[1].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -67, sharkparent.transform.localPosition.y + -45, 0);
        }


        coins[1].transform.localScale = new Vector3(1f, 1f, 1f);
        coins[1].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -10, sharkparent.transform.localPosition.y + -7, 0);
    }
    /// <summary>
    /// Grants a drop early from the current count: 0 to 9 gives the first drop and 1, 11 to 20
    /// gives the second and 10, and exactly 10 gives nothing. The count is left unchanged, so every
    /// click in range pays and the timed drop still follows.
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
    /// Waits waitTime seconds, then restores full size; overlapping runs just set the same scale.
    /// </summary>
    IEnumerator poopeffecrShark(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        shark.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    // Update is called once per frame
    void Update()
    {
        // After a cancel the count is 0, so the first timed drop after returning comes about ten
        // seconds later.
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
