// A plain stand-in of the Unity engine, which is not rebuilt here: only the engine members that the
// level's scripts call, and the host's part (Engine) that the start and the tests need: the scene's
// objects, frames, coroutines, messages and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
	}

	public struct Quaternion
	{
		// Kept as Euler angles, each in 0..360.
		public Vector3 eulerAngles;

		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion { eulerAngles = new Vector3(Wrap(x), Wrap(y), Wrap(z)) };
		}

		static float Wrap(float angle)
		{
			angle %= 360f;
			return angle < 0 ? angle + 360f : angle;
		}
	}

	/// <summary>
	/// A flat stand-in: world and local values are one and the same.
	/// </summary>
	public class Transform
	{
		public GameObject gameObject;
		public Transform parent;
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 localPosition { get { return position; } set { position = value; } }
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
	}

	public class GameObject
	{
		public string name;
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) { activeSelf = value; }

		public bool CompareTag(string tag) { return this.tag == tag; }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Calls the method of that name, public or not, on each component; one without a parameter
		/// is called without the value.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component component in components.ToArray())
			{
				Engine.Call(component, methodName, value);
			}
		}

		/// <summary>
		/// Finds only an object that is active in the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		// Each waiting routine with the time it is due.
		internal readonly Dictionary<IEnumerator, float> routines = new Dictionary<IEnumerator, float>();
		internal readonly Dictionary<IEnumerator, float> invokes = new Dictionary<IEnumerator, float>();

		/// <summary>
		/// Runs the routine at once to its first yield.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { Advance(routines, routine); }

		public void StopCoroutine(IEnumerator routine) { routines.Remove(routine); }

		public void StopAllCoroutines() { routines.Clear(); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Advance(invokes, Repeat(methodName, time, repeatRate));
		}

		IEnumerator Repeat(string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds(time);
			while (true)
			{
				Engine.Call(this, methodName, null);
				yield return new WaitForSeconds(repeatRate);
			}
		}

		static void Advance(Dictionary<IEnumerator, float> waiting, IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				waiting[routine] = Time.time + (wait == null ? 0 : wait.seconds);
			}
		}

		/// <summary>
		/// Resumes the routines whose wait is over.
		/// </summary>
		internal static void RunDue(Dictionary<IEnumerator, float> waiting)
		{
			foreach (KeyValuePair<IEnumerator, float> routine in waiting.ToArray())
			{
				if (Time.time >= routine.Value && waiting.Remove(routine.Key))
				{
					Advance(waiting, routine.Key);
				}
			}
		}
	}

	public class Collider : Component
	{
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Material
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }

		public Vector2 GetTextureOffset(string name)
		{
			Vector2 value;
			offsets.TryGetValue(name, out value);
			return value;
		}
	}

	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class Collision
	{
		public readonly GameObject gameObject;

		public Collision(GameObject other) { gameObject = other; }
	}

	/// <summary>
	/// Waits in scaled time.
	/// </summary>
	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) { values[key] = value; }
	}

	public static class Application
	{
		public static int loadedLevel { get; private set; }

		/// <summary>
		/// Drops the old scene's objects, then has the start's scene loader build the new one.
		/// </summary>
		public static void LoadLevel(int index)
		{
			Engine.objects.Clear();
			Time.timeSinceLevelLoad = 0;
			loadedLevel = index;
			if (Engine.sceneLoader != null)
			{
				Engine.sceneLoader(index);
			}
		}
	}

	/// <summary>
	/// The host's part, which Unity does itself: the scene's objects, the frame loop and scene loading.
	/// </summary>
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		// Builds the scene of the given index; set by the start.
		public static Action<int> sceneLoader;

		/// <summary>
		/// One frame as Unity's loop runs it: Start once before the first Update of each behaviour
		/// active in the hierarchy, then Update, then the coroutines that are due, then InvokeRepeating.
		/// </summary>
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			MonoBehaviour[] behaviours = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && b.gameObject.activeInHierarchy))
			{
				behaviour.started = true;
				Call(behaviour, "Start", null);
			}
			foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started && b.gameObject.activeInHierarchy))
			{
				Call(behaviour, "Update", null);
			}
			foreach (MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.activeInHierarchy))
			{
				MonoBehaviour.RunDue(behaviour.routines);
			}
			foreach (MonoBehaviour behaviour in behaviours.Where(b => b.gameObject.activeInHierarchy))
			{
				MonoBehaviour.RunDue(behaviour.invokes);
			}
		}

		/// <summary>
		/// A new process's state: no objects, time at 0 and running, nothing stored.
		/// </summary>
		public static void Reset()
		{
			sceneLoader = null;
			Application.LoadLevel(0);
			PlayerPrefs.values.Clear();
			Time.time = 0;
			Time.timeScale = 1f;
			AudioListener.pause = false;
		}

		internal static void Call(object target, string methodName, object value)
		{
			MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
			{
				method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
			}
		}
	}
}
