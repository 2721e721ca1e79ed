using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: does Unity's part for the level scene. It sets what the main menu would, loads scene 1,
/// then carries out the host's events, one command a line, until quit or the end of input.
/// </summary>
public static class Program {

	static readonly string[] buttons = { "pauseButton", "resumeBtn", "CameraChange_Method", "showHelpScreen", "hideHelpScreen",
		"buyFuelFree", "SkipBuyFuel", "spotOk", "replayBtn", "NextBtn", "mainMenuBtn" };

	// Arguments: [level] [truck] [mode] [free], by default 1 0 2.
	public static void Main (string[] args) {
		Begin (args.Length > 0 ? int.Parse (args[0]) : 1, args.Length > 1 ? int.Parse (args[1]) : 0,
			args.Length > 2 ? int.Parse (args[2]) : 2, args.Contains ("free"));
		string line;
		while ((line = Console.ReadLine ()) != null && line.Trim () != "quit") {
			try {
				Execute (line);
			} catch (Exception e) {
				Console.WriteLine ("error: " + e.Message);
			}
		}
	}

	/// <summary>
	/// What the main menu sets before it loads the level scene.
	/// </summary>
	public static void Begin (int level, int truck, int mode, bool free) {
		GameManager.Instance.currentLevel = level;
		GameManager.Instance.truckColor = truck;
		GameManager.Instance.selectedMode = mode;
		GameManager.Instance.gameFreeMode = free;
		Engine.sceneLoader = LevelScene.Load;
		Application.LoadLevel (1);
	}

	public static void Execute (string line) {
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.Length == 0 ? "" : words[0]) {
		case "":
			break;
		case "wait":
			for (int i = (int)Math.Round (float.Parse (words[1]) * 60); i > 0; i--) {
				Engine.Frame (1f / 60);
			}
			break;
		case "enter":
		case "exit":
			string message = words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
			Collider a = Body (words[1]), b = Body (words[2]);
			a.gameObject.SendMessage (message, b);
			b.gameObject.SendMessage (message, a);
			break;
		case "collide":
			GameObject first = Body (words[1]).gameObject, second = Body (words[2]).gameObject;
			first.SendMessage ("OnCollisionEnter", new Collision (second));
			second.SendMessage ("OnCollisionEnter", new Collision (first));
			break;
		case "drive":
			// As the car controller would.
			Engine.objects.First (o => o.CompareTag ("Player") && o.activeInHierarchy).GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, float.Parse (words[1]));
			break;
		case "click":
			if (!buttons.Contains (words[1])) {
				throw new ArgumentException ("no button sends " + words[1]);
			}
			Named ("GameLogic").SendMessage (words[1]);
			break;
		case "reward":
			// The ad network's report of a watched rewarded video.
			GameManager.Instance.Rewardvideo = true;
			break;
		case "show":
			Console.WriteLine (words.Length > 1 ? Describe (Named (words[1])) : State ());
			break;
		default:
			throw new ArgumentException ("unknown command " + words[0]);
		}
	}

	// The active object of that name, else any.
	public static GameObject Named (string name) {
		GameObject obj = GameObject.Find (name) ?? Engine.objects.Find (o => o.name == name);
		if (obj == null) {
			throw new ArgumentException ("no object named " + name);
		}
		return obj;
	}

	// Only an active object's collider touches anything.
	static Collider Body (string name) {
		GameObject obj = Named (name);
		if (!obj.activeInHierarchy || obj.GetComponent<Collider> () == null) {
			throw new ArgumentException (name + " has no active collider");
		}
		return obj.GetComponent<Collider> ();
	}

	static string State () {
		string state = string.Join (" ", typeof (GameManager).GetFields ().Select (f => f.Name + "=" + f.GetValue (GameManager.Instance)));
		return state + " timeScale=" + Time.timeScale + " audioPaused=" + AudioListener.pause
			+ " trackcounter=" + PlayerPrefs.GetInt ("trackcounter", 0) + " truckcounter=" + PlayerPrefs.GetInt ("truckcounter", 0);
	}

	static string Describe (GameObject obj) {
		Vector3 position = obj.transform.position;
		string text = obj.name + (obj.activeInHierarchy ? " active" : " inactive") + " position=(" + position.x + ", " + position.y + ", " + position.z
			+ ") z=" + obj.transform.rotation.eulerAngles.z + " scaleX=" + obj.transform.localScale.x;
		if (obj.GetComponent<AudioSource> () != null) {
			text += " playing=" + obj.GetComponent<AudioSource> ().isPlaying;
		}
		if (obj.GetComponent<Rigidbody> () != null) {
			text += " speed=" + obj.GetComponent<Rigidbody> ().velocity.z;
		}
		if (obj.GetComponent<Renderer> () != null) {
			text += " offset=" + obj.GetComponent<Renderer> ().material.GetTextureOffset ("_MainTex").x;
		}
		return text;
	}
}
