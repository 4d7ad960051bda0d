// The host's part: builds each scene from the game's real components (scenes are not written as files),
// loads it as a fresh run would, then runs the commands typed on standard input at 60 frames a second.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Each Host.Frame advances game time by this times Time.timeScale, so at a time scale of 0
	/// frames pass but game time does not.
	/// </summary>
	const float frame = 1 / 60f;

	/// <summary>
	/// The optional second argument is N, 0 when absent; each line of standard input is run as one
	/// command until input ends.
	/// </summary>
	public static void Main(string[] args)
	{
		Start(args[0], args.Length > 1 ? int.Parse(args[1]) : 0);
		string line;
		while((line = Console.ReadLine()) != null)
		{
			Run(line);
		}
	}

	// A fresh run: an empty save but for N, which the level-select menu saves, and time running.
	public static void Start(string scene, int n)
	{
		// Saves are cleared before N is written, so no value carries over from an earlier run;
		// Selection and Wanted both keep N under Level.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt(scene == "Mission" ? "MissionNo" : "Level", n);
		// Time.timeScale is a static that survives loads, so a pause left at 0 by an earlier run
		// would otherwise freeze the new one.
		Time.timeScale = 1;
		Load(scene);
	}

	public static void Load(string scene)
	{
		// LoadLevel ends every existing object and drops pending timers, so it must come before
		// the build adds the new scene's objects.
		Application.LoadLevel(scene);
		if(scene == "Selection")
		{
			BuildSelection();
		}
		else
		{
			BuildLevel(scene);
		}
		// One frame runs the new components' Awake and Start, so the scene is set up before the
		// first command or assertion.
		Host.Frame(frame);
	}

	public static void Run(params string[] commands)
	{
		foreach(string command in commands)
		{
			Command(command.Trim().Split(' '));
		}
	}

	static void Command(string[] words)
	{
		switch(words[0])
		{
		case "click":
			// Unlike Find, this also matches inactive objects, and it throws when no object has
			// the name; a 100 by 100 inset at (0.5, 0.5) is tapped at (690, 450).
			Rect rect = Host.objects.First(o => o.name == words[1]).GetComponent<GUITexture>().GetScreenRect();
			Host.Tap(new Vector3(rect.x + rect.width / 2, rect.y + rect.height / 2, 0));
			Host.Frame(frame);
			break;
		case "key":
			// The word must name a KeyCode member; the frame runs at once because the key is
			// cleared when a frame ends.
			Host.Press((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
			Host.Frame(frame);
			break;
		case "wait":
			// The frame count is the seconds divided by the frame length, rounded: wait 4.5 runs
			// 270 frames.
			for(int i = 0; i < Math.Round(float.Parse(words[1]) / frame); i++)
			{
				Host.Frame(frame);
			}
			break;
		case "aim":
			// Sets the statics that the slow-motion shot reads, without running a frame; the enemy
			// must be active and have a direct child named mixamorig:Hips.
			GameObject enemy = GameObject.Find(words[1]);
			SlowMotionCam.hitPointObj = enemy.transform.FindChild("mixamorig:Hips").gameObject;
			SlowMotionCam.rootObj = GameManager.rootObjDefault = enemy;
			break;
		case "send":
			GameObject.Find(words[1]).SendMessage(words[2]);
			break;
		case "resume":
			Time.timeScale = 1;
			GameObject.Find("GameManager").SendMessage("HidePausePage");
			// Destroy only queues the page's removal, which happens in the timer pass of the next
			// frame.
			GameObject.Destroy(GameObject.Find("PausePage(Clone)"));
			break;
		case "show":
			// Newlines in a GUIText are printed as ' | ' so each object stays on one line.
			Console.WriteLine("level " + Application.loadedLevelName + ", time scale " + Time.timeScale);
			foreach(GameObject shown in Host.objects.Where(o => o.activeInHierarchy))
			{
				GUIText text = shown.GetComponent<GUIText>();
				GUITexture texture = shown.GetComponent<GUITexture>();
				Console.WriteLine("  " + shown.name + " " + shown.transform.position + " scale " + shown.transform.localScale
				                  + (text ? " \"" + text.text.Replace("\n", " | ") + "\"" : "")
				                  + (texture && texture.texture ? " " + texture.texture.name : ""));
			}
			break;
		}
	}

	/// <summary>
	/// Every new GameObject adds itself to Host.objects; the position given is kept as is, also
	/// when a parent is set.
	/// </summary>
	static GameObject Make(string name, float x, float y, float z, GameObject parent = null)
	{
		GameObject made = new GameObject(name);
		made.transform.position = new Vector3(x, y, z);
		if(parent)
		{
			made.transform.parent = parent.transform;
		}
		return made;
	}

	// GUI objects are placed by their position as a fraction of the screen; the script sizes them.
	static GUITexture Gui(string name, float x, float y, GameObject parent)
	{
		return Make(name, x, y, 0, parent).AddComponent<GUITexture>();
	}

	static GUIText Text(string name, float x, float y, GameObject parent)
	{
		return Make(name, x, y, 0, parent).AddComponent<GUIText>();
	}

	static void BuildSelection()
	{
		GameObject camera = Make("Main Camera", 0, 1, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		GunSelection selection = Make("GunSelection", 0, 0, 0).AddComponent<GunSelection>();
		GameObject menu = selection.MenuObj = Make("Menu", 0, 0, 0);
		GameObject store = selection.storePageObj = Make("StorePage", 0, 0, 0);
		store.SetActive(false);
		selection.closeGui = Gui("Close", 0.5f, 0.5f, store);
		selection.closeGui.pixelInset = new Rect(0, 0, 100, 100);
		selection.bgTexture = Gui("Background", 0, 0, menu);
		selection.nextGui = Gui("Next", 0.8f, 0.1f, menu);
		selection.preGui = Gui("Previous", 0.05f, 0.1f, menu);
		selection.playGui = Gui("Play", 0.4f, 0.95f, menu);
		selection.purchase = Gui("Purchase", 0.45f, 0.1f, menu);
		selection.equippedTex = Gui("Equipped", 0.45f, 0.25f, menu);
		selection.gunSelection = Gui("GunSelectionTitle", 0.35f, 0.9f, menu);
		selection.plusSymbol = Gui("Plus", 0.9f, 0.85f, menu);
		selection.moneyGui = Gui("Money", 0.6f, 0.85f, menu);
		selection.goldGui = Gui("Gold", 0.75f, 0.85f, menu);
		selection.backGui = Gui("Back", 0.02f, 0.85f, menu);
		selection.GunName = Text("GunName", 0.4f, 0.7f, menu);
		selection.gunDetailText = Text("GunDetail", 0.1f, 0.5f, menu);
		selection.gunEDetailText = Text("GunEDetail", 0.3f, 0.5f, menu);
		selection.moneyText = Text("MoneyText", 0.65f, 0.85f, menu);
		selection.goldText = Text("GoldText", 0.8f, 0.85f, menu);
		selection.GunObj = Enumerable.Range(0, 6).Select(i => Make("Gun" + i, 0, 0, 5)).ToArray();
		selection.GunObj[0].SetActive(false);
		selection.purchase1Tex = new Texture { name = "purchase1" };
		selection.purchase2Tex = new Texture { name = "purchase2" };
		selection.purchase3Tex = new Texture { name = "purchase3" };
		selection.purchase4Tex = new Texture { name = "purchase4" };
		selection.purchase5Tex = new Texture { name = "purchase5" };
	}

	// Wanted is a contract, Mission a mission; both hold 24 enemies, the largest target, ahead of BulletPoint.
	static void BuildLevel(string scene)
	{
		GameManager manager = Make("GameManager", 0, 0, 0).AddComponent<GameManager>();
		manager.helpObj = Make("Help", -8, 0, 0);
		GameObject controller = Make("Controller", 0, 0, 0);
		// Only Wanted is given the controller here; for Mission the game has to find it itself.
		if(scene == "Wanted")
		{
			manager.ControlObj = controller;
		}
		// Eleven level objects, Level0 to Level10, all start inactive.
		manager.Levels = Enumerable.Range(0, 11).Select(i => Make("Level" + i, 0, 0, 0)).ToArray();
		Array.ForEach(manager.Levels, level => level.SetActive(false));
		GameObject player = Make("Player", 0, 1, 0);
		player.tag = "Player";
		player.AddComponent<PlayerGunHandler>().gunObj = Make("Gun", 0.3f, 0.8f, 0.5f, player);
		GameObject slowMotionCam = Make("SlowMotionCam", 0, 2, -3);
		slowMotionCam.tag = "SlowMotionCam";
		slowMotionCam.AddComponent<SlowMotionCam>();
		Make("BulletPoint", 0, 1, 1);
		Make("AdController", 0, 0, 0).AddComponent<AdController>();
		// Enemies i = 1 to 24 stand at x = 2i - 25, from -23 for Enemy1 to 23 for Enemy24, at z
		// 30, each with its hips one unit up.
		for(int i = 1; i <= 24; i++)
		{
			GameObject enemy = Make("Enemy" + i, i * 2 - 25, 0, 30);
			enemy.AddComponent<StatusSniper>();
			Make("mixamorig:Hips", i * 2 - 25, 1, 30, enemy);
		}
	}
}
