/*
 * Runs the scripts from the console. Each non-empty line is split on spaces and handled as one
 * command, and after every command the active objects, the background texture offset and a fixed
 * set of saved keys are printed. Loading a level builds that level's objects in code and steps one
 * frame. The run command steps 0.02-second frames while it pushes the camera right. The click and
 * send commands look up their target only among active objects, so the inactive templates cannot
 * be reached.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Does Unity's part: builds the objects of the Game and CharSelect scenes, runs the player loop
/// and takes one typed command a line.
/// </summary>
public class Program
{
	const string Usage = "commands: set KEY VALUE | load LEVEL | run SECONDS | click NAME | send NAME MESSAGE";

	static Material backgroundMaterial;

	static void Main ()
	{
		// The invariant culture lets float.Parse read "1.5" and makes the F2 output use a dot on
		// any machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Console.WriteLine (Usage);
		string line;
		while ((line = Console.ReadLine ()) != null)
		{
			string[] words = line.Split (new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			Console.WriteLine ("> " + line);
			// A missing word (IndexOutOfRangeException) or a non-numeric value (FormatException)
			// prints the usage and keeps the loop going. Other exceptions still end the program.
			try
			{
				Command (words);
			}
			catch (IndexOutOfRangeException) { Console.WriteLine (Usage); }
			catch (FormatException) { Console.WriteLine (Usage); }
			Print ();
		}
	}

	static void Command (string[] words)
	{
		switch (words[0])
		{
		// Writes a saved int, for example "set ToUnlockPower 30".
		case "set": PlayerPrefs.SetInt (words[1], int.Parse (words[2])); break;
		case "load": Load (words[1]); break;
		case "run": Run (float.Parse (words[1])); break;
		// Sends the message that a mouse click would send.
		case "click": Send (words[1], "OnMouseDown"); break;
		case "send": Send (words[1], words[2]); break;
		default: Console.WriteLine (Usage); break;
		}
	}

	static void Load (string level)
	{
		Application.LoadLevel (level);
		// Other level names still clear the scene through LoadLevel, but they build nothing and
		// step no frame.
		if (level == "Game")
			Game ();
		else if (level == "CharSelect")
			CharSelect ();
		else
			return;
		// Runs one frame so that the new scripts' Start methods run before the next command.
		Engine.Step (0.02f);
	}

	static void Run (float seconds)
	{
		// Runs seconds / 0.02 frames, rounded: "run 1" gives 50 frames. With 0.16 units a frame,
		// the camera moves 8 units per second of game time.
		for (int i = 0; i < Math.Round (seconds / 0.02f); i++)
		{
			// The camera is looked up every frame because CharSelect has no camera.
			GameObject camera = GameObject.Find ("Main Camera");
			if (camera != null)
				camera.transform.position = camera.transform.position + new Vector3 (0.16f, 0f, 0f);
			Engine.Step (0.02f);
		}
	}

	static void Send (string name, string message)
	{
		GameObject target = GameObject.Find (name);
		if (target == null)
			Console.WriteLine ("no active object is named " + name);
		else
			target.SendMessage (message);
	}

	static void Game ()
	{
		GameObject camera = Make ("Main Camera", null, 0f, 0f);
		camera.transform.localPosition = new Vector3 (0f, 0f, -10f);
		GameObject background = Make ("Background", null, 0f, 0f);
		// The material is kept in a static field so Print can show its offset. The field is not
		// cleared when another level loads.
		background.AddComponent<Renderer> ().sharedMaterial = backgroundMaterial = new Material ();
		background.AddComponent<BackgroundScroller> ().scrollSpeed = 0.1f;
		PlatformSpam platforms = Make ("Platforms", null, 0f, 0f).AddComponent<PlatformSpam> ();
		platforms.camera = camera.transform;
		// The templates are inactive, with 1-unit-high colliders that are 4, 8 and 4 units wide.
		platforms.platforms = new GameObject[] { Platform ("Platform", 4f), Platform ("LongPlatform", 8f), Platform ("SpikedPlatform", 4f) };
		CloudsSpammer clouds = Make ("CloudsSpammer", null, 20f, 0f).AddComponent<CloudsSpammer> ();
		clouds.listOfClouds = new GameObject[] { Cloud ("Cloud0"), Cloud ("Cloud1"), Cloud ("Cloud2") };
		LoadCharFaceController player = Make ("Player", null, 0f, -5f).AddComponent<LoadCharFaceController> ();
		player.charFaces = new GameObject[] { Prefab ("Face0"), Prefab ("Face1"), Prefab ("Face2") };
		Make ("AdMob", null, 0f, 0f).AddComponent<AdMobBunnerSetUp> ();
	}

	static void CharSelect ()
	{
		for (int i = 0; i < 3; i++)
		{
			// Places the characters at x = -5, 0 and 5.
			CharSelectController character = Make ("Char" + i, null, i * 5f - 5f, 0f).AddComponent<CharSelectController> ();
			character.charNumber = i;
			character.powerDisplay = Make ("Power" + i, character.transform, 0f, -2f);
			character.charPowerDisplay = character.powerDisplay.AddComponent<TextMesh> ();
			// Only Char0 shows its power and skips the silhouette.
			character.powerDisplay.SetActive (i == 0);
			if (i == 0)
				continue;
			character.silhoutte = Make ("Silhouette" + i, character.transform, 0f, 0f);
			// The silhouette's CharUnlockForPower writes to the TextMesh on the same object.
			character.silhoutte.AddComponent<CharUnlockForPower> ().charUnlockPower = character.silhoutte.AddComponent<TextMesh> ();
		}
	}

	static GameObject Make (string name, Transform parent, float x, float y)
	{
		GameObject made = new GameObject (name);
		// The parent is set before localPosition, so x and y count from the parent.
		made.transform.parent = parent;
		made.transform.localPosition = new Vector3 (x, y, 0f);
		return made;
	}

	/// <summary>
	/// The object is inactive, so Find, the frame step and Print all skip it while it serves as an
	/// Instantiate template.
	/// </summary>
	public static GameObject Prefab (string name)
	{
		GameObject prefab = new GameObject (name);
		prefab.SetActive (false);
		return prefab;
	}

	public static GameObject Platform (string name, float width)
	{
		GameObject platform = Prefab (name);
		platform.AddComponent<BoxCollider2D> ().size = new Vector2 (width, 1f);
		return platform;
	}

	static GameObject Cloud (string name)
	{
		GameObject cloud = Prefab (name);
		cloud.AddComponent<CloudsMoveScript> ();
		return cloud;
	}

	static void Print ()
	{
		Console.WriteLine ("level " + Application.loadedLevelName + ", time " + Time.time.ToString ("F2"));
		foreach (GameObject g in Engine.scene)
		{
			// Inactive templates are left out of the listing.
			if (!g.activeSelf)
				continue;
			Vector3 p = g.transform.position;
			TextMesh text = g.GetComponent (typeof(TextMesh)) as TextMesh;
			Console.WriteLine (string.Format ("  {0} ({1:F2}, {2:F2}, {3:F2}){4}", g.name, p.x, p.y, p.z, text == null ? "" : " text " + text.text));
		}
		if (backgroundMaterial != null)
		{
			Vector2 offset = backgroundMaterial.GetTextureOffset ("_MainTex");
			Console.WriteLine (string.Format ("  background offset ({0:F3}, {1:F3})", offset.x, offset.y));
		}
		// Only keys that have been set are printed.
		foreach (string key in new string[] { "Char0", "Char1", "Char2", "SelectedChar", "ToUnlockPower" })
			if (PlayerPrefs.HasKey (key))
				Console.WriteLine ("  " + key + " " + PlayerPrefs.GetInt (key));
	}
}
