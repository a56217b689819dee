/*
 * Checks each feature end to end through the same command lines a player types, then reads the
 * scene name, saved preferences, on-screen texts and colours, and object transforms. Frame counts
 * drive every timing: each tap or trigger runs one frame, and "wait t" runs t times 30 frames. One
 * test instead starts the built program twice as a separate process in a temporary folder, so the
 * saved preferences file carries a setting from one start to the next.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// One test for each thing the game does, from the first launch to sharing a result, in that order.
public class JobTests : HostTest {
	[Fact]
	public void FirstLaunchSavesDefaultsPlayOpensSelectorEscapeQuits() {
		Run("load MainMenu");
		// HasKey tells a saved 0 apart from a missing key, which GetInt also reads as 0.
		Assert.True(PlayerPrefs.HasKey("Unlocked"));
		Assert.Equal((1, 1, 0), (PlayerPrefs.GetInt("Airplane"), PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt("Unlocked")));
		Assert.Contains("quit", Run("key escape"));
		Run("tap Play");
		Assert.Equal("Selector", host.scene);
	}

	[Fact]
	public void HelpOpensHelp() {
		Run("load MainMenu", "tap Help");
		Assert.Equal("help", host.scene);
	}

	[Fact]
	public void MuteFlipsAndIsShownAgainAfterARestart() {
		string folder = Directory.CreateTempSubdirectory().FullName;
		// The first start prints four reports, one for the opening load and one per tap, so four
		// Mute lines; the second start has no input and prints only the opening report, with the
		// setting read back from the folder's file.
		Assert.Equal(new[] { "Mute OFF\" red", "Mute ON\" green", "Mute OFF\" red", "Mute ON\" green" }, Mutes(Start(folder, "tap Mute\ntap Mute\ntap Mute\n")));
		Assert.Equal(new[] { "Mute ON\" green" }, Mutes(Start(folder, "")));
		Directory.Delete(folder, true);
	}

	/// <summary>
	/// Captures the rest of each Mute line: the text, its closing quote and the colour.
	/// </summary>
	static string[] Mutes(string output) => Regex.Matches(output, "Mute: \"(.*)").Select(m => m.Groups[1].Value).ToArray();

	// Starts the program itself in that folder with that input.
	static string Start(string folder, string input) {
		// The working folder decides where PlayerPrefs.txt is read and written.
		ProcessStartInfo info = new ProcessStartInfo("dotnet", typeof(Host).Assembly.Location) {
			WorkingDirectory = folder, RedirectStandardInput = true, RedirectStandardOutput = true
		};
		using Process program = Process.Start(info);
		program.StandardInput.Write(input);
		// Closing input ends the program's read loop, so ReadToEnd can return.
		program.StandardInput.Close();
		string output = program.StandardOutput.ReadToEnd();
		program.WaitForExit();
		return output;
	}

	[Fact]
	public void LevelTapSavesTheLevelAndMarksItGreen() {
		Run("load MainMenu", "tap Play", "tap Level2", "wait 0.1");
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
		Assert.Equal((Color.white, Color.green), (Text("Level1").color, Text("Level2").color));
		Run("tap Level1", "wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("Level"));
		Assert.Equal((Color.green, Color.white), (Text("Level1").color, Text("Level2").color));
	}

	[Fact]
	public void PlaneTapSavesThePlaneOnceUnlocked() {
		Run("load MainMenu");
		Unlock();
		Run("load Selector", "tap Bee", "wait 0.1");
		Assert.Equal(2, PlayerPrefs.GetInt("Airplane"));
		Assert.Equal((Color.green, Color.white), (Text("Bee").color, Text("Firefly").color));
		Run("tap Firefly", "wait 0.1");
		Assert.Equal(3, PlayerPrefs.GetInt("Airplane"));
		Assert.Equal((Color.white, Color.green), (Text("Bee").color, Text("Firefly").color));
	}

	[Fact]
	public void LoadingOpensTheStorePageAndLoadsTheRaceAfterFiveSeconds() {
		Assert.Contains("open market://search?q=pub:Fennorex", Run("load loading", "tap Background"));
		// The tap is frame 1, and these 144 frames end at frame 145, about 4.83 s; the next 6
		// frames reach frame 151, past 5 s.
		Run("wait 4.8");
		Assert.Equal("loading", host.scene);
		Run("wait 0.2");
		Assert.Equal("playerScene", host.scene);
	}

	[Fact]
	public void RaceKeepsTheChosenLevelAndPlaneAtItsSpawner() {
		Run("load MainMenu");
		Unlock();
		Run("load Selector", "tap Level2", "tap Firefly", "load playerScene");
		Assert.Equal(new[] { false, true, false, false, false }, Enumerable.Range(1, 5).Select(i => host.Find("Level" + i).activeSelf));
		Assert.Equal(new[] { false, false, true }, Enumerable.Range(1, 3).Select(i => host.Find("plane" + i).activeSelf));
		Transform player = host.Find("Player").transform, spawner = host.Find("Spawner2").transform;
		// This is checked before any frame has run.
		Assert.Equal((spawner.localPosition, spawner.localRotation), (player.localPosition, player.localRotation));
		Run("wait 0.03");
		Assert.Equal(("score 0", "time 0.00"), (Text("ScoreText").text, Text("TimeText").text));
	}

	[Fact]
	public void PlaneFliesForwardSteersByTiltAndAccTakesTheRestTilt() {
		Run("load playerScene", "wait 0.03");
		Transform player = host.Find("Player").transform;
		// Spawner1 is at (0, 20, 0) facing 0, and one frame later the plane is one unit further
		// along z.
		Assert.Equal(new Vector3(0, 20, 1), player.localPosition);
		Run("tilt 0.5 -0.25", "wait 0.03");
		Assert.Equal((new Vector3(0, 2, 0), 20.125f), (player.localRotation.eulerAngles, player.localPosition.y));
		Assert.Equal(new Vector3(342.5f, 0, 340), host.Find("Model").transform.localRotation.eulerAngles);
		Run("tap Acc", "wait 0.03");
		Assert.Equal(new Vector3(0, 4, 0), player.localRotation.eulerAngles);
		Assert.Equal(new Vector3(0, 0, 0), host.Find("Model").transform.localRotation.eulerAngles);
		// Four frames have run by this point, one per "wait 0.03" and one for the tap, and the
		// host gave the propeller speed 20.
		Assert.Equal(80, host.Find("Propeller").transform.localRotation.eulerAngles.y);
	}

	[Fact]
	public void TrickButtonRollsToItsAngleAndASecondTapRollsBack() {
		Run("load playerScene", "tap Left");
		Assert.Equal(0.07f, host.Find("Left").transform.localPosition.y);
		Run("wait 1");
		Assert.Equal(90, Roll());
		Run("tap Left", "wait 1");
		Assert.Equal((0, 0.05f), (Roll(), host.Find("Left").transform.localPosition.y));
	}

	[Fact]
	public void GatesFlownWithTheirTricksScoreAndTheFinishSavesTheRun() {
		Run("load playerScene");
		Assert.Contains("sound ok", Run("enter Gate start"));
		Assert.Contains("sound ok", Run("enter Gate none"));
		Run("tap Invers");
		Assert.Contains("sound ok", Run("enter Gate flip"));
		Assert.Null(host.Find("Gate"));
		Run("wait 1", "enter Gate finish");
		// Two points come from the none and flip gates; the start gate adds none.
		Assert.Equal(("score 2", "Level Completed", Color.green), (Text("ScoreText").text, Text("MessageText").text, Text("MessageText").color));
		Run("wait 3.1");
		Assert.Equal("endScene", host.scene);
		Assert.Equal((1, 2), (PlayerPrefs.GetInt("currentLevel"), PlayerPrefs.GetInt("currentScore")));
		// The start gate runs in frame 1 and the finish in frame 35 (1 + 1 + 1 + 1 + 30 + 1), so
		// 34 frames of 1/30 s; the values are compared to four decimal places.
		Assert.Equal(34 / 30f, PlayerPrefs.GetFloat("currentTime"), 4);
	}

	[Fact]
	public void LeavingTheTrackWarnsLeavingTheWorldCrashesEscapeLeaves() {
		Run("load playerScene", "exit Attention");
		Assert.Equal(" You are leaving the race track!", Text("AttentionText").text);
		Run("enter Attention");
		Assert.Equal("", Text("AttentionText").text);
		Assert.Contains("sound explosion", Run("exit Endworld"));
		Assert.All(new[] { "plane1", "plane2", "plane3", "Propeller" }, name => Assert.False(host.Find(name).activeSelf));
		Assert.NotNull(host.Find("Explosion(Clone)"));
		Assert.Equal(new Vector3(0, 0, -3), host.Find("Camera").transform.localPosition);
		Assert.Equal(("Game Over", Color.red), (Text("MessageText").text, Text("MessageText").color));
		Run("wait 3.1");
		Assert.Equal("Selector", host.scene);
		Run("load playerScene", "key escape");
		Assert.Equal("MainMenu", host.scene);
	}

	[Fact]
	public void ResultsShowTheRunAndMenuClearsIt() {
		Run("load playerScene", "enter Gate start", "wait 0.4", "enter Gate finish", "wait 3.1");
		// The start gate runs at frame 1, "wait 0.4" adds 12 frames, and the finish is frame 14,
		// so 13/30 s, shown as 0.43.
		Assert.Equal(new[] { "level 1", "score 0", "time 0.43" }, new[] { "LevelText", "ScoreText", "TimeText" }.Select(name => Text(name).text));
		Run("tap Menu");
		Assert.Equal("Selector", host.scene);
		Assert.Equal((0, 0, 0f), (PlayerPrefs.GetInt("currentLevel"), PlayerPrefs.GetInt("currentScore"), PlayerPrefs.GetFloat("currentTime")));
		Run("load endScene", "key escape");
		Assert.Equal("MainMenu", host.scene);
	}

	[Fact]
	public void ShareIsAskedAgainOnLaterTouchesAndAnySuccessUnlocks() {
		// LevelText is touched to show that a later touch on another element asks the share
		// service again.
		Run("load MainMenu", "load endScene", "tap Share", "tap LevelText");
		Assert.Equal(0, PlayerPrefs.GetInt("Unlocked"));
		Get<InteractiveConsole>("InteractiveConsole").shareSucceeds = true;
		Run("tap LevelText");
		Assert.Equal(1, PlayerPrefs.GetInt("Unlocked"));
		// Reset by hand, to show that the Share button can unlock again.
		PlayerPrefs.SetInt("Unlocked", 0);
		Run("tap Share");
		Assert.Equal(1, PlayerPrefs.GetInt("Unlocked"));
	}
}
