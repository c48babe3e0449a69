// The start: lays out each scene of the build list in code (no scene files), runs the frames and takes the
// player's commands from standard input, doing the engine's part and no more. Tests use Start and Run.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
	/// <summary>
	/// Runs Start once, then one command per input line until ReadLine returns null at end of
	/// input; Run reports a bad line itself, so a bad line never ends the loop.
	/// </summary>
	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null) Run(line);
	}

	// Forgets every object and saved value, registers the build list and opens scene 0.
	public static void Start()
	{
		// Copies Engine.All first because Destroy removes each object from it; objects kept across
		// loads are destroyed here too, so a second Start begins from nothing.
		foreach (var g in Engine.All.ToArray()) UnityEngine.Object.Destroy(g);
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		// The build list's order fixes each scene's index: MainMenu 0, Loading 1,
		// BusSelectionScene 2, LevelSelectionScene 3, then Level1 to Level10 at 4 to 13; clearing
		// first keeps a second Start from appending duplicates.
		Engine.Scenes.Clear();
		Engine.Scenes.Add(("MainMenu", MainMenu));
		Engine.Scenes.Add(("Loading", () => Make("Loading").AddComponent<LoadingScript>()));
		Engine.Scenes.Add(("BusSelectionScene", BusSelectionScene));
		Engine.Scenes.Add(("LevelSelectionScene", LevelSelectionScene));
		for (int i = 1; i <= 10; i++) Engine.Scenes.Add(("Level" + i, Level));
		// Load lays out MainMenu and runs its Awake and Start at once, before any frame.
		Engine.Load(0);
	}

	public static void Run(string line)
	{
		// Everything after '#' is dropped and runs of spaces collapse, so "click  A B # note"
		// gives click, A, B; a blank or comment-only line prints nothing.
		var words = line.Split('#')[0].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		Console.WriteLine("> " + string.Join(" ", words));
		var rest = string.Join(" ", words.Skip(1));
		try
		{
			switch (words[0])
			{
				// The optional fourth word becomes the message argument through Value; without it,
				// SendMessage passes null.
				case "click": Click(words[1], words[2], words.Length > 3 ? Value(words[3]) : null); break;
				case "enter": Enter(words[1], words[2]); break;
				// Counts frames of 0.02 s, rounded: wait 2.9 runs 145 frames and wait 0.02 runs
				// one; Time.timeScale doesn't change the count, only how far each frame advances
				// scaled time.
				case "wait": for (int i = Mathf.RoundToInt(float.Parse(words[1]) / 0.02f); i > 0; i--) Engine.Frame(); break;
				case "show": Show(rest); break;
				// The key is the whole rest of the line, so keys with spaces work, as in pref
				// Levels Unlocked.
				case "pref": Console.WriteLine(rest + " = " + (PlayerPrefs.Saved.ContainsKey(rest) ? PlayerPrefs.Saved[rest] : "(not saved)")); break;
				default: Console.WriteLine("unknown command: " + words[0]); break;
			}
		}
		catch (Exception e) { Console.WriteLine("bad command: " + e.Message); }
	}

	/// <summary>
	/// Tries int before bool, so "1" passes the int 1 and "true" the bool true; anything else stays
	/// a string.
	/// </summary>
	static object Value(string word)
	{
		int number;
		bool flag;
		if (int.TryParse(word, out number)) return number;
		if (bool.TryParse(word, out flag)) return flag;
		return word;
	}

	static void Click(string name, string method, object value)
	{
		// Find sees only objects active in the hierarchy, so a button under an inactive popup
		// counts as missing.
		var target = GameObject.Find(name);
		if (target) target.SendMessage(method, value);
		else Console.WriteLine(name + " is inactive or missing");
	}

	static void Enter(string triggerName, string otherName)
	{
		var trigger = GameObject.Find(triggerName);
		var other = GameObject.Find(otherName);
		var triggerCollider = trigger ? trigger.GetComponent<Collider>() : null;
		var otherCollider = other ? other.GetComponent<Collider>() : null;
		// Only the trigger's scripts get OnTriggerEnter, with the other object's first Collider as
		// the argument; no call goes the other way.
		if (triggerCollider && otherCollider && triggerCollider.enabled && otherCollider.enabled) trigger.SendMessage("OnTriggerEnter", otherCollider);
		else Console.WriteLine("no collision: " + triggerName + " and " + otherName + " need active objects with enabled colliders");
	}

	static void Show(string name)
	{
		// Falls back to all objects so inactive ones can be shown; objects made by Engine.Prefab
		// are in neither list and show as missing.
		var g = GameObject.Find(name) ?? Engine.All.FirstOrDefault(o => o.name == name);
		if (g == null) { Console.WriteLine(name + ": missing"); return; }
		Console.WriteLine(name + ": " + (g.activeInHierarchy ? "active" : "inactive") + ", position " + g.transform.localPosition + ", scale " + g.transform.localScale);
		// Lists the public instance fields of each script, not its properties, printing null
		// fields as null.
		foreach (var b in g.GetComponents<MonoBehaviour>())
			Console.WriteLine("  " + b.GetType().Name + string.Concat(b.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => ", " + f.Name + " = " + (f.GetValue(b) ?? "null"))));
	}

	/// <summary>
	/// The constructor already adds the object to Engine.All; the tag is set there, parenting goes
	/// through the transform, and the active state is applied last.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag };
		if (parent) g.transform.parent = parent.transform;
		g.SetActive(active);
		return g;
	}

	static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
	{
		return Make(name, parent, active).AddComponent<T>();
	}

	/// <summary>
	/// Music is made through Engine.Prefab, so it sits outside the scene's objects; its tag,
	/// AudioSource and DontDestroy are set on that prefab.
	/// </summary>
	static void MainMenu()
	{
		var menu = Make<MainMenuScript>("MainMenu");
		menu.gameObject.AddComponent<AudioSource>();
		menu.music = Engine.Prefab("Music");
		menu.music.tag = "Music";
		menu.music.AddComponent<AudioSource>();
		menu.music.AddComponent<DontDestroy>();
		// These two start inactive, while RemoveAds starts active.
		menu.LoadingImg = Make("LoadingImg", active: false);
		menu.rateUsDialog = Make("RateUs", active: false);
		menu.removeAdsButton = Make("RemoveAds");
		Make<UnityAdsSample>("UnityAds");
	}

	static void BusSelectionScene()
	{
		var clicks = Make<busClicks>("BusSelection");
		// The pack buttons are named 1, 2 and 3, so a command such as click 2 OnMouseDown raises
		// that button's DialogButton event.
		clicks.Pack1 = Make<DialogButton>("1").gameObject;
		clicks.Pack2 = Make<DialogButton>("2").gameObject;
		clicks.Pack3 = Make<DialogButton>("3").gameObject;
		clicks.buses = Make("Buses");
		for (int i = 1; i <= 3; i++) Make("Bus " + i, clicks.buses);
		clicks.lockedImg = Make("Locked");
	}

	static void LevelSelectionScene()
	{
		var selection = Make<LevelSelectionScript>("LevelSelection");
		selection.gameObject.AddComponent<AudioSource>();
		var levels = Make("Levels", selection.gameObject);
		// Each Level i object under Levels holds a child named Lock i.
		for (int i = 1; i <= 10; i++) Make("Lock" + i, Make("Level" + i, levels));
	}

	// Every level scene (Level1 to Level10) is laid out alike.
	static void Level()
	{
		var manager = Make<GameManager>("GameManager");
		manager.timer = Make<Text>("Timer").gameObject;
		manager.Three2OneText = Make<Text>("321").gameObject;
		manager.Three2OneText.AddComponent<TweenScale>();
		var bus = Make("Bus1", tag: "Bus");
		bus.AddComponent<VehicleControl>();
		bus.AddComponent<BoxCollider>();
		bus.AddComponent<TruckCollision>();
		// The three Pack objects start inactive under the bus.
		for (int i = 1; i <= 3; i++) Make("Pack" + i, bus, false);
		// RingTop reacts only to a collider tagged CarCollider, so triggers are entered with this
		// child rather than with the bus itself.
		Make("CarCollider", bus, tag: "CarCollider").AddComponent<BoxCollider>();
		var places = Make("LevelsPositions");
		for (int i = 1; i <= 10; i++)
		{
			// Each Level i group starts inactive. It holds a destination cube with a BoxCollider
			// at (100i, 0, 50) and a start cube without one at (100i, 0, 0), so level 2 gets (200,
			// 0, 50) and (200, 0, 0). The parents sit at the origin, so these world positions
			// equal the local ones.
			var place = Make("Level" + i, places, false);
			Make<BoxCollider>("CubeLevelDest" + i, place).transform.position = new Vector3(100 * i, 0, 50);
			Make("CubeLevel" + i, place).transform.position = new Vector3(100 * i, 0, 0);
		}
		Make<LevelsInitPos>("LevelsInit").Truck = bus;
		Make<lookAtDestination>("Arrow");
		var orbit = Make<rotateAroundCamera>("Main Camera");
		// The orbit camera starts disabled and aimed at the bus.
		orbit.enabled = false;
		orbit.target = bus.transform;
		orbit.gameObject.AddComponent<VehicleCamera>();
		var controls = Make<UIController>("UIController");
		controls.UI_GearHandle = Make<RectTransform>("GearHandle").gameObject;
		controls.HUDImage = Make("HUD");
		Make<UIManager>("UIManager").GamePlayUI = Make("GamePlayUI");
		Make<AudioSource>("SuccessSound");
		Make("NOS");
		var canvas = Make<AudioSource>("Canvas").gameObject;
		// LevelComplete starts inactive under the LevelPassPanel tween, whose PlayForward
		// activates it; Canvas carries an AudioSource of its own.
		var complete = Make<GameCompleteScript>("LevelComplete", Make<TweenScale>("LevelPassPanel", canvas).gameObject, false);
		complete.objText = Make<Text>("CompleteObjective", complete.gameObject);
		complete.xpText = Make<Text>("XP", complete.gameObject);
		var fail = Make<GameFailScript>("LevelFail", Make<TweenScale>("LevelFailPanel", canvas).gameObject, false);
		fail.objText = Make<Text>("FailObjective", fail.gameObject);
		Make<EndingCollision>("FinishLine");
		Make<JumpAvgEnd>("JumpEnd");
		Make<LevelFailException>("FailZone");
		Make<RingEnd>("RingEnd").RingtopObject = Make<RingTop>("RingTop").gameObject;
		// Colliders are added after everything exists and are found by name among active objects,
		// so the enter command can reach these triggers.
		foreach (var piece in new[] { "FinishLine", "JumpEnd", "FailZone", "RingTop", "RingEnd" }) GameObject.Find(piece).AddComponent<BoxCollider>();
	}
}
