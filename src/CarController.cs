using UnityEngine;

/// <summary>
/// The bike. It holds the fuel, yakit, that GameManager and MenuManager read: the tank is filled when
/// the level starts and burns one unit a second of game time.
/// </summary>
public class CarController : MonoBehaviour
{
	public static float yakit;

	// Use this for initialization
	void Start ()
	{
		yakit = 100;
	}

	// Update is called once per frame
	void Update ()
	{
		yakit -= Time.deltaTime;
	}
}
