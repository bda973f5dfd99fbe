// The scene that the engine would load, built in code with the engine stand-in: a GameManager
// whose fields hold blank objects named after the field ("statNames[3]"), and the prefabs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
	// One more than the highest index the code uses in each array field.
	static readonly Dictionary<string, int> Lengths = new Dictionary<string, int> {
		{ "AchivementTick", 26 }, { "achivementLocks", 26 }, { "tabsActiveDeactive", 4 }, { "AreaFullpopupSprites", 5 },
		{ "AlientabsActiveDeactive", 2 }, { "upgradeCoins", 11 }, { "upgradeDaimond", 11 }, { "magentsUiSprites", 4 },
		{ "magents", 3 }, { "statNames", 39 }, { "statValues", 39 }, { "speciesDiamondLabel", 18 }, { "speciesCoinLabel", 18 },
		{ "speciesPurchasedLabel", 18 }, { "upgradeCoinLabel", 11 }, { "upgradeDiamondLabel", 11 }, { "upgradeDesplabel", 11 },
		{ "IngameAudios", 7 }
	};

	static readonly string[] Panels = { "settings", "stats", "achivements", "diamondAnimation", "loadingPopUp", "storePopUp", "NarwhalFullPopUp", "AchivementPopupOkay" };

	/// <summary>A new scene: only bg1Screen of the screens is shown, the panels and popups are hidden.</summary>
	public static GameManager Build ()
	{
		Engine.Reset ();
		GameManager gm = new GameObject ("GameManager").AddComponent<GameManager> ();
		foreach (FieldInfo field in typeof(GameManager).GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			string name = field.Name;
			if (name == "sharks")
				field.SetValue (gm, Many (18, i => Creature ("sharks[" + i + "]", "SharkPoop" + (i + 1))));
			else if (name == "magents")
				field.SetValue (gm, Many (3, i => Prefab (new GameObject ("magents[" + i + "]"))));
			else if (name == "eggAnimation")
				field.SetValue (gm, Egg ());
			else if (field.FieldType == typeof(GameObject))
				field.SetValue (gm, Blank (name));
			else if (field.FieldType == typeof(GameObject[]))
				field.SetValue (gm, Many (Lengths [name], i => Blank (name + "[" + i + "]")));
			else if (field.FieldType == typeof(Text))
				field.SetValue (gm, Blank (name).AddComponent<Text> ());
			else if (field.FieldType == typeof(Text[]))
				field.SetValue (gm, Many (Lengths [name], i => Blank (name + "[" + i + "]").AddComponent<Text> ()));
			else if (field.FieldType == typeof(AudioSource))
				field.SetValue (gm, Blank (name).AddComponent<AudioSource> ());
			else if (field.FieldType == typeof(AudioClip[]))
				field.SetValue (gm, Many (Lengths [name], i => new AudioClip { name = name + "[" + i + "]" }));
		}
		return gm;
	}

	static T[] Many<T> (int count, Func<int, T> make) => Enumerable.Range (0, count).Select (make).ToArray ();

	static GameObject Blank (string name)
	{
		GameObject blank = new GameObject (name);
		bool screen = name.EndsWith ("Screen") || name.StartsWith ("speciesUpgradeOutfitShop") || name.StartsWith ("gamehand");
		blank.SetActive (screen ? name == "bg1Screen" : !Panels.Contains (name));
		return blank;
	}

	/// <summary>The egg prefab: its script holds the six first-area alien prefabs.</summary>
	static GameObject Egg ()
	{
		GameObject egg = new GameObject ("eggAnimation");
		egg.AddComponent<AlienEgg> ().aliens = Many (6, i => Creature ("aliens[" + i + "]", "AlienPoop" + (i + 1)));
		return Prefab (egg);
	}

	static GameObject Prefab (GameObject root)
	{
		Engine.MakePrefab (root);
		return root;
	}

	/// <summary>
	/// A creature prefab: the species script on the root, child 0 the moving body ("sharkparent"
	/// holding "shark"), then two drops and two coins, hidden, wired to the script's fields.
	/// </summary>
	public static GameObject Creature (string name, string script)
	{
		GameObject root = new GameObject (name);
		Component species = root.AddComponent (typeof(GameManager).Assembly.GetType (script));
		GameObject body = Child ("sharkparent", root, true);
		Wire (species, "sharkparent", body);
		Wire (species, "shark", Child ("shark", body, true));
		Wire (species, "poop", new[] { Child ("poop[0]", root, false), Child ("poop[1]", root, false) });
		Wire (species, "coins", new[] { Child ("coins[0]", root, false), Child ("coins[1]", root, false) });
		return Prefab (root);
	}

	static GameObject Child (string name, GameObject parent, bool shown)
	{
		GameObject child = new GameObject (name);
		child.transform.parent = parent.transform;
		child.SetActive (shown);
		return child;
	}

	static void Wire (Component script, string field, object value) => script.GetType ().GetField (field).SetValue (script, value);
}
