/*
 * Plays whole levels through Program, just as a user would type commands. Begin resets the host,
 * sets GameManager, loads scene 1 and runs one frame so that every Start runs. Play then feeds
 * commands, where each "wait" second is 60 frames of 1/60 s. The helpers read state by object name
 * through Program.Named, which prefers an active object.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// GameLogicScript's jobs, on the start's level scene, driven by the start's commands.
/// </summary>
public class LevelTests {

	static GameManager Game { get { return GameManager.Instance; } }

	/// <summary>
	/// Mode is always 2; the tests vary only the level, the truck and free mode.
	/// </summary>
	static void Begin (int level, int truck, bool free = false) {
		Host.Fresh ();
		Program.Begin (level, truck, 2, free);
		Engine.Frame (1f / 60);
	}

	static void Play (params string[] commands) {
		foreach (string command in commands) {
			Program.Execute (command);
		}
	}

	// The indices of the row's objects that are active in the hierarchy.
	static string Shown (string name, int count) {
		// For example, it returns "012" when the first three of the row are active.
		return string.Concat (Enumerable.Range (0, count).Where (i => Program.Named (name + i).activeInHierarchy));
	}

	static float X (string name) {
		return Program.Named (name).transform.position.x;
	}

	static bool Playing (string name) {
		return Program.Named (name).GetComponent<AudioSource> ().isPlaying;
	}

	/// <summary>
	/// Frame scales deltaTime by timeScale, so at timeScale 0 Update still runs while time stands
	/// still. If the sound is stopped and stays silent through 30 more frames, the game over has
	/// not fired again.
	/// </summary>
	static void AssertGameOverOnce () {
		Assert.True (Game.overG && Game.gameoverStatus);
		Assert.True (Program.Named ("GameOverText").activeSelf);
		Assert.False (Program.Named ("WinText").activeSelf);
		Assert.Equal (0f, X ("DialogBox"));
		Assert.Equal (0f, Time.timeScale);
		Assert.True (Playing ("GameOverSound"));
		Program.Named ("GameOverSound").GetComponent<AudioSource> ().Stop ();
		Play ("wait 0.5");
		Assert.False (Playing ("GameOverSound"));
	}

	[Fact]
	public void SetUpShowsOnlyTheLevelsAndTrucksObjects () {
		Begin (3, 1);
		// The expected sets for level 3 with truck 1 are: Level2 and Cargo2 only, Hurdles0 to
		// Hurdles2, ParkedTruck0 and ParkedTruck2, and the truck's first view.
		Assert.Equal ("2", Shown ("Level", 10));
		Assert.Equal ("2", Shown ("Cargo", 10));
		Assert.Same (Program.Named ("Truck1").transform, Program.Named ("Cargo2").transform.parent);
		Assert.Equal ("012", Shown ("Hurdles", 10));
		Assert.Equal ("02", Shown ("ParkedTruck", 5));
		Assert.Equal ("1", Shown ("Truck", 4));
		Assert.Equal ("0", Shown ("Truck1View", 4));
		Assert.Same (Program.Named ("Truck1").transform, Program.Named ("MainCamera").GetComponent<RCCCarCamera> ().playerCar);
		// One frame of 1/60 s takes 0.05 fuel, which is 3 a second.
		Assert.Equal (220f - 0.05f, Game.timerTime, 0.001f);
		Assert.Equal (-900f, X ("DialogBox"));
	}

	[Fact]
	public void FuelFallsEachFrameWarnsThenRunsOut () {
		// Free mode keeps the fuel at 220.
		Begin (1, 0, true);
		Play ("wait 1");
		Assert.Equal (220f, Game.timerTime);

		Begin (1, 0);
		// After 63 s plus the first frame, the fuel is 220 - 3 × 63.017 ≈ 30.95 and still silent;
		// one second later it is about 27.95 and FuelSound plays.
		Play ("wait 63");
		Assert.InRange (Game.timerTime, 30f, 31f);
		Assert.False (Playing ("FuelSound"));
		Play ("wait 1");
		Assert.True (Playing ("FuelSound"));

		// At 3 a second, 220 fuel runs out near 73.3 s. The test then expects the pause, the
		// FuelRunout dialog at x 0 and the truck's speed cut below 1.
		Play ("drive 10", "wait 10");
		Assert.True (Game.FuelEmpty && Game.pauseStatus);
		Assert.False (Playing ("FuelSound"));
		Assert.Equal (0f, X ("FuelRunout"));
		Assert.True (Program.Named ("Truck0").GetComponent<Rigidbody> ().velocity.z < 1);
	}

	[Fact]
	public void RunningOutOffersFuelForAnAdOrEndsTheGame () {
		Begin (1, 0);
		Play ("wait 74");
		TextWriter standardError = Console.Error;
		StringWriter log = new StringWriter ();
		// Debug.Log writes to Console.Error, so capturing it shows which interstitial was asked
		// for.
		Console.SetError (log);
		Play ("click buyFuelFree");
		Console.SetError (standardError);
		Assert.Contains ("interstitial 5", log.ToString ());

		// One second after the reward, BuyFuelDiaLog is only partway through its move back.
		Play ("reward", "wait 1");
		Assert.InRange (X ("BuyFuelDiaLog"), 381f, 899f);
		Assert.True (Game.pauseStatus);
		Play ("wait 1.1");
		Assert.InRange (Game.timerTime, 100f, 101f);
		Assert.False (Game.pauseStatus || Game.FuelEmpty);
		Assert.Equal (900f, X ("BuyFuelDiaLog"));
		float fuel = Game.timerTime;
		Play ("wait 1");
		// 60 frames at 0.05 each.
		Assert.Equal (fuel - 3f, Game.timerTime, 0.01f);

		Begin (1, 0);
		Play ("wait 74", "click SkipBuyFuel");
		Assert.True (Game.overG);
		Assert.True (Program.Named ("GameOverText").activeSelf);
		Assert.True (Playing ("GameOverSound"));
		Play ("wait 0.5");
		Assert.Equal (900f, X ("FuelRunout"));
		Assert.False (Game.FuelEmpty);
	}

	[Theory]
	[InlineData (2, true, 1)]
	[InlineData (10, false, 0)]
	public void DeliveryWinsTheLevelOnce (int level, bool nextShown, int truckcounter) {
		Begin (level, 0);
		// Two port entries a second apart show the completion bar without winning yet.
		Play ("enter Truck0 Port", "wait 1", "enter Truck0 Port", "wait 3.5");
		Assert.True (Program.Named ("LevelCompleteBar").activeSelf);
		Assert.False (Game.winG);

		// Won at about 5 s; one more contact after the win counts for nothing either.
		Play ("wait 1", "enter Truck0 Port", "wait 1.5");
		Assert.False (Program.Named ("LevelCompleteBar").activeSelf);
		Assert.True (Game.winG);
		Assert.True (Program.Named ("WinText").activeSelf);
		Assert.False (Program.Named ("GameOverText").activeSelf);
		Assert.Equal (nextShown, Program.Named ("NextButton").activeSelf);
		Assert.True (Playing ("WinSound"));
		Assert.Equal ("012", Shown ("Star", 3));
		Assert.Equal (truckcounter, PlayerPrefs.GetInt ("truckcounter", 0));
		Assert.Equal (1, PlayerPrefs.GetInt ("trackcounter", 0));
		Assert.Equal (level + 1, Game.currentLevel);
		// Five more seconds must not raise currentLevel again.
		Play ("wait 5");
		Assert.Equal (level + 1, Game.currentLevel);
		Assert.Equal (0f, Time.timeScale);
	}

	[Fact]
	public void LosingTheCargoOrWreckingTheTruckEndsTheGameOnce () {
		Begin (1, 0);
		// On level 1, a single piece on the ground loses the cargo.
		Play ("collide Cargo0Piece0 Ground", "wait 0.1");
		AssertGameOverOnce ();

		// Each hurdle1 hit adds one damage, so truck 0 ends on its third hit, trucks 1 and 2 on
		// their fourth, and truck 3 on its fifth.
		int[] lives = { 3, 4, 4, 5 };
		for (int truck = 0; truck < 4; truck++) {
			Begin (1, truck);
			for (int hit = 1; hit < lives[truck]; hit++) {
				Play ("enter Truck" + truck + " hurdle1", "wait 0.1");
			}
			Assert.False (Game.overG);
			Play ("enter Truck" + truck + " hurdle1", "wait 0.1");
			AssertGameOverOnce ();
		}
	}

	[Fact]
	public void PauseCameraAndHelpButtons () {
		Begin (1, 2);
		Play ("click pauseButton", "wait 0.1");
		Assert.True (Game.pauseStatus && Game.pauseG);
		Assert.Equal (0f, Time.timeScale);
		Assert.Equal (0f, X ("DialogBox"));
		// A second click while paused leaves the game paused.
		Play ("click pauseButton");
		Assert.True (Game.pauseStatus);
		Play ("click resumeBtn");
		Assert.False (Game.pauseStatus);
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (-900f, X ("DialogBox"));

		// Views cycle from view 0 through 1, 2, 3 and back to 0.
		foreach (string view in new[] { "1", "2", "3", "0" }) {
			Play ("click CameraChange_Method");
			Assert.Equal (view, Shown ("Truck2View", 4));
		}

		Play ("click showHelpScreen");
		Assert.Equal (0f, X ("HelpScreen"));
		Assert.True (Game.pauseStatus);
		Play ("click hideHelpScreen");
		Assert.Equal (-900f, X ("HelpScreen"));
		Assert.False (Game.pauseStatus);

		// After a game over, the pause button does nothing.
		Play ("collide Cargo0Piece0 Ground", "wait 0.1", "click pauseButton");
		Assert.False (Game.pauseStatus);
	}

	[Fact]
	public void ReplayNextAndMainMenuLoadTheirScenes () {
		Begin (2, 0);
		// Replay rebuilds the scene; the static GameManager keeps the level.
		Play ("click replayBtn", "wait 0.1");
		Assert.Equal (2, Game.currentLevel);
		Assert.Equal ("1", Shown ("Level", 10));

		// The win raised currentLevel to 3, yet replay plays level 2 again.
		Play ("enter Truck0 Port", "wait 8", "click replayBtn", "wait 0.1");
		Assert.Equal (2, Game.currentLevel);
		Assert.Equal ("1", Shown ("Level", 10));

		Play ("enter Truck0 Port", "wait 8", "click NextBtn", "wait 0.1");
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal ("2", Shown ("Level", 10));

		// Scene 0 builds nothing, so no objects remain.
		Play ("click mainMenuBtn");
		Assert.Equal (0, Application.loadedLevel);
		Assert.Empty (Engine.objects);
	}

	[Fact]
	public void RainFallsFromFifteenToTwentyFiveSeconds () {
		// No rain shows before 15 s, one of the two falls after it, and none by 25.1 s.
		Begin (1, 0);
		Play ("wait 14.9");
		Assert.Equal ("", Shown ("Rain", 2));
		Play ("wait 0.2");
		Assert.Equal (1, Shown ("Rain", 2).Length);
		Play ("wait 10");
		Assert.Equal ("", Shown ("Rain", 2));
	}
}
