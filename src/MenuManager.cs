/*
 * Watches CarController.yakit and, once it is at or below zero, breaks the bike apart and shows
 * the game-over screen. Update disables itself on that first frame, so the sequence runs once. It
 * turns the listed body parts into falling pieces, spawns the blast prefab and starts Dpanel,
 * which after half a second pops in gameOverScreen and freezes time. Both buttons restore
 * timeScale before loading a scene.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class MenuManager : MonoBehaviour {

    public GameObject[] bikebodyParts;
    public GameObject blast;
    public GameObject gameOverScreen;


    // Use this for initialization
    void Start () {

      
        gameOverScreen.SetActive(false);

    }
	
	// Update is called once per frame
	void Update () {

        if (CarController.yakit <= 0)
        {
            Debug.Log("Over");

            // The parts list and the object named BikeBody are separate: the list gets physics,
            // while only BikeBody's direct children are unparented.
            DetachChildrens("BikeBody");
            Instantiate
  ( blast,
      transform.position,
      Quaternion.identity);
            this.enabled = false;
            StartCoroutine("Dpanel");
        }
    }


    public void DetachChildrens(string name)
    {
        if (name == null)
            return;

        GameObject obj = GameObject.Find(name);

        foreach (GameObject child in bikebodyParts)
        {
            // Parts become triggers so they fall through the ground, and each stays where it is,
            // on the z = 0 plane, before detaching.
            child.GetComponent<PolygonCollider2D>().isTrigger = true;
            // Each part gets a new Rigidbody2D with normal gravity, so it falls on its own once
            // detached.
            child.AddComponent<Rigidbody2D>();
            child.GetComponent<Rigidbody2D>().gravityScale = 1f;
            child.transform.position = new Vector3(child.transform.position.x, child.transform.position.y, 0);
        }
        obj.transform.DetachChildren();
    }


    IEnumerator Dpanel()
    {
        yield return new WaitForSeconds(.5f);

        // Skips the screen if it is already showing. The tween uses unscaled time, so it still
        // plays after timeScale becomes 0.
        if (!gameOverScreen.activeInHierarchy)
            {
                gameOverScreen.transform.DOScale(new Vector2(0, 0), .5f).From().SetUpdate(true).SetEase(Ease.OutBack);
            gameOverScreen.SetActive(true);
                Time.timeScale = 0;
            
        }
    }
   

    public void GameOverHome()
    {
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");
    }
    public void GameOverRestart()
    {
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
        Debug.Log("GAMEoVERlOAD");
    }

}
