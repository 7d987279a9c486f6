using UnityEngine;

public class MenuBikeBuy : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void GameStartLevelPage()
    {

        // Button handler that opens the scene named "World".
        Application.LoadLevel("World");

    }
}
