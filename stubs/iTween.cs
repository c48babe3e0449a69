// Stand-in for the iTween animation library: MoveTo sets the local "y" at once instead of animating.
using System.Collections;
using UnityEngine;

public class iTween
{
	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		var position = target.transform.localPosition;
		position.y = (float)args["y"];
		target.transform.localPosition = position;
	}
}
