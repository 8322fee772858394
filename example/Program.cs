// The start: a console host that does the engine's part. It builds the objects of the two scenes that
// the scripts load, from the scripts, wired through their public fields as the scenes would wire them
// (sprites and textures are blank placeholders), shows the level menu, plays level 1 and goes back.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The builders of scene 0, the level menu, and scene 1, the operating room.</summary>
public static class Scenes {
	/// <summary>
	/// Sizes every per-level array in both scenes, and Menu copies it into maxLevel, the bound that
	/// PrintMenu loops to.
	/// </summary>
	public const int Levels = 10;
	/// <summary>
	/// Each scene load replaces these with the new scene's objects, so Main reads them again after
	/// a load.
	/// </summary>
	public static MenuManager menu;
	public static GameManager game;
	public static MissionController missions;
	/// <summary>The surgeon's scalpel, tagged "inst".</summary>
	public static GameObject instrument;

	/// <summary>
	/// Host.Frame calls scenes[Application.loadedLevel] when a load is due, so these must be in
	/// place before the first scene change.
	/// </summary>
	public static void Register() {
		Host.scenes[0] = Menu;
		Host.scenes[1] = Room;
	}

	/// <summary>
	/// The parent is set before AddComponent, so a behaviour under a hidden parent waits to wake
	/// until it is shown; on an active object, Awake runs inside AddComponent, before the caller
	/// sets any field.
	/// </summary>
	public static T Make<T>(string name, Transform parent = null) where T : Component, new() {
		var o = new GameObject(name);
		o.transform.parent = parent;
		return o.AddComponent<T>();
	}

	/// <summary>An object that starts hidden, so its behaviours wake when it is shown.</summary>
	public static GameObject Hidden(string name, Transform parent = null) {
		var o = new GameObject(name);
		o.transform.parent = parent;
		// Hidden before any component is added, so nothing wakes now; SetActive(true) later wakes
		// its behaviours and those of its active children.
		o.SetActive(false);
		return o;
	}

	/// <summary>
	/// The names count stars from first: Stars(0, 4) gives "0 stars" to "3 stars", and Stars(1, 3)
	/// gives "1 stars" to "3 stars".
	/// </summary>
	static Sprite[] Stars(int first, int count) => Enumerable.Range(first, count).Select(n => new Sprite { name = n + " stars" }).ToArray();

	public static void Menu() {
		menu = Make<MenuManager>("MenuManager");
		menu.maxLevel = Levels;
		menu.stars = Stars(0, 4);
		menu.LockedLevel = new Sprite { name = "lock" };
		menu.lvlStars = new int[Levels];
		menu.lvlOpen = new bool[Levels];
		// Level n + 1 gets 30 + 5n: level 1 has 30 and level 10 has 75.
		menu.DefaultRecords = Enumerable.Range(0, Levels).Select(n => 30 + 5 * n).ToArray();
		menu.loadingText = Hidden("Loading");
		menu.btns = new GameObject[Levels];
		menu.LvlBestTime = new Text[Levels];
		menu.LvlRecordTime = new Text[Levels];
		for (int n = 0; n < Levels; n++) {
			// The child names matter: PrintMenu finds the child called Image, which is separate
			// from the button's own Image component.
			var btn = menu.btns[n] = Make<Image>("Level " + (n + 1)).gameObject;
			Make<Image>("Image", btn.transform);
			Make<Text>("Text", btn.transform).text = (n + 1).ToString();
			menu.LvlBestTime[n] = Make<Text>("Best", btn.transform);
			menu.LvlRecordTime[n] = Make<Text>("Record", btn.transform);
		}
	}

	public static void Room() {
		// The mission controller comes first: GameManager and gMission find it when they wake.
		missions = Make<MissionController>("missionController");
		var cam = Make<Camera>("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 3, -3);
		cam.transform.LookAt(new Vector3());
		cam.fieldOfView = 25;
		game = Make<GameManager>("GameManager");
		game.cam = cam;
		game.gameTimeText = Make<Text>("Time");
		game.bloodLevelText = Make<Text>("Blood");
		game.bloodLevelDeltaText = Make<Text>("Blood drain");
		game.RecordText = Make<Text>("Record");
		game.panelGame = new GameObject("Game panel");
		game.panelWin = Hidden("Win panel");
		game.panelLose = Hidden("Lose panel");
		game.panelPause = Hidden("Pause panel");
		game.GravityText = Hidden("Gravity text");
		game.stars = Stars(1, 3);
		// A child of the hidden win panel, so it is inactive until that panel shows.
		game.starPanel = Make<Image>("Stars", game.panelWin.transform);

		// HeadBehaviour wakes inside Make, before gm and the eye textures are set below; its Start
		// comes in the next frame, after them.
		var head = Make<HeadBehaviour>("Head");
		head.transform.position = new Vector3(0, 0, 1);
		head.gameObject.AddComponent<MeshRenderer>();
		head.gameObject.AddComponent<Rigidbody>();
		head.gameObject.AddComponent<gHeadMover>();
		head.gm = game;
		head.EyesOpen = new Texture { name = "eyes open" };
		head.EyesClose = new Texture { name = "eyes closed" };

		instrument = new GameObject("Scalpel") { tag = "inst" };
		instrument.AddComponent<Rigidbody>().isKinematic = true;
		instrument.AddComponent<Collider>();

		var pointer = Hidden("Pointer");
		missions.pp = pointer.AddComponent<Pointer>();
		missions.pp.text = Make<TextMesh>("Pointer text", pointer.transform);
		missions.pp.arrow = new GameObject("Arrow");
		missions.pp.arrow.transform.parent = pointer.transform;

		missions.mission = new GameObject[Levels];
		missions.missionInfo = new GameObject[Levels];
		missions.org1 = new GameObject[Levels];
		missions.org2 = new GameObject[Levels];
		missions.missionString = new string[Levels];
		for (int n = 0; n < Levels; n++) {
			// Each mission is the trigger zone where the old organ lies and the new one must go.
			var zone = missions.mission[n] = Hidden("Mission " + (n + 1));
			// Stub positions ignore the parent, so the zone and both organs start at the origin,
			// inside TouchZone's 0.5 reach.
			zone.AddComponent<Collider>();
			var mission = zone.AddComponent<gMission>();
			missions.missionInfo[n] = Hidden("Mission info " + (n + 1));
			missions.missionString[n] = "Put the new organ here";
			var old = missions.org1[n] = Organ("Old organ", zone);
			// Only the old organ gets gOrgans, so only it answers the scalpel's hit in Main.
			var organ = old.AddComponent<gOrgans>();
			organ.maxForce = 3;
			organ.bloodDelta = 9;
			var fresh = missions.org2[n] = Organ("New organ", zone);
			mission.org1 = new[] { old };
			mission.org2 = new[] { fresh };
			mission.RemovedOrgans = new bool[1];
			mission.PlacedOrgans = new bool[1];
			mission.org1Colors = new Color[1];
			mission.org2Colors = new Color[1];
			mission.DisabledObjects = new GameObject[0];
		}
	}

	static GameObject Organ(string name, GameObject zone) {
		var organ = new GameObject(name);
		organ.transform.parent = zone.transform;
		organ.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
		organ.AddComponent<MeshRenderer>().material.color = Color.red;
		// Kinematic until something frees it; Main reads this flag to tell whether the cut worked.
		organ.AddComponent<Rigidbody>().isKinematic = true;
		organ.AddComponent<Collider>();
		return organ;
	}

	/// <summary>The physics' part: OnTriggerStay for each of the mission's organs inside its zone.</summary>
	public static void TouchZone(gMission mission) {
		// Inside means less than 0.5 from the zone centre: the old organ, raised 0.02 a frame from
		// the origin, drops out after about 25 raises.
		foreach (var organ in mission.org1.Concat(mission.org2))
			if ((organ.transform.position - mission.transform.position).magnitude < 0.5f)
				mission.gameObject.SendMessage("OnTriggerStay", organ.GetComponent<Collider>());
	}
}

public static class Program {
	public static void Main() {
		Scenes.Register();
		Host.scenes[0]();
		Host.Frame();
		PrintMenu();

		Console.WriteLine("> Level 1");
		Scenes.menu.LoadGame(1);
		// Host applies a scene change only at the end of a frame, and the new behaviours get Start
		// in the next, hence two frames.
		Host.Frame();
		Host.Frame();
		var game = Scenes.game;
		var mission = Scenes.missions.mission[0].GetComponent<gMission>();
		var old = mission.org1[0];
		string hud = null;
		// At most 2000 frames, 40 s at 0.02 s each, stopping early once the win panel shows.
		for (int frame = 0; frame < 2000 && !game.panelWin.activeSelf; frame++) {
			if (frame == 100) {
				Console.WriteLine("> A fast cut by the scalpel");
				var scalpel = Scenes.instrument.GetComponent<Rigidbody>();
				scalpel.velocity = new Vector3(0, 0, 5);
				// No physics runs, so the hit goes by hand to each behaviour on the old organ,
				// with a relative speed of 5.
				old.SendMessage("OnCollisionEnter", new Collision(scalpel.GetComponent<Collider>(), scalpel.velocity));
				Console.WriteLine(old.GetComponent<Rigidbody>().isKinematic ? "The organ holds" : "The old organ is free; out it comes");
			}
			if (!old.GetComponent<Rigidbody>().isKinematic && old.transform.position.y < 1) old.transform.position += Vector3.up * 0.02f;
			Scenes.TouchZone(mission);
			Host.Frame();
			string now = game.gameTimeText.text + "  " + game.bloodLevelText.text;
			// Prints only when the time or blood text changes.
			if (now != hud) Console.WriteLine(hud = now);
		}
		Console.WriteLine(game.panelWin.activeSelf ? "Win panel: " + game.starPanel.sprite.name : "No win");

		Console.WriteLine("> Menu");
		game.LoadMenu();
		Host.Frame();
		Host.Frame();
		PrintMenu();
	}

	static void PrintMenu() {
		var menu = Scenes.menu;
		for (int n = 0; n < menu.maxLevel; n++) {
			var btn = menu.btns[n].transform;
			Console.WriteLine("Level " + (n + 1) + ": " + (menu.lvlOpen[n] ? "open" : "locked") + ", "
				+ btn.FindChild("Image").GetComponent<Image>().sprite.name + ", " + menu.LvlBestTime[n].text + " " + menu.LvlRecordTime[n].text);
		}
	}
}
