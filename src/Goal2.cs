/*
 * Ends a level when the Player reaches this trigger and rates the run by elapsed time. Update adds
 * up totalTime until AwardStars sets isLevelComplete. On entry the goal plays its sound if sound
 * is on, unlocks the next level, shows the Levelup panel and may show an interstitial. AwardStars
 * waits 0.1 s, then reveals a star image by time and saves the best star count. Entry leaves the
 * time scale unchanged, while the scene-loading buttons set it to 1; PlayerPrefs keys take the
 * same form as in Goal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


using UnityEngine.UI;
using DG.Tweening;

public class Goal2 : MonoBehaviour 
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

	// Use this for initialization
	void Start ()
	{
		Levelup.SetActive(false);
		player = FindObjectOfType<CarController>();
		isLevelComplete = false;
		star1 = GameObject.Find ("star1");
		star2 = GameObject.Find ("star2");
		star3 = GameObject.Find ("star3");
		star1.GetComponent<Image> ().enabled = false;
		star2.GetComponent<Image> ().enabled = false;
		star3.GetComponent<Image> ().enabled = false;
		 // The unlock loops only find names in the Level<world>.<level> form.
		 currentLevel = Application.loadedLevelName;
	}


	// Update is called once per frame
	void Update()
	{
		


		if (!isLevelComplete)
		{
			totalTime += Time.deltaTime;
			timerText.text = totalTime.ToString();
		}
	}

	/// <summary>
	/// The 2D trigger callback, the same that the bike's 2D colliders raise on the other goals.
	/// </summary>
	void OnTriggerEnter2D(Collider2D colInfo)
	{

		if (colInfo.CompareTag("Player")) 
		{
			Debug.Log("GAME WON! :D");

			// A SoundBoolean of 0 means sound is on. An unset key also reads 0, so the sound plays
			// by default.
			if (PlayerPrefs.GetInt ("SoundBoolean") == 0) {
				gameObject.GetComponent<AudioSource> ().Play ();
			}

			// Started before the unlock below, but its stars are written only after its 0.1 s
			// wait.
			StartCoroutine (AwardStars ());



			Debug.Log ("Win");
			// The upper bound is exclusive, so this picks 1 or 2 and an ad shows half the time.
			int selectedNumber = Random.Range (1, 3);
			Debug.Log ("selected number " + selectedNumber);
			if (selectedNumber == 2) {
				Debug.Log ("Showing Add");
				StartCoroutine (ShowAd ());
			}
			

			// Runs in this frame, before the stars are saved.
			UnlockLevelsNextLevel();

			Levelup.SetActive(true);


		}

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
		yield return new WaitForSeconds(0.1f);
			Debug.Log("Before Waiting onnnnnn seconds");
		isLevelComplete = true;
		// Example: a 17.3 s run fails the first test and passes the second, so it earns two stars.
		// At 25 s or more no star is revealed and nothing is saved, so the next level stays
		// unlocked only through UnlockLevelsNextLevel. No pop-in tween is used here.
		if (totalTime < 15) {


			star3.GetComponent<Image> ().enabled = true;
			UnlockLevels (3);

		} else if (totalTime < 20)
		{

			star2.GetComponent<Image> ().enabled = true;
			UnlockLevels (2);
			
		}
		else if (totalTime < 25)
		{
			star1.GetComponent<Image> ().enabled = true;
			UnlockLevels (1);

		}

		yield return new WaitForSeconds (0f);

	}


	public void Selectlevel(string levelToLoad)
	{
		Time.timeScale = 1;
		// The scene name is Level plus the argument, so "2.1" loads Level2.1. timeScale is reset
		// first in case it was frozen.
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

		// Same scan as in Goal: Level2.4 matches j = 1, i = 4 and writes level2:5 = 1.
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
					PlayerPrefs.SetInt("level" + worldIndex.ToString() + ":" + levelIndex.ToString(), 1);
					// Keeps the best result: the stored stars for the current level, for example
					// level2:4stars, can rise but never fall.
					if (PlayerPrefs.GetInt ("level" + worldIndex.ToString () + ":" + i.ToString () + "stars") < stars) {
					PlayerPrefs.SetInt ("level" + worldIndex.ToString () + ":" + i.ToString () + "stars", stars);
				}
			}
		}
	}
	}
}
