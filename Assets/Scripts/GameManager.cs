/*
 * Runs one timed driving level. Awake enables the chosen pack's child under "Bus1" and starts a
 * 3-2-1 countdown; chained coroutines drive it. GameStart then sets LapTimeCheck, which lets
 * FixedUpdate count levelTime down and show it as mm:ss. It calls LevelFailed when time runs out.
 * Outside callers report checkpoints through CheckEnd, CheckLapEnd, RingPassed and TunnelPassed.
 * LevelSuccess and LevelFailed each show their panel after a delay and then pause the game by
 * setting Time.timeScale to zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using GssAdSdk;
public class GameManager : MonoBehaviour {

	// Level Spawnning.
	GameObject[] Levels;	
	public int current_Level;
	public int CarNumber;	

	// Timer.
	public GameObject timer;

	/// <summary>
	/// Zero-padded display strings of the remaining time. FixedUpdate writes them and CheckLapEnd
	/// parses them back.
	/// </summary>
	string min=string.Empty;
	string sec=string.Empty;

	public GameObject averageSpeed;

	public GameObject NOSButton;
	[HideInInspector]
	public GameObject[] Cars;	
	GameObject Car;
	GameObject StartPosition;
	int RingCount;
	
	// tunnel
	int TunnelCount;
	
	// AverageSpeed.
	[HideInInspector]
	public float AverageSpeed=1f;

	// AVG
	bool ShouldGetAVG; 
	float reqspeed;
	int currentNumberForAVGspeed=1; 
	bool AVGSpeedPassed=true;
	
	// Lap time check
	float leveltime;
	public bool LapTimeCheck;
	bool LapTimePassed=true;
	float reqMin, reqSec;

	// Levele_Pass/Fail_Pop_ups
	GameObject LevelPassPanel;

	GameObject LevelFailPanel;

	bool levelPass;

	bool brakeOn=true;
	// _321 Starting.
	public GameObject Three2OneText;
	public Texture [] _321Images;
	/// <summary>
	/// Three2OneStart shows this value and then decrements it, so the digits 3, 2 and 1 appear
	/// before GameStart runs.
	/// </summary>
	int _321Current=3;
	public string gameState = string.Empty;
	public GameObject AVGBar;

	Transform TruckLoaded;
	float roundedTimer;
	float displaySeconds;
	float displayMinutes;
	string Current;
	public bool TimerStart;
	float levelTime;

	// ****************


	// Use this for initialization
	void Awake () {
		Cars = new GameObject[4];
		Levels = new GameObject[5];
		int i = PlayerPrefs.GetInt("PackSelected");
		// PackSelected is read as a 1-based index: a value of 1 enables child 0.
		GameObject.Find("Bus1").transform.GetChild(i-1).gameObject.SetActive(true);

		// Fetching pop_up objects.
		LevelPassPanel = GameObject.Find("LevelPassPanel");
		LevelFailPanel = GameObject.Find("LevelFailPanel");
		NOSButton = GameObject.Find("NOS");

		TimerStart = false;
		Three2OneStart();
	}

	void Start()
	{
		TenlogixAds.destroyBanners();

		SetLevelsTime();
	}
	// Three2One Starting

		public void Three2OneStart()
		{
			// Each digit takes about one second: 0.5 s scaling in (Change321), then 0.5 s scaling
			// out (Change2) before the next digit or GameStart.
			Three2OneText.GetComponent<Text>().text = _321Current.ToString();
			Three2OneText.GetComponent<TweenScale>().PlayForward();
			_321Current--;
			StartCoroutine("Change321");
		}	

		IEnumerator Change321()
		{
			yield return new WaitForSeconds(0.5f);
			Three2OneText.GetComponent<TweenScale>().PlayReverse();
			StartCoroutine("Change2");
		}

		IEnumerator Change2()
		{
			yield return new WaitForSeconds(0.5f);
			if(_321Current<1)
			{
				GameStart();
			}
			else
			{
				Three2OneStart();
			}
		}

		void GameStart()
		{
			LapTimeCheck = true;
			TimerStart = true;
			gameState = "InGame";
		}
	
	// Level_Maker.
		void LevelMaker()
		{

			// current_Level is 1-based. Child names carry the rules: "AVG:<speed>" and
			// "Lap:<min>.<sec>", split on ':' and then '.'.
			foreach(Transform child in Levels[current_Level-1].transform)
			{

				// ring
				if(child.name=="road ring")
				{
					RingCount = RingCount +1;
				}
				// avg
				if(child.name.Contains("AVG"))
				{
					ShouldGetAVG = true;
					AVGSpeedPassed=false;
					
					AVGBar.SetActive(true);

					string avgText = child.name.Split(':')[1];
					reqspeed = float.Parse(avgText);
					Car.GetComponent<VehicleControl>().speed = float.Parse(avgText);
					print("REQSPEED "+reqspeed);
				}
				// tunnel
				if(child.name=="tunnel")
				{
					TunnelCount = TunnelCount +1;
				}
				// lap

				if(child.name.Contains("Lap"))
				{
					LapTimePassed=false;
					
					string Lap = child.name.Split(':')[1];
					// For example, "Lap:1.30" gives reqMin 1 and reqSec 30, a limit of 90 s.
					reqMin = float.Parse(Lap.Split('.')[0]);
					reqSec = float.Parse(Lap.Split('.')[1]);
				}

				if(child.name.Contains("Boost"))
				{
					NOSButton.SetActive(false);
				}

			}
			print("Ring Count"+RingCount);
			print("Tunnel Count "+TunnelCount);
			print("Required Time :"+reqMin+":"+reqSec);
		}

		// Timer.
		void SetLevelsTime()
		{
			// Levels 1–3 set their own time; any other level takes the "Level Time" saved by the level selection.
			int tempLevel= PlayerPrefs.GetInt("Selected Level");
			levelTime = PlayerPrefs.GetInt("Level Time");

			if(tempLevel==1)
			levelTime = 60;

			if(tempLevel==2)
			levelTime = 120;

			if(tempLevel==3)
			levelTime = 170;

		}

	void FixedUpdate()
	{
		

		if(LapTimeCheck)
		{
			// Inside FixedUpdate, Time.deltaTime is the fixed step, so the countdown follows
			// scaled game time.
			levelTime -= Time.deltaTime;

 
			float minutes = Mathf.Floor(levelTime / 60);
			// Seconds are rounded: 119.6 gives minutes 1 and seconds 60, shown as "02:00" with the minute carried.
			float seconds = Mathf.RoundToInt(levelTime % 60);
 
			if(minutes<10)
			{
				min = "0"+minutes.ToString();
			}else
			{
				min = minutes.ToString();
			}
 
			if(seconds<10)
			{
				sec = "0"+seconds.ToString();
			}else
			{
				sec = seconds.ToString();
			}

			if(seconds==60)
			{
				sec = "00";
				// The "00" format keeps two digits, so a minutes value of 0 becomes "01".
				min = (minutes+1).ToString("00");
			}

			timer.GetComponent<Text>().text = min+":"+sec ;

			
			// Rounding makes this fire once under 0.5 s remain: 0.4 gives 0:0, but 0.6 rounds to
			// one second. Clearing LapTimeCheck stops LevelFailed from being called again.
			if(minutes <= 0 && seconds <= 0)
			{
				// Stop the timer.
				LapTimeCheck = false;
				print(min+"::::: GAMEOVER"+sec);
				LevelFailed();
			}
		}

	}

	void Update()
	{
	}

		// Check end for levels.
		public void CheckEnd()
		{
			print("in level check");
			// Reaching the end counts as success directly; ring, tunnel and speed flags are not
			// consulted here.
			LevelSuccess();
		}	
	// ******************

	// Actual Speed.
	float timeInHours;
	float totalDistance;
	public void CheckAVGSpeed()
	{	
		TimerStart = false;
		AverageSpeed = totalDistance / leveltime;
		
		print(reqspeed+" :::::: "+AverageSpeed);


		// AVGSpeedPassed is only ever set true here; a slower average leaves its earlier value.
		if(AverageSpeed>=reqspeed)
		{
			AVGSpeedPassed=true;
		}
	}

	public void CheckLapEnd()
	{
		// Stopping the countdown freezes min and sec at the values used below.
		LapTimeCheck = false;
		print("SECONDS"+float.Parse(sec));
		// min and sec hold the remaining countdown and are only set by FixedUpdate, so at least
		// one tick must run first. Both times are compared in seconds.
		if(float.Parse(min)*60+float.Parse(sec) <= reqMin*60+reqSec)
		{
			// With "01:20" left (80 s) against "Lap:1.30" (90 s), 80 <= 90, so the lap passes.
			print("CHECKINSIDE");
			LapTimePassed=true;
		}
	}


	// Ring Check.
	public void RingPassed()
	{
		// Counts down from the number of "road ring" children found by LevelMaker.
		RingCount--;
	}
	
		// Level Success and Fail.
		void LevelSuccess()
		{
			print("Level Success");
			GameObject.Find("SuccessSound").GetComponent<AudioSource>().Play();

			print("level name is !!! "+ Application.loadedLevelName);
			if(PlayerPrefs.GetInt("Selected Level")<10)
			{
				// Unlocking moves one step at a time: with Selected Level 3 and 3 unlocked, 4 > 3
				// raises it to 4. Levels 10 and above unlock nothing.
				if(PlayerPrefs.GetInt("Selected Level")+1 > PlayerPrefs.GetInt("Levels Unlocked"))
				{
					PlayerPrefs.SetInt("Levels Unlocked", PlayerPrefs.GetInt("Levels Unlocked", 1)+1);	
				}
			}

			// Outside scene index 1, the car brakes, the orbit camera takes over and the gameplay
			// UI hides at once.
			if(Application.loadedLevel!=1)
			{
				GameObject.Find("UIController").GetComponent<UIController>().isBrake(true);
			GameObject.Find("Main Camera").GetComponent<rotateAroundCamera>().enabled = true;

			GameObject.Find("UIManager").GetComponent<UIManager>().DisableGamePlayUI();
			}
			StartCoroutine("ShowSuccessPop");
		}

		IEnumerator ShowSuccessPop()
		{
			yield return new WaitForSeconds(6);
			LevelPassPanel.GetComponent<TweenScale>().PlayForward();
			GameObject.Find("UIManager").GetComponent<UIManager>().DisableGamePlayUI();
			// Zero time scale freezes physics and any scaled-time waits, so the panel is shown
			// before pausing.
			Time.timeScale = 0f;
			levelPass=true;
			GameObject.Find("UnityAds").SendMessage("ShowUnityVideo");
		}


		public void LevelFailed()
		{
			print("Level Failed");
			
			// Stops the follow camera so the view holds still during the 2 s before the fail
			// panel.
			GameObject.Find("Main Camera").GetComponent<VehicleCamera>().enabled = false;

			StartCoroutine("ShowFailPopup");
		}

		IEnumerator ShowFailPopup()
		{
			yield return new WaitForSeconds(2);
			LevelFailPanel.GetComponent<TweenScale>().PlayForward();
			GameObject.Find("UIManager").GetComponent<UIManager>().DisableGamePlayUI();
			Time.timeScale = 0f;
			GameObject.Find("UnityAds").SendMessage("ShowUnityVideo");
		}
	// ************************	

	public void TunnelPassed()
	{
		TunnelCount--;
	}
	
}
