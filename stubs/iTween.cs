// Stand-in for iTween (not iTween's code): no animation, the target value is applied at once.
using System.Collections;
using UnityEngine;

public class iTween
{
	public enum EaseType
	{
		linear,
	}

	public static Hashtable Hash (params object[] args)
	{
		Hashtable h = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) h [args [i]] = args [i + 1];
		return h;
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		bool local = args.ContainsKey ("islocal") && (bool)args ["islocal"];
		Vector3 p = local ? target.transform.localPosition : target.transform.position;
		if (args ["position"] is Vector3 v) p = v;
		if (args.ContainsKey ("x")) p.x = System.Convert.ToSingle (args ["x"]);
		if (args.ContainsKey ("y")) p.y = System.Convert.ToSingle (args ["y"]);
		if (args.ContainsKey ("z")) p.z = System.Convert.ToSingle (args ["z"]);
		if (local) target.transform.localPosition = p;
		else target.transform.position = p;
	}

	public static void ScaleTo (GameObject target, Hashtable args)
	{
		// Only the "scale" key is read in this stub, while iTween's ScaleTo also accepts "x", "y"
		// and "z" for single axes.
		if (args ["scale"] is Vector3 s) target.transform.localScale = s;
	}
}
