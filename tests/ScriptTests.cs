/*
 * Tests each script alone on objects built by hand, with no level scene. Host holds the setup and
 * timing helpers that both test classes share. Engine and GameManager keep static state, so each
 * test begins with Host.Fresh and all tests run one after another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public static class Host {

	// As a new process starts: an empty scene and a new GameManager.
	public static void Fresh () {
		Engine.Reset ();
		// Engine.Reset leaves GameManager alone; clearing its private instance makes the next
		// Instance access create defaults, such as currentLevel 1.
		typeof (GameManager).GetField ("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, null);
	}

	// Frames at 60 a second, as the start's wait runs them.
	public static void Run (float seconds) {
		// The wait command runs Math.Round(seconds × 60) frames; for example, 3.1 s is 186 frames.
		Program.Execute ("wait " + seconds);
	}

	public static Collider Body (string name, string tag = "Untagged") {
		// The new object is a root that is active and registered, so it can be passed as a
		// trigger's Collider.
		return new GameObject (name) { tag = tag }.AddComponent<Collider> ();
	}
}

public class ScriptTests {

	[Fact]
	public void DamageCarCountsHurdlesOnThePlayerOnly () {
		Host.Fresh ();
		GameObject truck = new GameObject ("Truck") { tag = "Player" };
		DamageCar damage = truck.AddComponent<DamageCar> ();
		damage.hurdle1Message = new GameObject ("Message1");
		damage.hurdle2Message = new GameObject ("Message2");
		// Start runs in this frame and hides both messages.
		Host.Run (0.1f);
		Assert.False (damage.hurdle1Message.activeSelf || damage.hurdle2Message.activeSelf);

		truck.SendMessage ("OnTriggerEnter", Host.Body ("Rock", "hurdle1"));
		Assert.Equal (1, GameManager.Instance.damagePlayer);
		Assert.True (damage.hurdle1Message.activeSelf);
		// The hurdle1 message is gone within 3.1 s.
		Host.Run (3.1f);
		Assert.False (damage.hurdle1Message.activeSelf);

		truck.SendMessage ("OnTriggerEnter", Host.Body ("Pole", "hurdle2"));
		truck.SendMessage ("OnTriggerEnter", Host.Body ("Tree", "Tree1"));
		// hurdle2 and Tree1 together add 4 damage, and the hurdle2 message replaces the hurdle1
		// one.
		Assert.Equal (5, GameManager.Instance.damagePlayer);
		Assert.True (damage.hurdle2Message.activeSelf);
		Assert.False (damage.hurdle1Message.activeSelf);
		Host.Run (3.1f);
		Assert.False (damage.hurdle2Message.activeSelf);

		// Without the Player tag, contacts add no damage.
		truck.tag = "Untagged";
		truck.SendMessage ("OnTriggerEnter", Host.Body ("Rock", "hurdle1"));
		Assert.Equal (5, GameManager.Instance.damagePlayer);
	}

	[Theory]
	[InlineData (1, 1)]
	[InlineData (2, 2)]
	public void CargoIsLostWhenTheLevelsCountOfPiecesReachesTheGround (int level, int piecesToLose) {
		Host.Fresh ();
		// The level sets how many pieces must reach the ground: one on level 1, two on level 2.
		GameManager.Instance.currentLevel = level;
		GameObject[] pieces = Enumerable.Range (0, 2).Select (i => new GameObject ("Piece" + i) { tag = "goods" }).ToArray ();
		foreach (GameObject piece in pieces) {
			piece.AddComponent<GoodsCollision> ();
		}
		Host.Run (0.1f);
		Collision ground = new Collision (new GameObject ("Ground") { tag = "TerrainGround" });

		// A contact between two pieces does not count.
		pieces[0].SendMessage ("OnCollisionEnter", new Collision (pieces[1]));
		Assert.Equal (0, GameManager.Instance.countGoodsCollision);
		pieces[0].SendMessage ("OnCollisionEnter", ground);
		// The first ground hit untags the piece, so its second hit is not counted.
		pieces[0].SendMessage ("OnCollisionEnter", ground);
		Assert.Equal (1, GameManager.Instance.countGoodsCollision);
		Assert.Equal ("Untagged", pieces[0].tag);
		Assert.Equal (piecesToLose == 1, GameManager.Instance.allGoodsDroped);

		pieces[1].SendMessage ("OnCollisionEnter", ground);
		Assert.Equal (2, GameManager.Instance.countGoodsCollision);
		Assert.True (GameManager.Instance.allGoodsDroped);
	}

	[Fact]
	public void BarrierArmOpensForTheTrucksPartAndSnapsBack () {
		Host.Fresh ();
		DetectBareerCollision barrier = new GameObject ("Barrier").AddComponent<DetectBareerCollision> ();
		barrier.bareerObj = new GameObject ("Arm");
		Transform arm = barrier.bareerObj.transform;
		Collider part = Host.Body ("Object023"), other = Host.Body ("Truck");

		// Only the part named Object023 opens the arm.
		barrier.gameObject.SendMessage ("OnTriggerEnter", other);
		Host.Run (1);
		Assert.Equal (0f, arm.rotation.eulerAngles.z);

		barrier.gameObject.SendMessage ("OnTriggerEnter", part);
		// The turn is linear: 22.5° at 5 s and the full 45° by 10.5 s.
		Host.Run (5);
		Assert.Equal (22.5f, arm.rotation.eulerAngles.z, 0.2f);
		Host.Run (5.5f);
		Assert.Equal (45f, arm.rotation.eulerAngles.z, 0.01f);

		barrier.gameObject.SendMessage ("OnTriggerExit", other);
		Assert.Equal (45f, arm.rotation.eulerAngles.z, 0.01f);
		// Only the part leaving snaps the arm back, and it does so at once.
		barrier.gameObject.SendMessage ("OnTriggerExit", part);
		Assert.Equal (0f, arm.rotation.eulerAngles.z);

		// Leaving before the arm is fully open stops its turn.
		barrier.gameObject.SendMessage ("OnTriggerEnter", part);
		Host.Run (3);
		barrier.gameObject.SendMessage ("OnTriggerExit", part);
		// The stopped tween never finishes its turn.
		Host.Run (8);
		Assert.Equal (0f, arm.rotation.eulerAngles.z);
	}

	[Fact]
	public void EnteringAnArrowTriggerShowsOnlyItsArrow () {
		Host.Fresh ();
		EnableDirectionalArrow arrows = new GameObject ("Truck").AddComponent<EnableDirectionalArrow> ();
		arrows.playerDirectionalArrow = Enumerable.Range (0, 4).Select (i => Host.Body ("Trigger" + i).gameObject).ToArray ();
		arrows.currentArrow = Enumerable.Range (0, 4).Select (i => new GameObject ("Arrow" + i)).ToArray ();
		foreach (GameObject arrow in arrows.currentArrow) {
			arrow.SetActive (false);
		}

		arrows.gameObject.SendMessage ("OnTriggerEnter", arrows.playerDirectionalArrow[2].GetComponent<Collider> ());
		Assert.Equal (new[] { false, false, true, false }, arrows.currentArrow.Select (a => a.activeSelf));
	}

	[Fact]
	public void CarShakesAfterItsDelayThenSettlesLevel () {
		Host.Fresh ();
		Transform car = new GameObject ("Car").AddComponent<ShakeCar> ().transform;
		// The delay is at least 5 s.
		for (int i = 0; i < 290; i++) {
			Engine.Frame (1f / 60);
			Assert.Equal (0f, car.rotation.eulerAngles.z);
		}

		// Any window covers 14 to 15 s; inside it the tilt flips every 0.1 s.
		Host.Run (9.2f);
		List<float> angles = new List<float> ();
		for (int i = 0; i < 36; i++) {
			Engine.Frame (1f / 60);
			angles.Add (car.rotation.eulerAngles.z);
		}
		Assert.Equal (new HashSet<float> { 0.5f, 359.5f }, new HashSet<float> (angles));
		Assert.InRange (Enumerable.Range (1, 35).Count (i => angles[i] != angles[i - 1]), 5, 6);

		// The window ends at most 14 + 10 s after Start.
		Host.Run (9.5f);
		for (int i = 0; i < 60; i++) {
			Engine.Frame (1f / 60);
			Assert.Equal (0f, car.rotation.eulerAngles.z);
		}
		Assert.False (GameManager.Instance.isCarShake);
	}

	[Fact]
	public void BackgroundScrollsAtOneTwentiethOfTheTextureASecond () {
		Host.Fresh ();
		GameObject background = new GameObject ("Background");
		Renderer renderer = background.AddComponent<Renderer> ();
		background.AddComponent<BackGroundMover> ();
		// Two seconds at 1/20 a second gives an offset of 0.1.
		Host.Run (2);
		Assert.Equal (0.1f, renderer.material.GetTextureOffset ("_MainTex").x, 0.001f);
	}
}
