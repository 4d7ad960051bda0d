// Stand-in for the iTween plug-in: a working replacement of the calls these scripts make. MoveTo and ScaleTo
// move or scale the object to the given x, y, z over "time" seconds of game time after "delay", eased by
// "easetype" (easeInQuad, else easeOutQuint); axes that are not given keep their value.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private Hashtable args;
	private bool scale;
	private float elapsed;
	private Vector3 from;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for(int i = 0; i < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, false);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, args, true);
	}

	private static void Launch(GameObject target, Hashtable args, bool scale)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.scale = scale;
	}

	private float Get(string key, float value)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : value;
	}

	private void Update()
	{
		float delay = Get("delay", 0);
		if(elapsed <= delay)
		{
			from = scale ? transform.localScale : transform.position;
		}
		elapsed += Time.deltaTime;
		if(elapsed < delay)
		{
			return;
		}
		float t = Math.Min((elapsed - delay) / Get("time", 1), 1);
		float eased = (string)args["easetype"] == "easeInQuad" ? t * t : 1 - (float)Math.Pow(1 - t, 5);
		Vector3 now = Vector3.Lerp(from, new Vector3(Get("x", from.x), Get("y", from.y), Get("z", from.z)), eased);
		if(scale)
		{
			transform.localScale = now;
		}
		else
		{
			transform.position = now;
		}
		if(t >= 1)
		{
			Destroy(this);
		}
	}
}
