/*
 * Checks the platform, beacon, siren and touch-button scripts in the example scene, using
 * MissionTests' Run helper and the typed commands. Presses is added to the button to count the
 * OnMouseDown messages it receives.
 */
using UnityEngine;
using Xunit;
using static MissionTests;

/// <summary>
/// The scripts on the level's other objects, through the example's scene and typed commands.
/// </summary>
public class SceneObjectTests {

	class Presses : MonoBehaviour {
		public int count;

		void OnMouseDown() {
			count++;
		}
	}

	[Fact]
	public void ThePlatformMovesAlongNegativeXEveryFrame() {
		Program.Start();
		Run("wait 0.2");
		// Start's frame and 10 waited frames make 11 frames of 0.02 s, moving one unit a second.
		Assert.Equal(50 - 11 * 0.02, GameObject.Find("Platform").transform.position.x, 3);
	}

	[Fact]
	public void TheBeaconPulsesAndHHidesItHoldingItsScale() {
		Program.Start();
		GameObject light = GameObject.Find("Light");
		Run("wait 0.1");
		Assert.Equal(0.84, light.transform.localScale.x, 3);
		Run("key H", "wait 0.1");
		Assert.False(light.renderer.enabled);
		Assert.Equal(0.84, light.transform.localScale.x, 3);
		Run("key H");
		Assert.True(light.renderer.enabled);
		Assert.Equal(0.80, light.transform.localScale.x, 3);
	}

	[Fact]
	public void APadPressTogglesTheSirenOnceWhileHeldAndHTogglesItToo() {
		Program.Start();
		AudioSource siren = GameObject.Find("Siren").GetComponent<AudioSource>();
		// Never released, the touch stays on the pad through all six frames.
		Host.Touch(750, 50);
		Run("wait 0.12");
		Assert.True(siren.isPlaying && siren.loop);
		Host.Release();
		Run("wait 0.02", "touch 750 50");
		Assert.False(siren.isPlaying);
		Run("key H");
		Assert.True(siren.isPlaying);
	}

	[Fact]
	public void ATouchOnTheButtonTurnsItWhiteAndSendsOnMouseDownOnceIn50Ms() {
		Program.Start();
		GameObject button = GameObject.Find("TouchButton");
		Presses presses = button.AddComponent<Presses>();
		Run("touch 300 300");
		Assert.Equal(0, presses.count);
		Assert.NotEqual(Color.white, button.renderer.material.color);
		// Each tap maps to x -300, y 1200, the button's centre; two taps give one press.
		Run("touch 100 500", "touch 100 500");
		Assert.Equal(1, presses.count);
		Assert.Equal(Color.white, button.renderer.material.color);
	}
}
