/*
 * Halves game speed for a few seconds when the Player enters this trigger. It sets timeScale to
 * 0.5, scales fixedDeltaTime with it and starts SpeedManager on a one-second repeat. SpeedManager
 * counts powerUpDuration down; once it reaches zero, SpeedManager restores the defaults, stops the
 * sound and resets the count for the next pickup.
 */
using UnityEngine;

public class Slowmotion : MonoBehaviour
{
    private float powerUpDuration = 5;
    public AudioSource slowmotionSound;

    private float slowMotionTimeScale = .5f;
    private float defaultTimeScale = 1f;
    private float defaultFixedDeltaTime = .02f;

    void OnTriggerEnter2D(Collider2D colInfo)
    {
        if (colInfo.CompareTag("Player"))
        {
            Time.timeScale = slowMotionTimeScale;
            // 0.02 * 0.5 = 0.01 of scaled time per step, so physics still steps 50 times per real
            // second.
            Time.fixedDeltaTime = defaultFixedDeltaTime * Time.timeScale;
            InvokeRepeating("SpeedManager", 0f, 1f);

            if (PlayerPrefs.GetInt("SoundBoolean") == 0)
            {
                slowmotionSound.Play();
            }
            
        }
    }



    void SpeedManager()
    {
        // Trace: calls at 0, 1, 2, 3 and 4 game seconds take 5 down to 0, and the call at 5
        // restores speed. InvokeRepeating counts scaled time, so this is about ten real seconds.
        if (powerUpDuration > 0)
        {
            powerUpDuration--;

        }
        else
        {
            CancelInvoke("SpeedManager");
            Time.timeScale = defaultTimeScale;
            Time.fixedDeltaTime = defaultFixedDeltaTime;
            powerUpDuration = 5;
            if (PlayerPrefs.GetInt("SoundBoolean") == 0)
            {
                slowmotionSound.Stop();
            }
        }
    }
}
