// The example: it does the engine's part. It registers the scenes as the engine would load them from
// scene files, then plays them from commands typed one a line on standard input (see the README).
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// One frame lasts 0.02 s of unscaled time, and wait turns seconds into frames by this step, so
	/// wait 1 plays 50 frames.
	/// </summary>
	const float Step = 0.02f;

	static void Main ()
	{
		// The invariant culture keeps a dot as the decimal sign, both when parsing wait 0.5 and
		// when printing values like timeScale=0.5, whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.AddScene ("MainMenu", MainMenu);
		Engine.AddScene ("World", () => { });
		// Scenes get build indices in the order they are added: MainMenu is 0 and World is 1. With
		// two worlds of four levels, Level1.1 to Level2.4 take indices 2 to 9.
		for (int w = 1; w <= LockLevel.worlds; w++)
			for (int l = 1; l <= LockLevel.levels; l++)
			{
				// The copy gives each lambda its own level. The loop variable l is shared by all
				// iterations, so capturing it directly would build every level as 5. Only l is
				// passed, so Level2.1 counts as odd, like Level1.1.
				int level = l;
				Engine.AddScene ("Level" + w + "." + l, () => Level (level));
			}
		Command (new[] { "load", "MainMenu" }); // the engine starts with the first scene of the build
		string line;
		// Reading stops when standard input is closed, and then the program ends.
		while ((line = Console.ReadLine ()) != null)
			Command (line.Split (' ', StringSplitOptions.RemoveEmptyEntries));
	}

	static void Command (string[] words)
	{
		if (words.Length == 0)
			return;
		switch (words[0])
		{
		case "load":
			Application.LoadLevel (words[1]);
			// One frame right after loading runs Start on the new scene's scripts before the next
			// command is read.
			Engine.Frame (Step);
			return;
		case "wait":
			// The wait is rounded to whole frames: wait 60.5 plays 3025 frames, and a wait under
			// 0.01 plays none.
			for (int frames = (int)Math.Round (float.Parse (words[1]) / Step); frames > 0; frames--)
				Engine.Frame (Step);
			return;
		case "pref":
			// A key that was never set prints 0.
			Console.WriteLine (words[1] + "=" + PlayerPrefs.GetInt (words[1]));
			return;
		case "show":
			Console.WriteLine ("scene=" + Application.loadedLevelName + " timeScale=" + Time.timeScale + " fixedDeltaTime=" + Time.fixedDeltaTime);
			foreach (var o in Engine.objects)
				if (o.transform.parent == null)
					Show (o.transform, "");
			return;
		case "click":
		case "enter":
		case "exit":
		case "move":
			break;
		default:
			Console.WriteLine ("unknown command " + words[0]);
			return;
		}
		// A name that is not in the scene prints no object, and the command is dropped.
		var target = Named (words[1]);
		if (target == null)
			return;
		if (words[0] == "click")
			target.SendMessage (words[2], words.Length > 3 ? words[3] : null);
		else if (words[0] == "move")
			target.transform.position = new Vector3 (float.Parse (words[2]), float.Parse (words[3]), target.transform.position.z);
		else
		{
			var other = Named (words[2]);
			if (other != null)
				target.SendMessage (words[0] == "enter" ? "OnTriggerEnter2D" : "OnTriggerExit2D", other.GetComponent<Collider2D> ());
		}
	}

	/// <summary>
	/// Returns the first match in scene order, whether the object is active or not.
	/// </summary>
	static GameObject Named (string name)
	{
		foreach (var o in Engine.objects)
			if (o.name == name)
				return o;
		Console.WriteLine ("no object " + name);
		return null;
	}

	/// <summary>
	/// Each level of nesting adds two spaces to the indent, which is how the tests tell a child
	/// line from a root line.
	/// </summary>
	static void Show (Transform t, string indent)
	{
		var o = t.gameObject;
		var line = indent + o.name + (o.activeSelf ? " active" : " inactive");
		if (o.GetComponent<Text> () != null)
			line += " text=\"" + o.GetComponent<Text> ().text + "\"";
		if (o.GetComponent<Image> () != null)
			line += " image=" + (o.GetComponent<Image> ().enabled ? "on" : "off");
		if (o.GetComponent<AudioSource> () != null)
			line += " audio=" + (o.GetComponent<AudioSource> ().isPlaying ? "playing" : "stopped");
		Console.WriteLine (line + " scale=" + t.localScale + " pos=" + t.position);
		foreach (Transform child in t)
			Show (child, indent + "  ");
	}

	static GameObject Add (string name, GameObject parent = null)
	{
		var o = new GameObject (name);
		if (parent != null)
			o.transform.parent = parent.transform;
		return o;
	}

	static GameObject Trigger (string name)
	{
		var o = Add (name);
		o.AddComponent<Collider2D> ().isTrigger = true;
		return o;
	}

	static void MainMenu ()
	{
		Add ("music").AddComponent<AudioSource> ();
		var music = Add ("MusicButton").AddComponent<Musicbutton> ();
		music.MusicOn = Add ("MusicOn", music.gameObject);
		music.MusicOff = Add ("MusicOff", music.gameObject);
		var sound = Add ("SoundButton").AddComponent<SoundButton> ();
		sound.gameObject.AddComponent<AudioSource> ();
		sound.SoundOn = Add ("SoundOn", sound.gameObject);
		sound.SoundOff = Add ("SoundOff", sound.gameObject);
		Add ("Menu").AddComponent<MenuBikeBuy> ();
	}

	/// <summary>
	/// Odd levels end at a finish line, even ones at a gate, where the clock runs out before the fuel.
	/// </summary>
	static void Level (int level)
	{
		var manager = Trigger ("GameManager").AddComponent<GameManager> ();
		manager.timeText = Add ("Clock").AddComponent<Text> ();
		var elapsed = Add ("Elapsed").AddComponent<Text> ();
		manager.overGamePage = Add ("GameOver");
		manager.PausePage = Add ("Pause");
		manager.PausePage.SetActive (false);
		var levelup = Add ("Levelup");
		for (int i = 1; i <= 3; i++)
			Add ("star" + i).AddComponent<Image> ();

		var bike = Add ("BikeBody");
		bike.tag = "Player";
		bike.AddComponent<Collider2D> ();
		bike.AddComponent<CarController> ();
		var parts = new[] { Add ("Wheel1", bike), Add ("Wheel2", bike), Add ("Head", bike) };
		foreach (var part in parts)
			part.AddComponent<PolygonCollider2D> ();
		var blast = new GameObject ("Blast");
		// Because it is taken out of the scene list, it gets no frames and is never shown until a
		// copy is instantiated as Blast(Clone).
		Engine.objects.Remove (blast); // a prefab, kept out of the scene
		var fuel = bike.AddComponent<MenuManager> ();
		fuel.bikebodyParts = parts;
		fuel.blast = blast;
		fuel.gameOverScreen = manager.overGamePage;
		// The crash script sits on the head, so the command enter Head Ground reaches it.
		var crash = parts[2].AddComponent<Respawn> ();
		crash.bikebodyParts = parts;
		crash.blast = blast;
		crash.overGamePage = manager.overGamePage;

		var ground = Add ("Ground");
		ground.tag = "Ground";
		ground.AddComponent<Collider2D> ();
		var camera = Add ("Camera").AddComponent<Kemaer> ();
		camera.hedef = bike.transform;
		camera.kamera = camera.gameObject;
		var slow = Trigger ("Slowmotion");
		slow.AddComponent<Slowmotion> ().slowmotionSound = slow.AddComponent<AudioSource> ();
		slow.GetComponent<AudioSource> ().playOnAwake = false;

		if (level % 2 == 1)
		{
			var finish = Trigger ("Finish");
			finish.AddComponent<AudioSource> ().playOnAwake = false;
			var goal = finish.AddComponent<Goal2> ();
			goal.timerText = elapsed;
			goal.Levelup = levelup;
		}
		else
		{
			// Only gate levels give the manager a 60 s timer; finish levels leave the timer unset
			// here.
			manager.timer = 60;
			var gate = Trigger ("Goal");
			var goal = gate.AddComponent<Goal> ();
			goal.timerText = elapsed;
			goal.Levelup = levelup;
			goal.countText = Add ("Count").AddComponent<Text> ();
			goal.ligthdoor = new[] { Add ("LightOn", gate), Add ("LightOff", gate) };
			var ball = Add ("ball");
			ball.tag = "ball";
			ball.AddComponent<Collider2D> ();
		}
	}
}
