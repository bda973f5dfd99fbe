using UnityEngine;
using System.Collections;

/// <summary>
/// Sits on the bought egg. A moment after the egg appears on the first alien screen it bursts into
/// an alien of the species that the egg quality gives (AlienEggQuality 0 gives AlienPoop1, 5 gives
/// AlienPoop6), which takes the egg's place.
/// </summary>
public class AlienEgg : MonoBehaviour
{
    private GameManager gm;
    // The six first-area alien prefabs, AlienPoop1 to AlienPoop6.
    public GameObject[] aliens;

    void Start()
    {
        gm = (GameManager)FindObjectOfType(typeof(GameManager));
        StartCoroutine(eggBurst(1f));
    }

    IEnumerator eggBurst(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        int species = PlayerPrefs.GetInt("AlienEggQuality");
        GameObject alien = Instantiate(aliens[species], gm.transform.position, Quaternion.identity) as GameObject;
        alien.transform.parent = gm.bgAlien1Screen.transform;
        alien.transform.localScale = new Vector3(1f, 1f, 1f);
        alien.transform.GetChild(0).localPosition = transform.localPosition;
        alien.name = (species + 1).ToString();
        alien.transform.GetChild(0).name = (species + 1).ToString();
        Destroy(gameObject);
        gm.sharkScripts();
    }
}
