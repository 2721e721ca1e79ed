/*
 * Builds scene 1 as plain objects whenever Application.LoadLevel hands this code an index. Build
 * creates every object at once, then wires them straight into GameLogicScript's fields and arrays
 * and onto the components of the other scripts. Nothing runs yet: the first Engine.Frame
 * afterwards calls Start in creation order, because GameObject's constructor appends each object
 * to Engine.objects. Row adds a number suffix that equals the array index, and Make's parent links
 * are what activeInHierarchy walks.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The level scene, scene 1, as the engine's scene data would lay it out: every object that
/// GameLogicScript finds by name or reads from its arrays, and the objects the other scripts sit on.
/// Names that end in a number carry the index of their array.
/// </summary>
public static class LevelScene {

	/// <summary>
	/// Program.Begin sets this as Engine.sceneLoader, so it runs after LoadLevel has cleared
	/// Engine.objects; LoadLevel(0) from the main-menu button therefore leaves the scene empty.
	/// </summary>
	public static void Load (int index) {
		if (index != 1) {
			Console.WriteLine ("scene " + index + ": the main menu is not part of these files; the scene is empty");
			return;
		}
		Build ();
		// GameManager is set before LoadLevel by Program.Begin, and it outlives the reload.
		Console.WriteLine ("scene 1: level " + GameManager.Instance.currentLevel + ", truck " + GameManager.Instance.truckColor);
	}

	/// <summary>
	/// Frame filters behaviours lazily while it iterates, so an object that an earlier Start
	/// deactivates is skipped before its own Start.
	/// </summary>
	static void Build () {
		// First, so that its Start hides the other levels' objects before their scripts start.
		GameLogicScript logic = Make ("GameLogic").AddComponent<GameLogicScript> ();

		// The seven texts and buttons are children, so their activeInHierarchy follows DialogBox;
		// Transform is flat, so moving DialogBox leaves their positions alone.
		GameObject dialog = Make ("DialogBox");
		foreach (string name in new[] { "GameOverText", "WinText", "PauseText", "ResumeBtn", "NextButton", "RestartBtn", "MainMenuBtn" }) {
			Make (name, dialog);
		}
		Make ("HelpScreen");
		// The tests expect both dialogs back at x 900 when hidden and at 0 when shown.
		Make ("FuelRunout").transform.position = new Vector3 (900, 0, 6.9f);
		Make ("BuyFuelDiaLog").transform.position = new Vector3 (900, 0, 6.9f);
		foreach (string name in new[] { "FuelSound", "GameOverSound", "WinSound" }) {
			// AudioSource supplies the isPlaying flag that the tests and Describe read.
			Make (name).AddComponent<AudioSource> ();
		}
		logic.levelCompleteBarObj = Make ("LevelCompleteBar");
		Make ("LevelProBar", logic.levelCompleteBarObj).transform.localScale = new Vector3 (0, 0.5f, 0);
		logic.starObjArry = Row ("Star", 3);
		logic.controlsObj = Make ("Controls");
		logic.mainCamera = Make ("MainCamera");
		logic.mainCamera.AddComponent<RCCCarCamera> ();

		// Levels are 1-based, so level 3 shows Level2 and Cargo2.
		logic.gameLevelsObj = Row ("Level", 10);
		logic.goodsArray = Row ("Cargo", 10);
		foreach (GameObject cargo in logic.goodsArray) {
			for (int i = 0; i < 5; i++) {
				// The pieces are children of their cargo, so a hidden cargo keeps its pieces'
				// GoodsCollision from starting or updating.
				Solid (cargo.name + "Piece" + i, "goods", cargo).AddComponent<GoodsCollision> ();
			}
		}
		logic.hurdlesArray = Row ("Hurdles", 10);
		foreach (string tag in new[] { "hurdle1", "hurdle2", "Tree1" }) {
			// Each tag equals the name, so a command such as "enter Truck0 hurdle1" finds the
			// object by name and the script sees its tag.
			Solid (tag, tag, logic.hurdlesArray[0]);
		}
		GameObject[] arrowTriggers = Enumerable.Range (0, 4).Select (i => Solid ("ArrowTrigger" + i)).ToArray ();
		// The index is GameManager.truckColor: truck 1 is Truck1.
		logic.playerVehiclesArray = Enumerable.Range (0, 4).Select (i => Truck ("Truck" + i, arrowTriggers)).ToArray ();
		// Truck2 gets Truck2View0 to Truck2View3; cameraArray1 belongs to truck 0.
		GameObject[][] views = logic.playerVehiclesArray.Select (truck => Row (truck.name + "View", 4, truck)).ToArray ();
		logic.cameraArray1 = views[0];
		logic.cameraArray2 = views[1];
		logic.cameraArray3 = views[2];
		logic.cameraArray4 = views[3];
		logic.idleTruckArray = Row ("ParkedTruck", 5);
		logic.rainArray = Row ("Rain", 2);

		// GoodsCollision counts a hit only against the tag TerrainGround.
		Solid ("Ground", "TerrainGround");
		Solid ("Port").AddComponent<DetectPortCollision> ();
		Solid ("Barrier").AddComponent<DetectBareerCollision> ().bareerObj = Make ("BarrierArm");
		GameObject background = Make ("Background");
		background.AddComponent<Renderer> ();
		background.AddComponent<BackGroundMover> ();
	}

	static GameObject Truck (string name, GameObject[] arrowTriggers) {
		// The Player tag is what DamageCar and DetectPortCollision check, and what the drive
		// command uses to find the first active truck.
		GameObject truck = Solid (name, "Player");
		truck.AddComponent<Rigidbody> ();
		DamageCar damage = truck.AddComponent<DamageCar> ();
		damage.hurdle1Message = Make (name + "Hurdle1Message", truck);
		damage.hurdle2Message = Make (name + "Hurdle2Message", truck);
		EnableDirectionalArrow arrows = truck.AddComponent<EnableDirectionalArrow> ();
		arrows.playerDirectionalArrow = arrowTriggers;
		// The four arrows start hidden; entering trigger i shows only arrow i.
		arrows.currentArrow = Row (name + "Arrow", 4, truck);
		foreach (GameObject arrow in arrows.currentArrow) {
			arrow.SetActive (false);
		}
		truck.AddComponent<ShakeCar> ();
		// The part that the barrier opens for.
		Solid ("Object023", "Untagged", truck);
		return truck;
	}

	/// <summary>
	/// Row("Star", 3) yields Star0, Star1 and Star2.
	/// </summary>
	static GameObject[] Row (string name, int count, GameObject parent = null) {
		return Enumerable.Range (0, count).Select (i => Make (name + i, parent)).ToArray ();
	}

	// An object with a collider, whose contacts the host reports.
	static GameObject Solid (string name, string tag = "Untagged", GameObject parent = null) {
		GameObject obj = Make (name, parent);
		// Program.Body requires a Collider on an active object before it sends contacts.
		obj.tag = tag;
		obj.AddComponent<Collider> ();
		return obj;
	}

	/// <summary>
	/// The constructor registers the object in Engine.objects; a null parent leaves it as a root.
	/// </summary>
	static GameObject Make (string name, GameObject parent = null) {
		GameObject obj = new GameObject (name);
		obj.transform.parent = parent == null ? null : parent.transform;
		return obj;
	}
}
