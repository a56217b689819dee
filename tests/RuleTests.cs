/*
 * Checks the rules and refusals behind the features: saved choices survive a later menu load,
 * locked levels and planes ignore taps, one trick runs at a time, wrong or early gates score
 * nothing, any other obstacle crashes, and bad commands change nothing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules and error paths that the game's features rest on.
public class RuleTests : HostTest {
	[Fact]
	public void ALaterStartWipesNothing() {
		Run("load MainMenu", "tap Play", "tap Level2");
		Unlock();
		Run("load MainMenu");
		Assert.Equal((2, 1), (PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt("Unlocked")));
	}

	[Fact]
	public void LockedLevelsAndPlanesIgnoreTapsUntilUnlocked() {
		Run("load MainMenu", "tap Play", "tap Level4", "tap Firefly", "wait 0.1");
		// Level and Airplane stay at the defaults the menu saved.
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt("Airplane")));
		Unlock();
		Run("load Selector", "tap Level4", "wait 0.1");
		Assert.Equal(4, PlayerPrefs.GetInt("Level"));
		Assert.Equal((Color.white, Color.green), (Text("Level1").color, Text("Level4").color));
	}

	[Fact]
	public void AnyOtherPlaneValueLeavesAllThreePlanes() {
		// A value of 0 matches no plane, and the race then leaves all three shown.
		PlayerPrefs.SetInt("Airplane", 0);
		Run("load playerScene");
		Assert.All(new[] { "plane1", "plane2", "plane3" }, name => Assert.True(host.Find(name).activeSelf));
	}

	[Fact]
	public void OnlyOneTrickAtATimeAndEachRollEndsExactlyAndReturnsToLevel() {
		Run("load playerScene", "tap Right", "tap Left", "tap Invers", "wait 1");
		// Only the Right roll ran; the Left and Invers taps during it did nothing, and their
		// buttons stay at the resting 0.05.
		Assert.Equal(270, Roll());
		Assert.Equal((0.05f, 0.05f), (host.Find("Left").transform.localPosition.y, host.Find("Invers").transform.localPosition.y));
		Run("tap Right", "wait 1");
		Assert.Equal(0, Roll());
		// A flip takes 1.5 s, where a side roll takes 1.
		Run("tap Invers", "wait 1.5");
		Assert.Equal(180, Roll());
		Run("tap Invers", "wait 1.5");
		Assert.Equal(0, Roll());
	}

	[Fact]
	public void AGateWithTheWrongTrickAndAFinishBeforeTheStartCountForNothing() {
		Run("load playerScene", "tap Left");
		Assert.Contains("sound wrong", Run("enter Gate right"));
		// No sound at all: a finish before the start is silent.
		Assert.DoesNotContain("sound", Run("enter Gate finish"));
		Run("wait 4");
		Assert.Equal(("playerScene", "score 0", ""), (host.scene, Text("ScoreText").text, Text("MessageText").text));
	}

	[Fact]
	public void HittingAnythingElseCrashes() {
		Assert.Contains("sound explosion", Run("load playerScene", "enter Tree"));
		Assert.Equal("Game Over", Text("MessageText").text);
	}

	[Fact]
	public void AnUnknownCommandOrNameSaysSoAndChangesNothing() {
		Run("load MainMenu");
		Assert.Equal("unknown command fly\n", host.Run("fly"));
		Assert.Equal("no element Nowhere here\n", host.Run("tap Nowhere"));
		// In MainMenu even a valid enter fails, since triggers need the plane.
		Assert.Equal("no plane here\n", host.Run("enter Gate"));
		Assert.Equal("no scene Moon\n", host.Run("load Moon"));
		Assert.Equal("MainMenu", host.scene);
	}
}
