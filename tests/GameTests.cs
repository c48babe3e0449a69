// One short test for each thing the game does, run through the example's scene layouts and command
// runner; then the rules and branches that those tests do not reach. One class: the engine's state is static.
using System;
using System.IO;
using System.Linq;
using GSSAndroidInApp;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// xUnit makes a new instance for each test, so this runs before every test. It captures the
	/// console and clears any purchase or platform setting left by an earlier test, and Game.Start
	/// wipes the objects and PlayerPrefs and reopens MainMenu.
	/// </summary>
	public GameTests()
	{
		// Every Console.WriteLine from the engine, the stubs and the game's prints lands in
		// output, starting with MainMenu's first load, so Printed holds the whole run.
		Console.SetOut(output);
		AndroidInAppPurchases.Paid = false;
		Application.platform = RuntimePlatform.Android;
		Game.Start();
	}

	string Play(params string[] commands)
	{
		foreach (var command in commands) Game.Run(command);
		return Printed;
	}

	string Printed { get { return output.ToString(); } }
	/// <summary>
	/// Occurrences are the pieces minus one: "xAyAz" split on "A" gives three pieces, so two.
	/// </summary>
	int Count(string text) { return Printed.Split(text).Length - 1; }
	/// <summary>
	/// Searches all objects, inactive ones too, and throws if no object has the name.
	/// </summary>
	static GameObject Any(string name) { return Engine.All.First(g => g.name == name); }
	/// <summary>
	/// A missing key gives null; saved ints come back boxed, so Assert.Equal compares them as
	/// objects.
	/// </summary>
	static object Pref(string key) { return PlayerPrefs.Saved.ContainsKey(key) ? PlayerPrefs.Saved[key] : null; }
	static T Script<T>(string name) where T : Component { return Any(name).GetComponent<T>(); }

	/// <summary>
	/// LoadLevel only records the scene. The frame runs the old scene's updates first and loads the
	/// new scene at its end, calling Awake and Start during the load.
	/// </summary>
	void Open(string scene)
	{
		Application.LoadLevel(scene);
		Engine.Frame();
	}

	// As the player: pack 1, then a level button in the level selection, through Loading into the level.
	void Level(int level, int unlocked)
	{
		PlayerPrefs.SetInt("PackSelected", 1);
		PlayerPrefs.SetInt("Levels Unlocked", unlocked);
		Open("LevelSelectionScene");
		Play("click LevelSelection LevelButtonClick " + level, "wait 2.02");
	}

	// As GameManager opens a popup, without the 6 s.
	void OpenPopup(string panel)
	{
		Script<TweenScale>(panel).PlayForward();
		Engine.Frame();
	}

	[Fact]
	public void MainMenuOpens()
	{
		// The constructor has already opened MainMenu, so these lines come from that first load.
		Assert.Equal(60, Application.targetFrameRate);
		Assert.Contains("TenlogixAds.logScreen(MainMenu)", Printed);
		Assert.Contains("TenlogixAds.init(null)", Printed);
		Assert.True(Advertisement.isReady());
		Open("BusSelectionScene");
		// UnityAds is expected to outlive the load of another scene.
		Assert.True(GameObject.Find("UnityAds"));
		Open("MainMenu");
		// Reopening MainMenu must not leave a second Music object behind.
		Assert.Single(Engine.All, g => g.name == "Music" && g.tag == "Music");
		Assert.True(GameObject.Find("RemoveAds"));
		PlayerPrefs.SetInt("Ads", 1);
		Open("MainMenu");
		// With Ads saved as 1, RemoveAds is expected to be gone once the menu reopens.
		Assert.False(GameObject.Find("RemoveAds"));
		Assert.Equal(2, Count("logScreen(MainMenu)"));
	}

	[Fact]
	public void StartLoadsBusSelection()
	{
		// After 145 frames the menu is still open with the loading image shown, and five more
		// frames reach BusSelectionScene, so the switch comes between 2.9 s and 3 s after the
		// click.
		Play("click MainMenu StartButtonClick", "wait 2.9");
		Assert.Contains("MainMenu: sound plays", Printed);
		Assert.True(GameObject.Find("LoadingImg"));
		Assert.Contains("AlternateAdCall.CallInterstitialAd(LevelSelection)", Printed);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Play("wait 0.1");
		Assert.Equal("BusSelectionScene", Application.loadedLevelName);
		Open("MainMenu");
		// The bus button has no delay: one frame is enough.
		Play("click MainMenu BusButton_OnClickListener", "wait 0.02");
		Assert.Equal("BusSelectionScene", Application.loadedLevelName);
	}

	[Fact]
	public void RateFacebookAndMore()
	{
		var printed = Play("click MainMenu LikeItButton_OnClickListener", "click MainMenu FBlikeButton_OnClickListener", "click MainMenu MoreButton_OnClickListener");
		Assert.Equal(1, Pref("rateus"));
		Assert.Contains("OpenURL https://store.example/apps/details?id=com.example.app", printed);
		Assert.Contains("OpenURL https://social.example/studio", printed);
		Assert.Contains("OpenURL https://store.example/apps/developer?id=studio", printed);
	}

	[Fact]
	public void RemoveAdsOnlyWhenPaid()
	{
		// Unpaid, the purchase prints not bought, saves nothing and leaves the button in place.
		Play("click MainMenu RemoveAdsButton");
		Assert.Contains("PurchaseItem(com.example.app.removeads): not bought", Printed);
		Assert.Null(Pref("Ads"));
		Assert.True(GameObject.Find("RemoveAds"));
		// Paid makes the stub call PurchaseSuccessful, which is expected to save Ads as 1, hide
		// the button and remove all ads.
		AndroidInAppPurchases.Paid = true;
		Play("click MainMenu RemoveAdsButton");
		Assert.Equal(1, Pref("Ads"));
		Assert.False(GameObject.Find("RemoveAds"));
		Assert.Contains("TenlogixAds.removeAllAds()", Printed);
	}

	[Fact]
	public void QuittingTellsTheAdSdk()
	{
		// click sends OnApplicationQuit as a message; Engine never calls it itself.
		Play("click MainMenu OnApplicationQuit");
		Open("LevelSelectionScene");
		Play("click LevelSelection OnApplicationQuit");
		Assert.Equal(2, Count("TenlogixAds.onApplicationQuit()"));
	}

	[Fact]
	public void BusPacks()
	{
		Open("BusSelectionScene");
		// Unpaid, pack 2 stays in the bus selection, while pack 1 moves on. Paid, pack 3 saves
		// five unlocked levels, all three buses and bus 3 as selected, and hides Locked; after
		// that, pack 2 opens the level selection too.
		Play("click 2 OnMouseDown", "wait 0.02");
		Assert.Equal(2, Pref("PackSelected"));
		Assert.Contains("PurchaseItem(YOUR_IN_APP_PRODUCT_ID): not bought", Printed);
		Assert.Equal("BusSelectionScene", Application.loadedLevelName);
		Play("click 1 OnMouseDown", "wait 0.02");
		Assert.Equal(1, Pref("PackSelected"));
		Assert.Equal("LevelSelectionScene", Application.loadedLevelName);
		Open("BusSelectionScene");
		AndroidInAppPurchases.Paid = true;
		Play("click 3 OnMouseDown", "wait 0.02");
		Assert.Equal("BusSelectionScene", Application.loadedLevelName);
		Assert.Equal(new object[] { 5, 1, 1, 1, 3 }, new[] { "Levels Unlocked", "Bus1", "Bus2", "Bus3", "Selected Bus" }.Select(Pref));
		Assert.False(Any("Locked").activeSelf);
		Play("click 2 OnMouseDown", "wait 0.02");
		Assert.Equal("LevelSelectionScene", Application.loadedLevelName);
	}

	[Fact]
	public void LevelSelectionShowsUnlockedLevels()
	{
		PlayerPrefs.SetInt("Levels Unlocked", 7);
		Open("LevelSelectionScene");
		// With seven unlocked, Lock2 to Lock7 are expected hidden, while Lock1 and Lock8 stay
		// shown.
		Assert.Equal(new[] { true, false, false, false, false, false, false, true }, Enumerable.Range(1, 8).Select(i => Any("Lock" + i).activeSelf));
		Assert.Contains("TenlogixAds.logScreen(Level Selection Scene)", Printed);
		Assert.Contains("TenlogixAds.getBanner(LevelSelection", Printed);
	}

	[Fact]
	public void LevelButton()
	{
		Open("LevelSelectionScene");
		// Level 2 with no saved unlock count saves nothing and leaves the Music object in place
		// even after 2.1 s.
		Play("click LevelSelection LevelButtonClick 2", "wait 2.1");
		Assert.Null(Pref("Selected Level"));
		Assert.True(GameObject.FindGameObjectWithTag("Music"));
		// Level 1 saves its five values and removes the Music object at once.
		Play("click LevelSelection LevelButtonClick 1");
		Assert.Equal(new object[] { 1, "Pick up worker and drop him at construction area.", 1, 1, 300 },
			new[] { "Selected Level", "Objective", "Bus Stops Count", "Passengers Count", "Level Time" }.Select(Pref));
		Assert.False(GameObject.FindGameObjectWithTag("Music"));
		Assert.Equal("Level1", GameConstants.sceneToLoad);
		Assert.Contains("TenlogixAds.getInterestitial(Loading)", Printed);
		// Frame by frame: 99 frames stay, the 100th opens Loading, and the 101st opens Level1.
		Play("wait 1.98");
		Assert.Equal("LevelSelectionScene", Application.loadedLevelName);
		Play("wait 0.02");
		Assert.Equal("Loading", Application.loadedLevelName);
		Play("wait 0.02");
		Assert.Equal("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void BackToMainMenu()
	{
		Open("LevelSelectionScene");
		Play("click LevelSelection BackButtonClick", "wait 0.02");
		Assert.Contains("TenlogixAds.destroyBanners()", Printed);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void LevelStartAndCountdown()
	{
		PlayerPrefs.SetInt("PackSelected", 2);
		PlayerPrefs.SetInt("Selected Level", 2);
		// Every level scene shares one layout, so Level1 with Selected Level 2 plays level 2, with
		// pack 2, destination 2 and start cube 2.
		Open("Level1");
		Play("wait 0.02");
		Assert.Equal(new[] { false, true, false }, new[] { "Pack1", "Pack2", "Pack3" }.Select(n => Any(n).activeSelf));
		Assert.True(GameObject.Find("CubeLevelDest2"));
		Assert.False(GameObject.Find("CubeLevelDest1"));
		Assert.Equal(GameObject.Find("CubeLevel2").transform.position, GameObject.Find("Bus1").transform.position);
		Vector3 facing = GameObject.Find("Arrow").transform.forward, toCube = GameObject.Find("CubeLevelDest2").transform.position;
		// Compares only the x/z ratio, to three places: with the destination at (200, 0, 50), the
		// arrow's forward must have x four times z.
		Assert.Equal(toCube.x / toCube.z, facing.x / facing.z, 3);
		Assert.Contains("TenlogixAds.destroyBanners()", Printed);
		var countdown = GameObject.Find("321");
		// Each digit lasts one second: it shows at full scale, is shrunk to zero after half a
		// second, and the timer starts only after the last digit.
		foreach (var digit in new[] { "3", "2", "1" })
		{
			Assert.Equal(digit, countdown.GetComponent<Text>().text);
			Assert.Equal(1, countdown.transform.localScale.x);
			Play("wait 0.5");
			Assert.Equal(0, countdown.transform.localScale.x);
			Assert.False(Script<GameManager>("GameManager").TimerStart);
			Play("wait 0.5");
		}
		Assert.True(Script<GameManager>("GameManager").TimerStart);
		Assert.Equal("InGame", Script<GameManager>("GameManager").gameState);
	}

	[Fact]
	public void TimerCarriesTheMinuteAndFailsAtZero()
	{
		// Level 1 shows 01:00 once the 3 s countdown is over and 00:59 half a second later. It
		// fails once at zero, and two seconds later the fail popup shows with time nearly stopped.
		Level(1, 1);
		var timer = GameObject.Find("Timer").GetComponent<Text>();
		Play("wait 3.02");
		Assert.Equal("01:00", timer.text);
		Play("wait 0.5");
		Assert.Equal("00:59", timer.text);
		Play("wait 58.4");
		Assert.DoesNotContain("Level Failed", Printed);
		Play("wait 1");
		Assert.Equal("00:00", timer.text);
		Assert.Equal(1, Count("Level Failed"));
		Assert.False(Script<VehicleCamera>("Main Camera").enabled);
		Play("wait 2");
		Assert.True(GameObject.Find("LevelFail"));
		Assert.False(Any("GamePlayUI").activeSelf);
		Assert.True(Time.timeScale < 0.001f);
		Assert.Contains("a video ad is shown", Printed);
	}

	[Fact]
	public void DestinationSucceedsOnce()
	{
		Level(1, 1);
		// A FinishLine collider reaching the bus's trigger gives no success, but CubeLevelDest1
		// does.
		Play("wait 3.1", "enter Bus1 FinishLine", "wait 1.1");
		Assert.DoesNotContain("Level Success", Printed);
		// There is no success after 0.98 s, and two entries about a second apart end with exactly
		// one Level Success.
		Play("enter Bus1 CubeLevelDest1", "wait 0.98");
		Assert.DoesNotContain("Level Success", Printed);
		Play("wait 0.04", "enter Bus1 CubeLevelDest1", "wait 1.1");
		Assert.Equal(1, Count("Level Success"));
		Assert.Contains("SuccessSound: sound plays", Printed);
		Assert.Equal(2, Pref("Levels Unlocked"));
		Assert.True(Script<UIController>("UIController").isBraking);
		Assert.True(Script<rotateAroundCamera>("Main Camera").enabled);
		Assert.False(Script<VehicleCamera>("Main Camera").enabled);
		Assert.False(Any("GamePlayUI").activeSelf);
		var camera = GameObject.Find("Main Camera").transform.position;
		// The camera moves during the next 4.8 s, and the popup appears between 4.8 and 4.9 s.
		Play("wait 4.8");
		Assert.NotEqual(camera, GameObject.Find("Main Camera").transform.position);
		Assert.False(GameObject.Find("LevelComplete"));
		Play("wait 0.1");
		Assert.True(GameObject.Find("LevelComplete"));
		Assert.True(Time.timeScale < 0.001f);
		Assert.Contains("a video ad is shown", Printed);
	}

	[Fact]
	public void FinishLineChecksAndEndsOnce()
	{
		Level(1, 1);
		// Bus1's own collider, tagged Bus, enters once and CarCollider enters twice, yet each line
		// is expected only once and the lap time check ends.
		Play("wait 3.1", "enter FinishLine Bus1", "enter FinishLine CarCollider", "enter FinishLine CarCollider");
		Assert.Equal(1, Count(" :::::: "));
		Assert.Equal(1, Count("SECONDS"));
		Assert.Equal(1, Count("in level check"));
		Assert.Equal(1, Count("Level Success"));
		Assert.False(Script<GameManager>("GameManager").LapTimeCheck);
	}

	[Fact]
	public void JumpEndAndFailZone()
	{
		Level(1, 1);
		Play("enter JumpEnd CarCollider");
		Assert.Contains("JUMP END CHeck CarCollider", Printed);
		Assert.Contains("0 :::::: NaN", Printed);
		// Two entries into the fail zone fail the level only once.
		Play("enter FailZone CarCollider", "enter FailZone CarCollider");
		Assert.Equal(1, Count("Level Failed"));
	}

	[Fact]
	public void RingCountsAfterItsTop()
	{
		Level(1, 1);
		Play("enter RingEnd CarCollider");
		// Replace drops the echoed command, so any RingEnd left would come from a script; before
		// RingTop, nothing is expected.
		Assert.DoesNotContain("RingEnd", Printed.Replace("enter RingEnd", ""));
		Play("enter RingTop CarCollider", "enter RingEnd CarCollider");
		// Counting RingEnd followed by a newline skips the echoed command, where RingEnd is
		// followed by a space.
		Assert.Equal(1, Count("RingEnd\n"));
	}

	[Fact]
	public void Controls()
	{
		Level(1, 1);
		var controls = Script<UIController>("UIController");
		var handle = GameObject.Find("GearHandle").GetComponent<RectTransform>();
		// Level1 steers by 0.5 each way and Level7 by 1; for drive, neutral and reverse, the gear
		// handle sits at y 48.7, -7.5 and -64.3.
		Play("click UIController SteerLeft");
		Assert.Equal(-0.5f, controls.SteerValue);
		Play("click UIController SteerRight");
		Assert.Equal(0.5f, controls.SteerValue);
		Play("click UIController SteerIdle", "click UIController HitGasDown");
		Assert.Equal(new[] { 0f, 1f }, new[] { controls.SteerValue, controls.gearNo });
		Play("click UIController ReverseButton");
		Assert.Equal(-1f, controls.gearNo);
		Play("click UIController HitGasUp");
		Assert.Equal(0f, controls.gearNo);
		Play("click UIController Gear_Drive");
		Assert.Equal(new object[] { 1f, new Vector3(24.8f, 48.7f, 0) }, new object[] { controls.isAccelerate, handle.localPosition });
		Play("click UIController Gear_N");
		Assert.Equal(new object[] { 0f, new Vector3(24.8f, -7.5f, 0) }, new object[] { controls.isAccelerate, handle.localPosition });
		Play("click UIController Gear_Reverse");
		Assert.Equal(new object[] { -1f, new Vector3(24.8f, -64.3f, 0) }, new object[] { controls.isAccelerate, handle.localPosition });
		// "true" reaches isBrake as a bool through Value; ChangeCamera toggles CamPos and hides
		// the HUD while CamPos is 1.
		Play("click UIController isBrake true", "click UIController ChangeCamera");
		Assert.True(controls.isBraking);
		Assert.Equal(1, controls.CamPos);
		Assert.False(Any("HUD").activeSelf);
		Play("click UIController ChangeCamera");
		Assert.Equal(0, controls.CamPos);
		Assert.True(Any("HUD").activeSelf);
		Open("Level7");
		Play("click UIController SteerRight");
		Assert.Equal(1f, Script<UIController>("UIController").SteerValue);
		Play("click UIController SteerLeft");
		Assert.Equal(-1f, Script<UIController>("UIController").SteerValue);
	}

	[Fact]
	public void CompletePopup()
	{
		Level(1, 1);
		// Once the popup opens, speed 30 is expected back at 0 and time scaled to 0.000001; Levels
		// Unlocked rises from 1 to 2, and XP 1000 shows as 1,000.
		Script<VehicleControl>("Bus1").speed = 30;
		OpenPopup("LevelPassPanel");
		Assert.Equal("Pick up worker and drop him at construction area.", Script<Text>("CompleteObjective").text);
		Assert.Equal(2, Pref("Levels Unlocked"));
		Assert.Contains("TenlogixAds.logScreen(Level 4 Complete)", Printed);
		Assert.Equal(1000, Pref("XP"));
		Assert.Equal("1,000", Script<Text>("XP").text);
		Assert.DoesNotContain("CallInterstitialAd(LevelSuccess)", Printed);
		Assert.Equal(0, Script<VehicleControl>("Bus1").speed);
		Assert.Equal(0.000001f, Time.timeScale);
	}

	[Fact]
	public void CompletePopupRestartAndMainMenu()
	{
		Level(1, 1);
		OpenPopup("LevelPassPanel");
		// Restart sets time back to 1 at once and reloads index 4, Level1, a frame later.
		Play("click LevelComplete RestartButtonClick");
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("TenlogixAds.logScreen(Level 4 Restart)", Printed);
		Assert.Contains("Canvas: sound plays", Printed);
		Play("wait 0.02");
		Assert.Equal(4, Application.loadedLevel);
		Assert.False(GameObject.Find("LevelComplete"));
		OpenPopup("LevelPassPanel");
		Play("click LevelComplete MainMenuButtonClick");
		Assert.Equal(1f, Time.timeScale);
		Play("wait 0.04");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void FailPopup()
	{
		Level(1, 1);
		// The fail popup comes between 1.98 and 2.02 s after entering the fail zone, with time
		// scaled to 0.00001 rather than the complete popup's 0.000001.
		Play("enter FailZone CarCollider", "wait 1.98");
		Assert.False(GameObject.Find("LevelFail"));
		Play("wait 0.04");
		Assert.Equal("Pick up worker and drop him at construction area.", Script<Text>("FailObjective").text);
		Assert.Contains("TenlogixAds.logScreen(Level 4 failed)", Printed);
		Assert.Equal(0.00001f, Time.timeScale);
		Play("click LevelFail RestartButtonClick", "wait 0.02");
		Assert.Contains("TenlogixAds.logScreen(Level 4 Failed Restart)", Printed);
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal(1f, Time.timeScale);
		Play("enter FailZone CarCollider", "wait 2.1", "click LevelFail MainMenuButtonClick", "wait 0.04");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void VideoAdWaitsUntilReady()
	{
		// While ads aren't initialized, the request waits; once Initialize makes the stub ready,
		// the ad shows once within five frames.
		Advertisement.isInitialized = false;
		Play("click UnityAds ShowUnityVideo", "wait 0.1");
		Assert.DoesNotContain("a video ad is shown", Printed);
		Advertisement.Initialize("test", true);
		Play("wait 0.1");
		Assert.Equal(1, Count("a video ad is shown"));
	}

	// The next level is unlocked only from the furthest level unlocked, and only below level 10.
	[Theory]
	[InlineData(1, 3)]
	[InlineData(10, 10)]
	public void NextLevelStaysLockedFromAnEarlierOrTheLastLevel(int level, int unlocked)
	{
		Level(level, unlocked);
		Play("enter Bus1 CubeLevelDest" + level, "wait 1.1");
		Assert.Contains("Level Success", Printed);
		OpenPopup("LevelPassPanel");
		Assert.Equal(unlocked, Pref("Levels Unlocked"));
	}

	[Theory]
	[InlineData(1, 2, "Level1")]
	[InlineData(2, 3, "Level6")]
	[InlineData(3, 4, "Level9")]
	[InlineData(10, 10, "LevelSelectionScene")]
	public void NextButtonOpensTheNextScene(int level, int selectedNext, string scene)
	{
		// Next is expected to save the following level and open its scene, while level 10 keeps 10
		// and returns to the level selection.
		Level(level, level);
		OpenPopup("LevelPassPanel");
		Play("click LevelComplete NextButtonClick");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(selectedNext, Pref("Selected Level"));
		Play("wait 0.04");
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Theory]
	[InlineData(2, "02:00")]
	[InlineData(3, "02:50")]
	[InlineData(4, "05:20")]
	public void LevelTimes(int level, string shown)
	{
		// After the countdown, levels 2, 3 and 4 show 02:00, 02:50 and 05:20 on the clock.
		Level(level, level);
		Play("wait 3.02");
		Assert.Equal(shown, Script<Text>("Timer").text);
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(1, 0)]
	public void PopupInterstitialOnlyOnIPhoneWithAdsOn(int adsRemoved, int interstitials)
	{
		// On iPhone, the complete popup calls one interstitial when Ads is 0 and none when Ads is
		// 1.
		Application.platform = RuntimePlatform.IPhonePlayer;
		PlayerPrefs.SetInt("Ads", adsRemoved);
		Level(1, 1);
		OpenPopup("LevelPassPanel");
		Assert.Equal(interstitials, Count("CallInterstitialAd(LevelSuccess)"));
	}
}
