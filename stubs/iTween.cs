// A small working replacement of the iTween tween library, which no registry serves: only the calls
// that the level's scripts make. Every tween is linear and advances with the scaled deltaTime on
// its target's frames.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	Hashtable args;
	float elapsed;
	// Sets the target for the share of the time gone, 0 to 1.
	Action<float> apply;

	/// <summary>
	/// Pairs the arguments into a table whose keys match ignoring case.
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void RotateAdd(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Vector3 from = t.localRotation.eulerAngles;
		float by = Value(args, "z");
		Launch(target, args, k => t.localRotation = Quaternion.Euler(from.x, from.y, from.z + by * k));
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		float from = t.position.x, to = Value(args, "x");
		Launch(target, args, k => t.position = new Vector3(from + (to - from) * k, t.position.y, t.position.z));
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		float from = t.localScale.x, to = Value(args, "x");
		Launch(target, args, k => t.localScale = new Vector3(from + (to - from) * k, t.localScale.y, t.localScale.z));
	}

	/// <summary>
	/// Shakes position.y by up to "y", dying away, and ends where it began.
	/// </summary>
	public static void PunchPosition(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		float from = t.position.y, by = Value(args, "y");
		Launch(target, args, k => t.position = new Vector3(t.position.x, from + by * (1 - k) * (float)Math.Sin(4 * Math.PI * k), t.position.z));
	}

	/// <summary>
	/// Ends the target's tweens where they are, without their onComplete.
	/// </summary>
	public static void Stop(GameObject target)
	{
		target.components.RemoveAll(c => c is iTween);
	}

	static float Value(Hashtable args, string key)
	{
		return Convert.ToSingle(args[key]);
	}

	static void Launch(GameObject target, Hashtable args, Action<float> apply)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.apply = apply;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float share = Math.Min(1f, elapsed / Value(args, "time"));
		apply(share);
		if (share >= 1f)
		{
			gameObject.components.Remove(this);
			if (args["onComplete"] is string message)
			{
				(args["oncompletetarget"] as GameObject ?? gameObject).SendMessage(message);
			}
		}
	}
}
