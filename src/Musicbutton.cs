/*
 * Toggles background music and saves the choice in PlayerPrefs under MusicBoolean, where 0 means
 * on and 1 means off. Start reads the saved value, finds the object named music and sets the on
 * and off icons to match. MusicFunButton flips the state, the audio and the icons, and saves at
 * once. A cooldown counted in frames limits how often presses register.
 */
using UnityEngine;

public class Musicbutton : MonoBehaviour
{

    /// <summary>
    /// Mirrors MusicBoolean: 0 while music is on, 1 while it is off.
    /// </summary>
    int numberOfTouch;
    public GameObject MusicOff;
    public GameObject MusicOn;
    public GameObject MusiceBG;

    private float cooldown = 1;
   

    // Use this for initialization
    void Start()
    {

        // Replaces whatever was assigned in the Inspector with the scene object named music.
        MusiceBG = GameObject.Find("music");

        if (PlayerPrefs.GetInt("MusicBoolean") == 0)
        {
            numberOfTouch = 0;
            // With music on, this branch only clears playOnAwake; it neither starts nor stops
            // playback.
            MusiceBG.GetComponent<AudioSource>().playOnAwake = false;
            MusicOn.SetActive(true);
            MusicOff.SetActive(false);
        }
        if (PlayerPrefs.GetInt("MusicBoolean") == 1)
        {
            numberOfTouch = 1;
            MusiceBG.GetComponent<AudioSource>().Stop();
            MusicOn.SetActive(false);
            MusicOff.SetActive(true);
        }

        

    }

    // Update is called once per frame
    void Update()
    {

        // Falls by 0.1 per frame, not per second, so a press is accepted again about ten frames
        // after the last one, at any frame rate.
        if (cooldown >= 0)
        {
            cooldown -= 0.1f;
        }

    }

    public void MusicFunButton()
    {
        if (cooldown <= 0 && numberOfTouch == 0)
        {
            // Resetting cooldown here also fails the second check below, so one press toggles once
            // instead of switching off and straight back on.
            cooldown = 1;
            numberOfTouch = 1;
            MusiceBG.GetComponent<AudioSource>().Stop();
            MusicOn.SetActive(false);
            MusicOff.SetActive(true);
            PlayerPrefs.SetInt("MusicBoolean", 1);
            PlayerPrefs.Save();
        }

        if (cooldown <= 0 && numberOfTouch == 1)
        {

            MusiceBG.GetComponent<AudioSource>().Play();
            cooldown = 1;
            numberOfTouch = 0;
            MusicOn.SetActive(true);
            MusicOff.SetActive(false);
            PlayerPrefs.SetInt("MusicBoolean", 0);
            PlayerPrefs.Save();
        }

    }


}
