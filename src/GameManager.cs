/*
 * Runs a level's countdown clock and its end screens. Update lowers timer each frame and shows it
 * as minutes and seconds. When it reaches zero, Update disables itself and starts TimeUp, which
 * after one second pops in overGamePage and freezes time with Time.timeScale = 0. If
 * CarController.yakit is also at or below zero, yakitUp does the same and an interstitial may be
 * shown. A Player entering this object's trigger starts hitUp for the same page, and the pause
 * buttons switch timeScale between 0 and 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class GameManager : MonoBehaviour
{
	public Text timeText;
	public GameObject overGamePage;
	public GameObject PausePage;
	/// <summary>
	/// Seconds left; 120 shows as 02:00.
	/// </summary>
	public float timer = 120f;
	private GameObject star1;
	private GameObject star2;
	private GameObject star3;

	// Use this for initialization
	private void Start()
	{
		overGamePage.SetActive (false);
		// GameObject.Find skips inactive objects, so objects named star1 to star3 must be active
		// at start. They are hidden right away.
		star1 = GameObject.Find ("star1");
		star2 = GameObject.Find ("star2");
		star3 = GameObject.Find ("star3");
		star1.GetComponent<Image> ().enabled = false;
		star2.GetComponent<Image> ().enabled = false;
		star3.GetComponent<Image> ().enabled = false;
	}

	// Update is called once per frame
	private void Update()
	{
		timer -= Time.deltaTime;
		// Example: a timer of 75.4 gives 75 / 60 = 1 and 75 % 60 = 15, so the text reads 01:15. On
		// the last frame a slightly negative timer truncates to 0 and shows 00:00.
		timeText.text = string.Format ("{0:00}:{1:00}", (int)timer / 60, (int)timer % 60);
		if (this.timer <= 0f)
		{

			StartCoroutine ("TimeUp");
			// Disabling stops Update, so time runs out once. The started coroutine still runs on a
			// disabled script.
			this.enabled = false;


			if (CarController.yakit <= 0) {
				Debug.Log ("Over");
				StartCoroutine ("yakitUp");
				Debug.Log ("Win");
				// Random.Range with int bounds excludes the upper one, so this picks 1, 2 or 3 and
				// an ad shows one time in three.
				int selectedNumber = Random.Range (1, 4);
				Debug.Log ("selected number " + selectedNumber);
				if (selectedNumber == 2) {
					Debug.Log ("Showing Add");
					StartCoroutine (ShowAd ());
				}
			}
		}
	}

	private IEnumerator ShowAd()
	{
		print(Time.time);
		yield return new WaitForSeconds(0f);
		print(Time.time);
		AdManager.ShowInterstitial();
	}


	IEnumerator yakitUp()
	{



		yield return new WaitForSeconds (1f);
		overGamePage.SetActive (true);
		// From() grows the page from scale zero to its set scale. SetUpdate(true) runs the tween
		// on unscaled time, so it keeps playing after the next line sets timeScale to 0.
		overGamePage.transform.DOScale(new Vector2(0, 0),.5f).From().SetUpdate(true).SetEase(Ease.OutBack);
		Time.timeScale = 0;
	}

	IEnumerator TimeUp()
	{

		// WaitForSeconds counts scaled time, so this one-second delay only passes while time is
		// running.
		yield return new WaitForSeconds (1f);
		overGamePage.transform.DOScale(new Vector2(0, 0),.5f).From().SetUpdate(true).SetEase(Ease.OutBack);
		overGamePage.SetActive (true);
		Time.timeScale = 0;
	}
	void  OnTriggerEnter2D  (Collider2D colInfo)
	{
		if (colInfo.CompareTag("Player")) {

			StartCoroutine ("hitUp");
		}

	}

	/// <summary>
	/// Shows the end page after a second, with no pop-in tween, then freezes time.
	/// </summary>
	IEnumerator hitUp()
	{

		yield return new WaitForSeconds (1f);
		overGamePage.SetActive (true);
		Time.timeScale = 0;
	}



	public void GamePauseStop()
	{
		// The tween uses unscaled time because the next line stops scaled time at once.
		PausePage.transform.DOScale(new Vector2(0, 0),.5f).From().SetUpdate(true).SetEase(Ease.OutBack);
		Time.timeScale = 0;
		PausePage.SetActive(true);
	}

	public void GamePauseHome()
	{
		// timeScale is reset before loading because the pause left it at 0.
		Time.timeScale = 1;
		Application.LoadLevel("MainMenu");
	}

	public void GamePausePlay()
	{
		// Resuming only restores the time scale and hides the page; nothing is reloaded.
		Time.timeScale = 1;
		PausePage.SetActive(false);
	}

	public void GamePauseRestart()
	{
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
	}






}
