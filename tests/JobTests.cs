/*
 * Every test starts a fresh example process, so each one begins with empty PlayerPrefs and the
 * MainMenu scene already loaded. Play sends all the commands at once and gets back the slices of
 * output, and Gate builds the enter and exit commands that the ball levels need. The asserts find
 * a line by its leading newline and indent. Show indents by two spaces per level of nesting, so a
 * test can tell a child line from a root line.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Xunit;

/// <summary>
/// Each test plays a job of shared/JOBS.md from the example's start, in a process of its own, and reads
/// what the example prints.
/// </summary>
public class JobTests
{
	/// <summary>
	/// Returns what the example printed, cut at each "scene=" line, so that [n] holds the n-th show.
	/// </summary>
	static string[] Play (params string[] commands)
	{
		var start = new ProcessStartInfo ("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
		start.ArgumentList.Add (Path.Combine (AppContext.BaseDirectory, "Example.dll"));
		using (var example = Process.Start (start))
		{
			// Closing input lets the example's read loop end, so the process exits and ReadToEnd
			// can return.
			example.StandardInput.Write (string.Join ("\n", commands) + "\n");
			example.StandardInput.Close ();
			var output = example.StandardOutput.ReadToEnd ();
			example.WaitForExit ();
			// Element 0 holds whatever was printed before the first show, such as pref lines.
			return output.Split ("scene=");
		}
	}

	/// <summary>
	/// Loads a gate level and rolls the ball in as many times, leaving it inside after the last entry.
	/// </summary>
	static string[] Gate (string level, int entries, params string[] more)
	{
		var commands = new List<string> { "load " + level };
		for (int i = 1; i <= entries; i++)
			commands.AddRange (i < entries ? new[] { "enter Goal ball", "exit Goal ball" } : new[] { "enter Goal ball" });
		commands.AddRange (more);
		return commands.ToArray ();
	}

	[Fact]
	public void MusicSwitchStopsAndPlaysTheMusicAndALoadedSceneAppliesTheChoice ()
	{
		var shows = Play ("load MainMenu", "wait 1", "click MusicButton MusicFunButton", "show", "pref MusicBoolean",
			"load MainMenu", "show", "wait 1", "click MusicButton MusicFunButton", "show", "pref MusicBoolean");
		// shows[1] is the output after the first click. shows[2] is the reloaded menu, where the
		// music is still stopped because of the saved 1. shows[3] is the output after the second
		// click.
		Assert.Contains ("\nmusic active audio=stopped", shows[1]);
		Assert.Contains ("\n  MusicOff active", shows[1]);
		Assert.Contains ("\nMusicBoolean=1", shows[1]);
		Assert.Contains ("\nmusic active audio=stopped", shows[2]);
		Assert.Contains ("\nmusic active audio=playing", shows[3]);
		Assert.Contains ("\n  MusicOff inactive", shows[3]);
		Assert.Contains ("\nMusicBoolean=0", shows[3]);
	}

	[Fact]
	public void APressWithinTheCooldownIsIgnored ()
	{
		var output = Play ("load MainMenu", "click MusicButton MusicFunButton", "pref MusicBoolean", "wait 1",
			"click MusicButton MusicFunButton", "click MusicButton MusicFunButton", "pref MusicBoolean");
		// With no show, all output lands in output[0]. The first click comes within a second of
		// loading and the third comes right after the second, so only the middle click changes the
		// pref. Equal also proves that nothing else was printed.
		Assert.Equal ("MusicBoolean=0\nMusicBoolean=1\n", output[0]);
	}

	[Fact]
	public void SoundSwitchSavesTheChoiceAndSilencesTheSlowMotionSound ()
	{
		var shows = Play ("load MainMenu", "wait 1", "click SoundButton SoundFunButton", "show", "pref SoundBoolean",
			"load Level1.1", "enter Slowmotion BikeBody", "enter Finish BikeBody", "show");
		Assert.Contains ("\nSoundButton active audio=stopped", shows[1]);
		Assert.Contains ("\n  SoundOff active", shows[1]);
		Assert.Contains ("\nSoundBoolean=1", shows[1]);
		// With sound switched off, both the slow-motion sound and the finish sound stay stopped.
		Assert.Contains ("\nSlowmotion active audio=stopped", shows[2]);
		Assert.Contains ("\nFinish active audio=stopped", shows[2]);
	}

	[Fact]
	public void StartButtonOpensTheLevelSelectScene ()
	{
		// Show prints the scene name right after the cut, so element 1 starts with World.
		Assert.StartsWith ("World ", Play ("load MainMenu", "click Menu GameStartLevelPage", "show")[1]);
	}

	[Fact]
	public void ClockRunsOutIntoTheGameOverPageAndStopsTime ()
	{
		// 60.5 s is 3025 frames, just past the 60 s clock. At that point the game-over page is
		// still hidden, and 1.5 s later it is shown at full scale.
		var shows = Play ("load Level1.2", "wait 60.5", "show", "wait 1.5", "show");
		Assert.Contains ("\nGameOver inactive", shows[1]);
		Assert.StartsWith ("Level1.2 timeScale=0 ", shows[2]);
		Assert.Contains ("\nGameOver active scale=(1.00, 1.00, 1.00)", shows[2]);
	}

	[Fact]
	public void PausePageStopsResumesRestartsAndGoesHome ()
	{
		// The bike is moved before the restart, so shows[3] proves the reload put it back at the
		// origin. A click loads a scene without playing a frame, so wait 0.02 supplies the one
		// frame that starts the reloaded scripts.
		var shows = Play ("load Level1.1", "click GameManager GamePauseStop", "wait 1", "show", "click GameManager GamePausePlay", "show",
			"move BikeBody 5 2", "click GameManager GamePauseStop", "click GameManager GamePauseRestart", "wait 0.02", "show",
			"click GameManager GamePauseHome", "show");
		Assert.StartsWith ("Level1.1 timeScale=0 ", shows[1]);
		Assert.Contains ("\nPause active scale=(1.00, 1.00, 1.00)", shows[1]);
		Assert.StartsWith ("Level1.1 timeScale=1 ", shows[2]);
		Assert.Contains ("\nPause inactive", shows[2]);
		Assert.StartsWith ("Level1.1 timeScale=1 ", shows[3]);
		Assert.Contains ("\nBikeBody active scale=(1.00, 1.00, 1.00) pos=(0.00, 0.00, 0.00)", shows[3]);
		Assert.StartsWith ("MainMenu timeScale=1 ", shows[4]);
	}

	[Fact]
	public void HazardOpensTheGameOverPageASecondLater ()
	{
		// The page is still hidden at 0.9 s and is open by 1.1 s.
		var shows = Play ("load Level1.1", "enter GameManager BikeBody", "wait 0.9", "show", "wait 0.2", "show");
		Assert.Contains ("\nGameOver inactive", shows[1]);
		Assert.StartsWith ("Level1.1 timeScale=0 ", shows[2]);
		Assert.Contains ("\nGameOver active", shows[2]);
	}

	[Fact]
	public void EmptyTankBlowsTheBikeApartAndRestartFillsIt ()
	{
		// 99 s burns the 100-unit tank down to about 1, and 2 s more empties it. Before the blast
		// Wheel1 is nested under the bike. After the blast it is a root that keeps its moved
		// position (5, 2), and after the restart it is nested again.
		var shows = Play ("load Level1.1", "move Wheel1 5 2", "wait 99", "show", "wait 2", "show", "click BikeBody GameOverRestart", "wait 1", "show");
		Assert.Contains ("\n  Wheel1 active", shows[1]);
		Assert.StartsWith ("Level1.1 timeScale=0 ", shows[2]);
		Assert.Contains ("\nGameOver active scale=(1.00, 1.00, 1.00)", shows[2]);
		Assert.Contains ("\nWheel1 active scale=(1.00, 1.00, 1.00) pos=(5.00, 2.00, 0.00)", shows[2]);
		Assert.Contains ("\nBlast(Clone) active", shows[2]);
		Assert.StartsWith ("Level1.1 timeScale=1 ", shows[3]);
		Assert.Contains ("\nGameOver inactive", shows[3]);
		Assert.Contains ("\n  Wheel1 active", shows[3]);
	}

	[Fact]
	public void HeadOnTheGroundCrashesTheBike ()
	{
		var shows = Play ("load Level1.1", "enter Head Ground", "wait 1.1", "show");
		Assert.StartsWith ("Level1.1 timeScale=0 ", shows[1]);
		Assert.Contains ("\nHead active", shows[1]);
		Assert.Contains ("\nBlast(Clone) active", shows[1]);
		Assert.Contains ("\nGameOver active", shows[1]);
	}

	[Fact]
	public void SlowMotionHalvesTimeForFiveGameSeconds ()
	{
		// 9.8 s of frames at timeScale 0.5 is 4.9 game seconds, so the slow motion is still on. At
		// 10.2 s it is 5.1 game seconds, so timeScale is back to 1 and fixedDeltaTime is back to
		// 0.02.
		var shows = Play ("load Level1.1", "enter Slowmotion BikeBody", "show", "wait 9.8", "show", "wait 0.4", "show");
		Assert.StartsWith ("Level1.1 timeScale=0.5 fixedDeltaTime=0.01", shows[1]);
		Assert.Contains ("\nSlowmotion active audio=playing", shows[1]);
		Assert.StartsWith ("Level1.1 timeScale=0.5 ", shows[2]);
		Assert.StartsWith ("Level1.1 timeScale=1 fixedDeltaTime=0.02", shows[3]);
	}

	[Fact]
	public void CameraFollowsTheBike ()
	{
		// 0.1 s gives the camera five frames to follow the bike to (5, 2).
		Assert.Contains ("\nCamera active scale=(1.00, 1.00, 1.00) pos=(5.00, 2.00, 0.00)", Play ("load Level1.1", "move BikeBody 5 2", "wait 0.1", "show")[1]);
	}

	[Fact]
	public void BallHeldInTheGateAfterFourEntriesWinsAndSavesProgress ()
	{
		// Two entries and an exit leave the count at 2. Two more entries make it 4, and holding
		// the ball inside for 2 s wins. The count text starts with a space.
		var shows = Play (Gate ("Level1.2", 2, "exit Goal ball", "show", "enter Goal ball", "exit Goal ball", "enter Goal ball", "wait 2", "show", "pref level1:3", "pref level1:2stars"));
		Assert.Contains ("\nCount active text=\" 2\"", shows[1]);
		Assert.Contains ("\nCount active text=\" 4\"", shows[2]);
		Assert.StartsWith ("Level1.2 timeScale=0 ", shows[2]);
		Assert.Contains ("\nLevelup active", shows[2]);
		Assert.Contains ("\nstar3 active image=on", shows[2]);
		Assert.Contains ("\n  LightOn active", shows[2]);
		Assert.Contains ("\nlevel1:3=1", shows[2]);
		Assert.Contains ("\nlevel1:2stars=3", shows[2]);
	}

	[Fact]
	public void GateWithTooFewEntriesOrLeftTooSoonDoesNotWin ()
	{
		// In the few run the ball enters only three times. In the soon run it enters four times
		// but leaves after 0.9 s.
		var few = Play (Gate ("Level1.2", 3, "wait 2", "show", "pref level1:3"));
		var soon = Play (Gate ("Level1.2", 4, "wait 0.9", "exit Goal ball", "wait 2", "show", "pref level1:3"));
		foreach (var shows in new[] { few, soon })
		{
			Assert.Contains ("\nLevelup inactive", shows[1]);
			Assert.Contains ("\nlevel1:3=0", shows[1]);
		}
	}

	[Fact]
	public void LastLevelOfAWorldUnlocksNothing ()
	{
		// Level1.4 is the last of four levels, so neither level1:5 nor level2:1 is unlocked, and
		// its stars key stays unset as well.
		var shows = Play (Gate ("Level1.4", 4, "wait 2", "show", "pref level1:5", "pref level2:1", "pref level1:4stars"));
		Assert.Contains ("\nLevelup active", shows[1]);
		Assert.Contains ("\nlevel1:5=0\nlevel2:1=0\nlevel1:4stars=0", shows[1]);
	}

	[Fact]
	public void CrossingTheFinishLineGradesStarsAndUnlocksTheNextLevel ()
	{
		// Finishing at 10 s earns three stars and unlocks level1:2.
		var shows = Play ("load Level1.1", "wait 10", "enter Finish BikeBody", "wait 1", "show", "pref level1:2", "pref level1:1stars");
		Assert.Contains ("\nLevelup active", shows[1]);
		Assert.Contains ("\nstar3 active image=on", shows[1]);
		Assert.Contains ("\nFinish active audio=playing", shows[1]);
		Assert.Contains ("\nlevel1:2=1\nlevel1:1stars=3", shows[1]);
	}

	[Fact]
	public void SlowerFinishKeepsTheBestStarsAndTwentyFiveSecondsEarnNone ()
	{
		// The restarted run finishes at 18 s and shows two stars, but the saved three are kept.
		// Level1.3 finished at 25 s shows no star and saves 0, yet it still unlocks level1:4.
		var shows = Play ("load Level1.1", "wait 10", "enter Finish BikeBody", "wait 1", "click Finish RestartGame", "wait 18", "enter Finish BikeBody", "wait 1", "show", "pref level1:1stars",
			"load Level1.3", "wait 25", "enter Finish BikeBody", "wait 1", "show", "pref level1:4", "pref level1:3stars");
		Assert.Contains ("\nstar2 active image=on", shows[1]);
		Assert.Contains ("\nlevel1:1stars=3", shows[1]);
		Assert.Contains ("\nLevelup active", shows[2]);
		Assert.DoesNotContain ("image=on", shows[2]);
		Assert.Contains ("\nlevel1:4=1\nlevel1:3stars=0", shows[2]);
	}

	[Fact]
	public void LevelupPageLoadsTheNextLevelRestartsAndGoesHome ()
	{
		// Selectlevel receives "1.3" and loads Level1.3. The restart after it needs one frame
		// before the show.
		var shows = Play (Gate ("Level1.2", 4, "wait 2", "click Goal Selectlevel 1.3", "show", "click Finish RestartGame", "wait 0.02", "show", "click Finish HomeGame", "show"));
		Assert.StartsWith ("Level1.3 timeScale=1 ", shows[1]);
		Assert.StartsWith ("Level1.3 timeScale=1 ", shows[2]);
		Assert.Contains ("\nLevelup inactive", shows[2]);
		Assert.StartsWith ("MainMenu timeScale=1 ", shows[3]);
	}
}
