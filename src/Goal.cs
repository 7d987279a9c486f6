/*
 * Tracks balls held in a goal gate and ends the level from that. A ball entering the trigger
 * raises count and sets holding; Update then counts timecountdown down. After one unbroken second
 * in the gate, with count above 3, Update unlocks the next level, awards stars and starts Winfun,
 * which shows the Levelup panel and freezes time. A ball leaving resets the hold and swaps the two
 * ligthdoor objects back. totalTime runs until AwardStars marks the level complete, and progress
 * is saved in PlayerPrefs under keys built from the scene name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


using UnityEngine.UI;
using DG.Tweening;

public class Goal : MonoBehaviour 
{
	CarController player;
	public AudioSource bling;

	public GameObject DoorCloes;
	public  GameObject DoorOpen;

	private GameObject star1;
	private GameObject star2;
	private GameObject star3;
	protected Animation obsanim;
	protected string currentLevel;
	protected int worldIndex;
	protected int levelIndex;
	private bool isLevelComplete;
	public Text timerText;
	protected float totalTime;
	public string levelToLoad;
	public GameObject Levelup;
	public bool gold500Comp;
	/// <summary>
	/// Ball entries into the gate. Each entry adds one and exits never subtract.
	/// </summary>
	public int count=0;
	public Text countText;
	public GameObject gameover;
	public float time = 0;
	private int holding;
	private int teleport = 0;

	/// <summary>
	/// Seconds a ball must stay in the gate. It is reset to 1 after each completed hold and on
	/// every exit.
	/// </summary>
	private float timecountdown;
	public Text timecountdownText;

	/// <summary>
	/// Index 0 is lit while a ball is in the gate and index 1 otherwise, so the array needs at
	/// least two entries.
	/// </summary>
	public GameObject[] ligthdoor;

	// Use this for initialization
	void Start ()
	{
		
		timecountdown = 1;



		countText.text = " " + count.ToString ();
		Levelup.SetActive(false);
		player = FindObjectOfType<CarController>();
		isLevelComplete = false;
		star1 = GameObject.Find ("star1");
		star2 = GameObject.Find ("star2");
		star3 = GameObject.Find ("star3");
		star1.GetComponent<Image> ().enabled = false;
		star2.GetComponent<Image> ().enabled = false;
		star3.GetComponent<Image> ().enabled = false;
		 // Both unlock methods match this name against the Level<world>.<level> pattern, so the
		 // scene must be named that way.
		 currentLevel = Application.loadedLevelName;
	}


	// Update is called once per frame
	void Update()
	{




		
		// holding is 1 while a ball sits in the gate. timecountdown holds the seconds still needed
		// for that to count as a hold.
		if (holding==0) {
			teleport=0;

		}
		if (holding==1) {

			timecountdown -=Time.deltaTime;


			// Example: at 60 frames per second, about 60 frames of deltaTime bring 1 down to zero;
			// an exit in between puts it back to 1.
			if (timecountdown <= 0) {
				Debug.Log ("WINNNNNNNNNNNNNNNNNNNNNNNN++++");
				teleport = 1;
				holding=0;
				timecountdown= 1;

				// Only a fourth or later entry finishes the level. AwardStars is then reached with
				// a count of at least 4, which falls in its three-star branch.
				if (count > 3) {
					UnlockLevelsNextLevel();
					StartCoroutine(AwardStars());

					StartCoroutine (Winfun ());

				}




			}







		}

		if (!isLevelComplete)
		{
			totalTime += Time.deltaTime;
			// Shown as the raw float string with no formatting.
			timerText.text = totalTime.ToString();

		}
	}



	void  OnTriggerEnter2D  (Collider2D colInfo)
	{
			if (colInfo.tag=="ball") {

			
			holding = 1;
			teleport=1;

			Debug.Log ("TRUE++++");
			ligthdoor [0].SetActive (true);
			ligthdoor [1].SetActive (false);
			Debug.Log ("timecountdown++++" + timecountdown);

			// A ball that leaves and enters again is counted again.
			count = count + 1;
			SetCountText ();
		}
	}


	void OnTriggerExit2D(Collider2D colInfo)
	{

		if (colInfo.tag=="ball") {
			Debug.Log ("FALUES++++" );
			Debug.Log ("timecountdown++++" + timecountdown);

			holding=0;
			teleport =0;
			timecountdown= 1;
			ligthdoor [0].SetActive (false);
			ligthdoor [1].SetActive (true);
		}
	}


	void SetCountText()
	{
		countText.text = " " + count.ToString ();
	}




	private IEnumerator Winfun ()
	{


		print(Time.time);
		// This 0.5 s wait runs alongside the one in AwardStars, which starts the same frame, so
		// the panel and the star appear at about the same time before time freezes.
		yield return new WaitForSeconds(0.5f);
		print(Time.time);
		Levelup.SetActive (true);
		Debug.Log ("Win");
		// Picks 1, 2 or 3, so an ad shows one time in three.
		int selectedNumber = Random.Range (1, 4);
		Debug.Log ("selected number " + selectedNumber);
		if (selectedNumber == 2) {
			Debug.Log ("Showing Add");
			StartCoroutine (ShowAd ());
		}



		// Scaled time stops here. Each scene-loading button below sets timeScale back to 1 before
		// loading.
		Time.timeScale = 0;



	}

	private IEnumerator ShowAd()
	{
		print(Time.time);
		yield return new WaitForSeconds(0f);
		print(Time.time);
		AdManager.ShowInterstitial();
	}



	IEnumerator AwardStars()
	{

		Debug.Log("Before Waiting 2 seconds");
		yield return new WaitForSeconds(0.5f);
			Debug.Log("Before Waiting onnnnnn seconds");
		isLevelComplete = true;

		// The star count comes from count: 3 or more gives three, 2 gives two and 1 gives one.
		// Only one star image is revealed, with a pop-in tween on unscaled time.
		if (count >= 3) {


			star3.GetComponent<Image> ().enabled = true;

			star3.transform.DOScale(new Vector2(0, 0),.5f).From().SetUpdate(true).SetEase(Ease.OutBack);
			UnlockLevels (3);


		} else if (count >= 2) {
			star2.GetComponent<Image> ().enabled = true;
			star2.transform.DOScale(new Vector2(0, 0),.5f).From().SetUpdate(true).SetEase(Ease.OutBack);
			UnlockLevels (2);

		} else if (count >= 1) {
			star1.GetComponent<Image> ().enabled = true;
			star1.transform.DOScale(new Vector2(0, 0),.5f).From().SetUpdate(true).SetEase(Ease.OutBack);
			UnlockLevels (1);

		}

		yield return new WaitForSeconds (0f);

	}


	public void Selectlevel(string levelToLoad)
	{
		Time.timeScale = 1;
		// The argument is appended to Level, so "1.2" loads scene Level1.2.
		Application.LoadLevelAsync("Level"+levelToLoad);
	}

	public void RestartGame()
	{
		Time.timeScale = 1;
		Application.LoadLevel (Application.loadedLevel);
	}

	public void HomeGame()
	{
		Time.timeScale = 1;
		Application.LoadLevel ("MainMenu");
	}

	public void UnlockLevelsNextLevel()
	{
		// Scans every world and level number for the name that equals currentLevel and saves the
		// following level as unlocked. Example: Level1.3 matches j = 0, i = 3 and stores level1:4
		// = 1. Only i from 1 to LockLevel.levels - 1 is tried, so a scene outside that range
		// unlocks nothing.
		for (int j = 0; j < LockLevel.worlds; j++)
		{
			for (int i = 1; i < LockLevel.levels; i++)
			{
				if (currentLevel == "Level" + (j + 1).ToString () + "." + i.ToString ()) 
				{
					worldIndex = j + 1;
					levelIndex = i + 1;
					Debug.Log("currentLevel Load" +currentLevel);
					PlayerPrefs.SetInt("level" + worldIndex.ToString() + ":" + levelIndex.ToString(), 1);
					Debug.Log ("lEVELloAD NUMBER"+PlayerPrefs.GetInt ("level" + worldIndex.ToString () + ":" + levelIndex.ToString ()));
				}
				Debug.Log("currentLevel next" +currentLevel);
			}
		}

	}


	protected void UnlockLevels(int stars)
	{
		Debug.Log ("currentLevel :::::: + " + currentLevel);
		for (int j = 0; j < LockLevel.worlds; j++)
		{
			for (int i = 1; i < LockLevel.levels; i++)
			{
				if (currentLevel == "Level" + (j + 1).ToString () + "." + i.ToString ()) 
				{
					worldIndex = j + 1;
					levelIndex = i + 1;
					Debug.Log ("worldIndex" + worldIndex);
					Debug.Log ("levelIndex" + levelIndex);
					Debug.Log ("worldIndex :::" + PlayerPrefs.GetInt ("level" + worldIndex.ToString () + ":" + levelIndex.ToString ()));
					// Writes the same unlock key that UnlockLevelsNextLevel writes.
					PlayerPrefs.SetInt("level" + worldIndex.ToString() + ":" + levelIndex.ToString(), 1);
					// Stars are stored under the current level, not the next one: for Level1.3 the
					// key is level1:3stars. The value is only ever raised, so a replay with fewer
					// stars keeps the best.
					if (PlayerPrefs.GetInt ("level" + worldIndex.ToString () + ":" + i.ToString () + "stars") < stars) {
						PlayerPrefs.SetInt ("level" + worldIndex.ToString () + ":" + i.ToString () + "stars", stars);
					}
				}
			}
		}
	}
}
