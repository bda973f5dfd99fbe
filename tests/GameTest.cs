using System;
using System.IO;
using System.Linq;
using AudienceNetwork;
using Prime31;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test gets a new scene from the example's builder, empty saved values and the stand-ins
/// answering as they do for a player; what the game writes to the console is kept in Output.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly GameManager gm;
	readonly StringWriter output = new StringWriter ();
	readonly TextWriter console = Console.Out;

	protected GameTest ()
	{
		PlayerPrefs.DeleteAll ();
		AdMob.testReady = false;
		IAP.testPaid = false;
		IAP.testOwned.Clear ();
		Advertisement.testReady.Clear ();
		InterstitialAd.testFills = false;
		gm = Scene.Build ();
		Console.SetOut (output);
	}

	public void Dispose () => Console.SetOut (console);

	protected string Output => output.ToString ();

	/// <summary>The first frame: the engine starts the GameManager.</summary>
	protected void Start () => Engine.Frame ();

	protected static void Do (string line) => Program.Run (line);

	protected static void Wait (float seconds) => Engine.Advance (seconds);

	protected static GameObject Find (string name) => Engine.Find (name);

	protected static bool Shown (string name) => Find (name).activeSelf;

	protected static string Label (string name) => Find (name).GetComponent<Text> ().text;

	protected static string Saved (string key) => PlayerPrefs.GetString (key);

	protected static double Coins => double.Parse (Saved ("gameCoins"));

	protected static double Rubies => double.Parse (Saved ("gameRubies"));

	protected static GameObject[] In (string screen) => Enumerable.Range (0, Find (screen).transform.childCount).Select (i => Find (screen).transform.GetChild (i).gameObject).ToArray ();

	/// <summary>Waits until the balance changes, up to a whole drop cycle, and gives the change.</summary>
	protected static double NextDrop (Func<double> balance)
	{
		double before = balance ();
		for (int i = 0; i < 250 && balance () == before; i++)
			Wait (0.1f);
		return balance () - before;
	}

	/// <summary>Shows one screen and hides the first one, as the scene's navigation does.</summary>
	protected static void Show (string screen)
	{
		Do (screen + " SetActive true");
		Do ("bg1Screen SetActive false");
	}
}
