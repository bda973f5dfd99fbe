/*
 * Gives a creature on the first alien screen a one-second tick that, over a 21-tick cycle, shows a
 * drop and a coin and adds one ruby to the saved "gameRubies" balance at ticks 10 and 20; a tap
 * pays the same way at most other times. Start begins the ticks, pooptime counts and pays them and
 * cancels itself once another listed screen is showing, and Update registers them again when
 * bgAlien1Screen returns. The scheduled flag they share keeps one repeating call at a time. Each
 * drop squashes the body, and poopeffecrShark restores it 0.2 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AlienPoop1 : MonoBehaviour
{
    private GameManager gm;
    public GameObject[] poop;
    public GameObject[] coins;
    /// <summary>
    /// Rests only at 0 to 20, because reaching 21 resets it within the same tick.
    /// </summary>
    private int timer;
    public GameObject shark;
    public GameObject sharkparent;
    double temptime;
    /// <summary>
    /// True while a repeating pooptime call is registered.
    /// </summary>
    bool scheduled;
    // Start is called before the first frame update
    void Start()
    {
        gm = (GameManager)FindObjectOfType(typeof(GameManager));
        InvokeRepeating("pooptime", 1, 1);
        scheduled = true;
    }

    void pooptime()
    {
        timer++;
        // For an int these tests match exactly 10 and, below, exactly 20, so only two of every 21
        // ticks pay.
        if (timer >= 10 && timer < 11)
        {
            poop1();
            shark.transform.localScale = new Vector3(1f, 0.8f, 1f);
            // Off this screen the squash stays; if one of the screens listed below is showing, the
            // check at the end of this call restores the scale.
            if (gm.bgAlien1Screen.activeSelf == true)
            {
                StartCoroutine(poopeffecrShark(0.2f));
            } else
            {
                StopCoroutine("poopeffecrShark");
            }
            // The balance is kept as text and must parse as a double; for example "41" becomes 42
            // and is written back as "42".
            temptime = 1 + double.Parse(PlayerPrefs.GetString("gameRubies"));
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
            temptime = 1 + double.Parse(PlayerPrefs.GetString("gameRubies"));
            PlayerPrefs.SetString("gameRubies", temptime.ToString());
            gm.gameRubiesLabel.text = gm.Calculations(PlayerPrefs.GetString("gameRubies"));
        }
        else if (timer >= 21)
        {
            timer = 0;
        }

        // Leaving for any listed screen stops the ticks, zeroes the cycle and restores the
        // creature's scale. Clearing scheduled lets Update restart the ticks when this screen is shown
        // again.
        if (gm.bg2Screen.activeSelf == true || gm.bg3Screen.activeSelf == true || gm.bg4Screen.activeSelf == true || gm.titansScreen.activeSelf == true || gm.bg1Screen.activeSelf == true || gm.bgAlien2Screen.activeSelf == true)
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
        // Exact float test: only a body x scale of exactly 1 gets the unmirrored drop 50 left and
        // 30 below the body, and any other scale mirrors it to 50 right. With the body at (200,
        // 100) and scale 1, the drop lands at (150, 70).
        if(sharkparent.transform.localScale.x == 1f)
        {
            poop[0].transform.localScale = new Vector3(1f, 1f, 1f);
            poop[0].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x +-50f, sharkparent.transform.localPosition.y +-30f, 0f);
        } else
        {
            poop[0].transform.localScale = new Vector3(-1f, 1f, 1f);
            poop[0].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x +50f, sharkparent.transform.localPosition.y +-30f, 0f);
        }
        // The coin ignores facing and always sits 10 left and 7 below the body, at (190, 93) in
        // the example above.
        coins[0].transform.localScale = new Vector3(1f, 1f, 1f);
        coins[0].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -10f, sharkparent.transform.localPosition.y + -7f, 0f);
    }

    public void poop2()
    {
        poop[1].SetActive(true);
        coins[1].SetActive(true);
        if (sharkparent.transform.localScale.x == 1f)
        {
            poop[1].transform.localScale = new Vector3(1f, 1f, 1f);
            poop[1].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -50f, sharkparent.transform.localPosition.y + -30f, 0f);
        }
        else
        {
            poop[1].transform.localScale = new Vector3(-1f, 1f, 1f);
            poop[1].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + 50f, sharkparent.transform.localPosition.y + -30f, 0f);
        }
        coins[1].transform.localScale = new Vector3(1f, 1f, 1f);
        coins[1].transform.localPosition = new Vector3(sharkparent.transform.localPosition.x + -10f, sharkparent.transform.localPosition.y + -7f, 0f);
    }

    /// <summary>
    /// A tap with timer at 0 to 9 shows the first drop, and with 11 to 20 the second, each paying
    /// one ruby; at exactly 10 it pays nothing. It neither checks the screen nor advances the
    /// timer, so repeated taps within one window pay each time.
    /// </summary>
    public void sharkAlienClick()
    {
        if (timer >= 0 && timer < 10)
        {
            poop1();
            shark.transform.localScale = new Vector3(1f, 0.8f, 1f);
            StartCoroutine(poopeffecrShark(0.2f));
            temptime = 1 + double.Parse(PlayerPrefs.GetString("gameRubies"));
            PlayerPrefs.SetString("gameRubies", temptime.ToString());
            gm.gameRubiesLabel.text = gm.Calculations(PlayerPrefs.GetString("gameRubies"));
        }
        else if (timer >= 11 && timer < 21)
        {
            poop2();
            shark.transform.localScale = new Vector3(1f, 0.8f, 1f);
            StartCoroutine(poopeffecrShark(0.2f));
            temptime = 1 + double.Parse(PlayerPrefs.GetString("gameRubies"));
            PlayerPrefs.SetString("gameRubies", temptime.ToString());
            gm.gameRubiesLabel.text = gm.Calculations(PlayerPrefs.GetString("gameRubies"));
        }
    }

    private IEnumerator poopeffecrShark(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        shark.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    // Update is called once per frame
    void Update()
    {
        // scheduled ensures only one restart per visit to this screen.
        if (gm.bgAlien1Screen.activeSelf == true && scheduled == false)
        {
            // The first tick comes one second after the screen is seen as shown.
            InvokeRepeating("pooptime", 1, 1);
            scheduled = true;
        }
    }
}
