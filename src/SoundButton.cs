/*
 * Toggles sound effects and stores the choice in PlayerPrefs under SoundBoolean, 0 for on and 1
 * for off; Goal2 and Slowmotion read this value before playing sounds. Start plays or stops this
 * object's own AudioSource and shows the matching icon. SoundFunButton flips and saves the
 * setting, with a cooldown counted in frames between accepted presses.
 */
using UnityEngine;

public class SoundButton : MonoBehaviour
{
    int numberOfTouch;
    public GameObject SoundOff;
    public GameObject SoundOn;

    private float cooldown = 1;

    // Use this for initialization
    void Start()
    {
        // An unset key reads as 0, so sound starts on.
        if (PlayerPrefs.GetInt("SoundBoolean")==0)
        {
            numberOfTouch = 0;
            gameObject.GetComponent<AudioSource>().Play();
            SoundOn.SetActive(true);
            SoundOff.SetActive(false);
        }
        if(PlayerPrefs.GetInt("SoundBoolean") == 1)
        {
            numberOfTouch = 1;
            gameObject.GetComponent<AudioSource>().Stop();
            SoundOn.SetActive(false);
            SoundOff.SetActive(true);
        }
        
       
            
    }

    // Update is called once per frame
    void Update()
    {
        // Frame-based: about ten frames after a press, cooldown drops to zero or below and the
        // next press counts.
        if (cooldown >=0)
        {
            cooldown -= 0.1f;
        }

            

    }


    public void SoundFunButton()
    {
        if (cooldown <= 0 && numberOfTouch == 0)
        {
            // Resetting cooldown here also fails the second check below, so one press toggles only
            // once.
            cooldown = 1;
            numberOfTouch = 1;
            gameObject.GetComponent<AudioSource>().Stop();
            SoundOn.SetActive(false);
            SoundOff.SetActive(true);
            PlayerPrefs.SetInt("SoundBoolean", 1);
            PlayerPrefs.Save();
        }

        if (cooldown <= 0 && numberOfTouch == 1)
        {
            // Turning sound on also replays this object's own AudioSource.
            gameObject.GetComponent<AudioSource>().Play();
            cooldown = 1;
            numberOfTouch = 0;
            SoundOn.SetActive(true);
            SoundOff.SetActive(false);
            PlayerPrefs.SetInt("SoundBoolean", 0);
            PlayerPrefs.Save();
        }

    }
}
