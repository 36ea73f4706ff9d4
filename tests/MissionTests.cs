/*
 * Checks the mission rules by starting the example level with chosen PlayerPrefs, feeding text
 * commands through Program.Do, and reading MissionControl's fields and the lines drawn in the last
 * frame. Main looks the controller up by name on each use because a level load replaces it. Shown
 * joins the same lines that Program prints. Tests run one at a time because they share the host's
 * static state, which Program.Start resets.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one level at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The mission rules, through the example's scene and typed commands.
/// </summary>
public class MissionTests {

	internal static MissionControl Main { get { return GameObject.Find("_Main").GetComponent<MissionControl>(); } }
	internal static string Shown { get { return string.Join("\n", Host.Drawn); } }

	internal static void Run(params string[] commands) {
		foreach (string c in commands)
			Program.Do(c);
	}

	[Fact]
	public void LevelStartAppliesTheSavedSettingsAndShowsTheBriefingAndFirstCheckpoint() {
		// The scene's DamageFactor 1 and TimeLimit 100 read as 0.1 and 200 after this start, and
		// SoundSwitch 0 mutes the listener.
		Program.Start("Difficulity=1", "SoundSwitch=0");
		Assert.Equal(0.1, Main.DamageFactor, 4);
		Assert.Equal(200, Main.TimeLimit, 3);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("Medium", Main.BigTextStyle.font.name);
		// Only the first checkpoint is shown at start.
		Assert.Equal(new[] { true, false, false }, Main.Checkpoints.Select(c => c.renderer.enabled));
		Assert.Equal(Main.MissionDescription, Shown);
	}

	[Theory]
	[InlineData(600, "Small")]
	[InlineData(1200, "Large")]
	public void FontsFollowScreenWidth(int width, string font) {
		// Screen size is static and Reset leaves it alone, so it is restored right after Start,
		// before any assert can fail.
		Screen.width = width;
		Program.Start();
		Screen.width = 800;
		Assert.Equal(font, Main.CenteredLabelStyle.font.name);
	}

	[Fact]
	public void DrivingHidesTheBriefingShowsTheTargetAndWarnsOnApproach() {
		Program.Start();
		// At z 10 the first checkpoint at z 150 is 140 m off.
		Run("wait 3", "move 0 0 10", "wait 1");
		Assert.Contains("Target: 140m", Shown);
		// At z 60 the car is 90 m short of the checkpoint.
		Run("move 0 0 60", "wait 0.1");
		Assert.Equal("Approaching target", Shown);
	}

	[Fact]
	public void AZoneReportsAfterFiveStoppedFramesFacingItsWayAndLeavingTurnsItRed() {
		Program.Start();
		Renderer zone = GameObject.Find("Checkpoint1").renderer;
		// The enter frame plus the 4 frames of wait 0.08 make five frames in the zone; it turns
		// green, but the report comes on the next frame.
		Run("move 0 0 150", "enter Checkpoint1", "wait 0.08");
		Assert.Equal("Green", zone.sharedMaterial.name);
		Assert.DoesNotContain("1/3", Shown);
		Run("wait 0.02");
		Assert.Equal("1/3\nGo on to the harbour", Shown);
		// Reporting step 1 hides its zone and shows step 2.
		Assert.Equal(new[] { false, true, false }, Main.Checkpoints.Select(c => c.renderer.enabled));
		Run("leave Checkpoint1");
		Assert.Equal("Red", zone.sharedMaterial.name);
	}

	[Fact]
	public void ZonesCountOnlyInOrderAndAStopZonePassedTooFastCountsOnceTheCarHalts() {
		Program.Start();
		// Step 3 before step 1 counts for nothing.
		Run("move 100 0 300", "enter Checkpoint3", "wait 0.2", "leave Checkpoint3");
		Assert.Equal(0, Main.MissionStatus);
		Assert.True(Main.Checkpoints[0].renderer.enabled);

		Run("move 0 0 150", "enter Checkpoint1", "wait 0.1", "leave Checkpoint1");
		Run("move 0 0 300", "enter Checkpoint2");
		// Each move shifts y by 0.1, which is 5 units a second at 0.02 s a frame, so the car is
		// still moving when these frames end.
		Run("move 0 0.1 300", "move 0 0 300", "move 0 0.1 300", "move 0 0 300", "move 0 0.1 300");
		Assert.Equal("Stop", Shown);
		// One frame at rest is enough for this zone.
		Run("wait 0.02");
		Assert.Equal("2/3\nTurn right at the harbour", Shown);

		Run("leave Checkpoint2", "move 100 0 300", "enter Checkpoint3", "wait 0.1");
		Assert.Equal(1, Main.MissionStatus);
	}

	[Fact]
	public void FacingBackShowsTurnAroundAndTheWrongWayZoneFails() {
		Program.Start();
		MissionControl main = Main;
		// Yaw 180 faces back along -z.
		Run("move 0 0 150 180", "enter Checkpoint1", "wait 0.2");
		Assert.Equal("Turn around", Shown);
		Assert.True(main.Checkpoints[0].renderer.enabled);
		// WrongWay reports within five frames of entry.
		Run("leave Checkpoint1", "move 0 0 -100 0", "enter WrongWay", "wait 0.1");
		Assert.Equal("Wrong way", Shown);
	}

	[Fact]
	public void ABonusGivesOnePointOnceWithItsSoundAndEnoughPointsComplete() {
		Program.Start();
		// A second hit on the same bonus adds nothing.
		Run("hit Bonus1 bodyMain 1", "hit Bonus1 bodyMain 1");
		Assert.Equal(1, Main.MissionCurrentValue);
		// The pickup sound plays on the object that PlayClipAtPoint creates.
		Assert.True(GameObject.Find("One shot audio").GetComponent<AudioSource>().isPlaying);
		Run("hit Bonus2 bodyMain 1");
		Assert.Equal(1, Main.MissionStatus);
	}

	[Fact]
	public void WithArrivalRequiredOnlyArrivingWithEnoughPointsCompletes() {
		Program.Start();
		Main.RequiresArrivalAtFinishPoint = 1;
		// Arriving with no points does not complete; arriving again with both bonuses does.
		Main.ArrivedAtFinishPoint();
		Run("hit Bonus1 bodyMain 1", "hit Bonus2 bodyMain 1");
		Assert.Equal(0, Main.MissionStatus);
		Main.ArrivedAtFinishPoint();
		Assert.Equal(1, Main.MissionStatus);
	}

	[Fact]
	public void TooManyConeHitsFailAndTwoSecondsLaterTheMenuShowsFailed() {
		Program.Start("LastMission=2", "LastLevel=4");
		// Two hits on Cone1 count once.
		Run("hit Cone1 bodyMain 1", "hit Cone1 bodyMain 1");
		Assert.Equal(1, Main.MissionNegativeValue);
		Run("hit Cone2 bodyMain 1");
		Assert.Equal("Too many negative hits", Shown);
		// Status stays 0 for 1.9 s after the fail; the failed screen shows by 2.1 s.
		Run("wait 1.9");
		Assert.Equal(0, Main.MissionStatus);
		Run("wait 0.2");
		Assert.Equal("Mission 2 Level  4 failed!\n[Replay]\n[Menu]\n[Quit]", Shown);
		// Once the status is 2, later bonuses do not change it.
		Run("hit Bonus1 bodyMain 1", "hit Bonus2 bodyMain 1");
		Assert.Equal(2, Main.MissionStatus);
	}

	[Fact]
	public void DamageWarnsOnceAtFiftyAndTwentyFiveAndTotalDamageFails() {
		Program.Start();
		// Each hit costs half its speed in health here: 100 leaves 50, 10 leaves 45 and 40 leaves
		// 25.
		Run("hit bodyMain Ground 100");
		Assert.Equal("Medium damage\nHealth: 50%", Shown);
		Run("wait 3", "hit bodyMain Ground 10");
		Assert.Contains("Health: 45%", Shown);
		Assert.StartsWith("Time:", Shown);
		Run("hit bodyMain Ground 40");
		Assert.Equal("Heavy damage\nHealth: 25%", Shown);
		// Health 25 to 24 gives no new warning.
		Run("wait 3", "hit bodyMain Ground 2");
		Assert.StartsWith("Time:", Shown);
		// Health 24 less 25 drops below zero.
		Run("hit bodyMain Ground 50");
		Assert.Equal("Total damage", Shown);
	}

	[Fact]
	public void EnemyContactsLowerTheEnemysHealthAndDestroyingItCompletes() {
		Program.Start();
		Run("hit bodyMain Enemy 20");
		// Each contact at 20 takes 60 from the enemy's 100 and nothing from the car; the second
		// leaves -20.
		Assert.Equal(40, Main.EnemyHealthX, 3);
		Assert.Equal(100, Main.Health, 3);
		Run("hit bodyMain Enemy 20");
		Assert.Equal(1, Main.MissionStatus);
	}

	[Fact]
	public void TheCargoBoxOnTheGroundIsDetachedAndFails() {
		Program.Start();
		Run("hit Box Ground 5");
		Assert.Null(GameObject.Find("Box").transform.parent);
		Assert.Equal("Box hit the ground!", Shown);
	}

	[Fact]
	public void BelowSeaLevelFailsWithItsTextAndSoundOnce() {
		Program.Start();
		Run("move 0 -10 0", "move 0 -11 0");
		Assert.Equal("Sleeping with the fishes", Shown);
		// One sound, although the car is below sea level for two frames.
		Assert.Single(Host.Objects, o => o.name == "One shot audio");
	}

	[Fact]
	public void TheTimeLimitCountsDownAndRunningOutFails() {
		Program.Start();
		Run("wait 2", "move 0 0 20", "wait 1");
		Assert.Contains("Time: 117 s", Shown);
		// 118 more seconds run past the 117 left.
		Run("wait 118");
		Assert.Equal("Time's up!", Shown);
	}

	[Fact]
	public void CompletionSavesTheNextLevelOnlyForwardAndALaterFailIsIgnored() {
		Program.Start("LastMission=3", "LastLevel=2");
		Run("hit Bonus1 bodyMain 1", "hit Bonus2 bodyMain 1");
		// Completing mission 3, level 2 saves the next level, 3, under Mission03.
		Assert.Equal(3, PlayerPrefs.GetInt("Mission03", 0));
		Assert.Equal("Mission 3 Level  2 completed!\n[Replay]\n[Next]\n[Quit]", Shown);
		// Cone hits after completion leave the status at 1.
		Run("hit Cone1 bodyMain 1", "hit Cone2 bodyMain 1", "wait 2.1");
		Assert.Equal(1, Main.MissionStatus);

		// With 5 already saved, completing level 2 leaves it at 5.
		Program.Start("LastMission=3", "LastLevel=2", "Mission03=5");
		Run("hit Bonus1 bodyMain 1", "hit Bonus2 bodyMain 1");
		Assert.Equal(5, PlayerPrefs.GetInt("Mission03", 0));
	}

	[Fact]
	public void EscapePausesTimeAndSoundAndAgainRestoresThemFromTheSetting() {
		Program.Start("SoundSwitch=1");
		Run("wait 2", "move 0 0 20", "wait 1", "key Escape");
		// Pausing scales time to 0.0001, not 0, and mutes the listener.
		Assert.Equal(0.0001f, Time.timeScale);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("[Replay]\n[Menu]\n[Quit]", Shown);
		// At that scale 5 s of frames advance the clock by 0.0005 s, so 117 s still remain after
		// resuming.
		Run("wait 5", "key Escape", "wait 0.1");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1f, AudioListener.volume);
		Assert.Contains("Time: 117 s", Shown);
	}

	[Fact]
	public void MenuButtonsReplayLoadTheMainMenuAndQuit() {
		Program.Start();
		MissionControl first = Main;
		// At width 800, x 200, 400 and 600 fall on Replay, Menu and Quit.
		Run("key Escape", "click 200 250", "wait 0.02");
		Assert.Equal("Please wait...", Shown);
		Run("wait 0.2");
		// A new controller shows that the level was rebuilt.
		Assert.NotSame(first, Main);
		Assert.Equal(1, Application.loadedLevel);

		Run("key Escape", "click 400 250", "wait 0.2");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Null(GameObject.Find("_Main"));

		// Started again because the main menu level is empty.
		Program.Start();
		Run("key Escape", "click 600 250", "wait 0.02");
		Assert.StartsWith("Thank you for playing", Shown);
		Run("wait 0.2");
		Assert.True(Host.Quitted);
	}
}
