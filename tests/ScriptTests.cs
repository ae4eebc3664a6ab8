/*
 * Tests game scripts by building GameObjects in code, stepping the engine in fixed 0.02-second
 * ticks, and checking positions, PlayerPrefs and the loaded level name. The helpers build common
 * fixtures and step once so the components have run a tick before a test looks at them. Copies
 * finds spawned instances by their "(Clone)" suffix. Several tests read the level name, and "Test"
 * there means no scene change happened.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The stand-in engine's state is static: the tests are in one class, so they run in turn.
public class ScriptTests
{
	/// <summary>
	/// xUnit makes a new instance for each test, so every test starts on the "Test" level that the
	/// later level-name checks compare against.
	/// </summary>
	public ScriptTests ()
	{
		Application.LoadLevel ("Test");
	}

	/// <summary>
	/// The bound is a float, so the tick count is the ceiling of seconds / 0.02f, about 350 ticks
	/// for Run (7f).
	/// </summary>
	static void Run (float seconds)
	{
		for (int i = 0; i < seconds / 0.02f; i++)
			Engine.Step (0.02f);
	}

	/// <summary>
	/// An empty name matches every clone in the scene, which is how the platform tests count all
	/// laid platforms.
	/// </summary>
	static List<GameObject> Copies (string name)
	{
		return Engine.scene.FindAll (g => g.name.StartsWith (name) && g.name.EndsWith ("(Clone)"));
	}

	/// <summary>
	/// The camera is returned so tests can move it and trigger more platforms on the next step.
	/// </summary>
	static Transform Platforms ()
	{
		GameObject camera = new GameObject ("Main Camera");
		PlatformSpam spam = new GameObject ("Platforms").AddComponent<PlatformSpam> ();
		spam.camera = camera.transform;
		spam.platforms = new GameObject[] { Program.Platform ("Platform", 4f), Program.Platform ("LongPlatform", 8f), Program.Platform ("SpikedPlatform", 4f) };
		Engine.Step (0.02f);
		return camera.transform;
	}

	static CloudsSpammer Spammer (params GameObject[] clouds)
	{
		CloudsSpammer spammer = new GameObject ("CloudsSpammer").AddComponent<CloudsSpammer> ();
		// The cloud test expects every spawned cloud at this x of 20.
		spammer.transform.position = new Vector3 (20f, 0f, 0f);
		spammer.listOfClouds = clouds;
		return spammer;
	}

	/// <summary>
	/// The silhouette is a child carrying both a TextMesh and CharUnlockForPower, so the unlock
	/// tests can click it directly.
	/// </summary>
	static CharSelectController Character (int number)
	{
		CharSelectController character = new GameObject ("Char" + number).AddComponent<CharSelectController> ();
		character.charNumber = number;
		character.powerDisplay = Program.Prefab ("Power" + number);
		character.charPowerDisplay = character.powerDisplay.AddComponent<TextMesh> ();
		character.silhoutte = new GameObject ("Silhouette" + number);
		character.silhoutte.transform.parent = character.transform;
		character.silhoutte.AddComponent<CharUnlockForPower> ().charUnlockPower = character.silhoutte.AddComponent<TextMesh> ();
		Engine.Step (0.02f);
		return character;
	}

	[Fact]
	public void PlatformSpamLaysSevenPlatformsWithJumpableGapsAndOneMorePerLevel ()
	{
		Transform camera = Platforms ();
		List<GameObject> laid = Copies ("");
		Assert.Equal (7, laid.Count);
		// Each platform's left edge must sit 3.5 to 7.5 units past the previous right edge. The
		// 0.001 margin absorbs float error. Worked example: with the first edge at -3.5, a 4-wide
		// platform centred at x 2 leaves a gap of exactly 3.5.
		float edge = -3.5f;
		foreach (GameObject platform in laid)
		{
			Vector3 at = platform.transform.position;
			float half = ((BoxCollider2D)platform.GetComponent (typeof(BoxCollider2D))).size.x / 2f;
			Assert.Equal (-7.1f, at.y);
			Assert.Equal (9f, at.z);
			Assert.InRange (at.x - half - edge, 3.499f, 7.501f);
			edge = at.x + half;
		}
		// Moving the camera to 10 and then to 19 must add exactly one platform, 7 to 8.
		camera.position = new Vector3 (10f, 0f, 0f);
		Engine.Step (0.02f);
		camera.position = new Vector3 (19f, 0f, 0f);
		Engine.Step (0.02f);
		Assert.Equal (8, Copies ("").Count);
	}

	[Fact]
	public void PlatformSpamKeepsSpikesOutBeforeLevel175 ()
	{
		Transform camera = Platforms ();
		for (int level = 1; level <= 300; level++)
		{
			camera.position = new Vector3 (level * 10f, 0f, 0f);
			Engine.Step (0.02f);
		}
		List<GameObject> laid = Copies ("");
		// Index 183 is the boundary the assertions use: clones before it, in scene order, contain
		// no spiked platform, and clones from it onward contain at least one.
		Assert.DoesNotContain (laid.GetRange (0, 183), p => p.name == "SpikedPlatform(Clone)");
		Assert.Contains (laid.GetRange (183, laid.Count - 183), p => p.name == "SpikedPlatform(Clone)");
	}

	[Fact]
	public void CloudsSpammerSpawnsScaledCloudsAtItsX ()
	{
		Spammer (Program.Prefab ("Cloud0"), Program.Prefab ("Cloud1"), Program.Prefab ("Cloud2"));
		Run (7f);
		Assert.NotEmpty (Copies ("Cloud"));
		foreach (GameObject cloud in Copies ("Cloud"))
		{
			Assert.Equal (20f, cloud.transform.position.x);
			Assert.InRange (cloud.transform.position.y, 0f, 9f);
			Assert.Equal (-10f, cloud.transform.position.z);
			Assert.InRange (cloud.transform.localScale.x, 0.5f, 1.5f);
		}
	}

	[Fact]
	public void CloudsSpammerKeepsLoopingWhileItHasOneCloud ()
	{
		CloudsSpammer spammer = Spammer (Program.Prefab ("Cloud0"));
		// With only one prefab nothing spawns in 7 seconds, yet the spammer must keep looping.
		// Once a second prefab is added, Cloud1 appears within 4 more seconds.
		Run (7f);
		Assert.Empty (Copies ("Cloud"));
		spammer.listOfClouds = new GameObject[] { spammer.listOfClouds[0], Program.Prefab ("Cloud1") };
		Run (4f);
		Assert.NotEmpty (Copies ("Cloud1"));
	}

	[Fact]
	public void CloudMovesLeftAtItsOwnSpeed ()
	{
		GameObject cloud = new GameObject ("Cloud");
		cloud.AddComponent<CloudsMoveScript> ();
		Run (1f);
		// After one second the x range means a leftward speed between 0.8 and 1.7 units per
		// second.
		Assert.InRange (cloud.transform.position.x, -1.701f, -0.799f);
	}

	[Fact]
	public void BackgroundScrollsAndPutsItsOffsetBackWhenDisabled ()
	{
		GameObject background = new GameObject ("Background");
		Material material = background.AddComponent<Renderer> ().sharedMaterial = new Material ();
		material.SetTextureOffset ("_MainTex", new Vector2 (0.3f, 0.6f));
		background.AddComponent<BackgroundScroller> ().scrollSpeed = 0.1f;
		Run (12f);
		Vector2 offset = material.GetTextureOffset ("_MainTex");
		// The expected x lags Time.time by one tick and wraps modulo 1, and it is compared to 3
		// decimals. The y offset of 0.6 must stay untouched, and disabling restores the starting x
		// of 0.3.
		Assert.Equal ((Time.time - 0.02f) * 0.1f % 1f, offset.x, 3);
		Assert.Equal (0.6f, offset.y);
		background.SetActive (false);
		Assert.Equal (0.3f, material.GetTextureOffset ("_MainTex").x);
	}

	[Fact]
	public void PlayerWearsTheSelectedCharactersFace ()
	{
		// Index 2 in SelectedChar picks Face2, which must be parented to the player at a fixed
		// local position and scale.
		PlayerPrefs.SetInt ("SelectedChar", 2);
		GameObject player = new GameObject ("Player");
		player.transform.position = new Vector3 (3f, 4f, 5f);
		player.AddComponent<LoadCharFaceController> ().charFaces = new GameObject[] { Program.Prefab ("Face0"), Program.Prefab ("Face1"), Program.Prefab ("Face2") };
		Engine.Step (0.02f);
		Transform face = Copies ("Face")[0].transform;
		Assert.Equal ("Face2(Clone)", face.gameObject.name);
		Assert.Same (player.transform, face.parent);
		Assert.Equal (new Vector3 (-2.4f, 0f, 8f), face.localPosition);
		Assert.Equal (new Vector3 (0.72f, 0.72f, 0f), face.localScale);
	}

	[Fact]
	public void BannerOutlivesLevelsUntilDestroyed ()
	{
		GameObject ad = new GameObject ("AdMob");
		AdMobBunnerSetUp setUp = ad.AddComponent<AdMobBunnerSetUp> ();
		Engine.Step (0.02f);
		Assert.NotNull (setUp.bannerView);
		// The banner object must survive a level load. A second AdMob object is removed, and only
		// the DestroyBanner message removes the first.
		Application.LoadLevel ("MainMenu");
		Assert.Contains (ad, Engine.scene);
		GameObject reloaded = new GameObject ("AdMob");
		reloaded.AddComponent<AdMobBunnerSetUp> ();
		Engine.Step (0.02f);
		Assert.DoesNotContain (reloaded, Engine.scene);
		ad.SendMessage ("DestroyBanner");
		Assert.DoesNotContain (ad, Engine.scene);
	}

	[Fact]
	public void UnlockedCharacterShowsItsPowerAndIsSelectedOnClick ()
	{
		// A stored power of 700 makes Char1 unlocked, so its power shows and clicking selects it
		// and loads MainMenu.
		PlayerPrefs.SetInt ("Char1", 700);
		PlayerPrefs.SetInt ("SelectedChar", 0);
		CharSelectController character = Character (1);
		Assert.False (character.silhoutte.activeSelf);
		Assert.True (character.powerDisplay.activeSelf);
		Assert.Equal ("700", character.charPowerDisplay.text);
		character.gameObject.SendMessage ("OnMouseDown");
		Assert.Equal (1, PlayerPrefs.GetInt ("SelectedChar"));
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void LockedCharacterKeepsItsSilhouetteAndIgnoresClicks ()
	{
		PlayerPrefs.SetInt ("SelectedChar", 0);
		CharSelectController character = Character (2);
		Assert.True (character.silhoutte.activeSelf);
		Assert.False (character.powerDisplay.activeSelf);
		character.gameObject.SendMessage ("OnMouseDown");
		Assert.Equal (0, PlayerPrefs.GetInt ("SelectedChar"));
		Assert.Equal ("Test", Application.loadedLevelName);
	}

	[Fact]
	public void UnlockingTakesThePowerFromTheSelectedCharacter ()
	{
		// Worked numbers: Char0 pays the 2000 cost out of 2500, leaving 500. Char1 starts at 1000,
		// and the next unlock cost becomes 4000.
		PlayerPrefs.SetInt ("SelectedChar", 0);
		PlayerPrefs.SetInt ("Char0", 2500);
		PlayerPrefs.SetInt ("ToUnlockPower", 2000);
		GameObject silhouette = Character (1).silhoutte;
		Assert.Equal ("2000", ((TextMesh)silhouette.GetComponent (typeof(TextMesh))).text);
		silhouette.SendMessage ("OnMouseDown");
		Assert.Equal (500, PlayerPrefs.GetInt ("Char0"));
		Assert.Equal (1000, PlayerPrefs.GetInt ("Char1"));
		Assert.Equal (4000, PlayerPrefs.GetInt ("ToUnlockPower"));
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void UnlockingNeedsTheWholeCost ()
	{
		// At 1500 against a cost of 2000 the click changes nothing, and the level stays "Test".
		PlayerPrefs.SetInt ("SelectedChar", 0);
		PlayerPrefs.SetInt ("Char0", 1500);
		PlayerPrefs.SetInt ("ToUnlockPower", 2000);
		Character (1).silhoutte.SendMessage ("OnMouseDown");
		Assert.Equal (1500, PlayerPrefs.GetInt ("Char0"));
		Assert.Equal (2000, PlayerPrefs.GetInt ("ToUnlockPower"));
		Assert.Equal ("Test", Application.loadedLevelName);
	}
}
