// The start: plays the engine's part in a console. It builds the scene, starts it, and turns each
// line of standard input into a wait, a tap or button click (SendMessage) or a screen switch,
// printing after each what changed on screen. An optional file keeps the saved game.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main (string[] args)
	{
		if (args.Length > 0)
			PlayerPrefs.UseFile (args [0]);
		Scene.Build ();
		Screen screen = new Screen ();
		Engine.Frame ();
		screen.PrintChanges ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			try {
				Run (line);
			} catch (Exception e) {
				Console.WriteLine ("error: " + e.Message);
			}
			screen.PrintChanges ();
		}
		PlayerPrefs.Save ();
	}

	/// <summary>"wait seconds", "object SetActive true|false" or "object method [int]".</summary>
	public static void Run (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		if (words [0] == "wait") {
			Engine.Advance (float.Parse (words [1]));
			return;
		}
		GameObject target = Engine.Find (words [0]);
		if (target == null || words.Length < 2)
			throw new ArgumentException ("no such object or no method: " + line);
		if (words [1] == "SetActive")
			target.SetActive (bool.Parse (words [2]));
		else if (words.Length > 2)
			target.SendMessage (words [1], int.Parse (words [2]));
		else
			target.SendMessage (words [1]);
	}

	/// <summary>What the screen shows: each object shown or hidden, and each label's text.</summary>
	class Screen
	{
		readonly Dictionary<GameObject, (string path, bool shown, string text)> last = new Dictionary<GameObject, (string, bool, string)> ();

		public Screen () => Take (false);

		public void PrintChanges () => Take (true);

		void Take (bool print)
		{
			Dictionary<GameObject, string> paths = new Dictionary<GameObject, string> ();
			foreach (GameObject g in Engine.All ())
				paths [g] = g.transform.parent == null ? g.name : paths [g.transform.parent.gameObject] + "/" + g.name;
			HashSet<GameObject> known = new HashSet<GameObject> (last.Keys);
			List<GameObject> gone = known.Except (paths.Keys).ToList ();
			foreach (GameObject g in gone) {
				if (print && !gone.Contains (g.transform.parent?.gameObject))
					Console.WriteLine (last [g].path + ": removed");
				last.Remove (g);
			}
			foreach (KeyValuePair<GameObject, string> pair in paths) {
				GameObject g = pair.Key;
				string text = g.GetComponent<Text> ()?.text;
				if (!last.TryGetValue (g, out (string path, bool shown, string text) before)) {
					if (print && (g.transform.parent == null || known.Contains (g.transform.parent.gameObject)))
						Console.WriteLine (pair.Value + ": added");
				} else {
					if (print && before.shown != g.activeSelf)
						Console.WriteLine (pair.Value + (g.activeSelf ? ": shown" : ": hidden"));
					if (print && before.text != text)
						Console.WriteLine (pair.Value + ": " + text);
				}
				last [g] = (pair.Value, g.activeSelf, text);
			}
		}
	}
}
