// Stand-in for the NGUI widgets that the scripts touch (not NGUI's code): labels, sprites, inputs,
// toggles, buttons and panels hold their values; nothing is drawn.
using UnityEngine;

public class UILabel : Behaviour
{
	public string text = string.Empty;
	public bool password;
}

public class UISprite : Behaviour
{
	public string spriteName = string.Empty;
	public float fillAmount;
}

public class UIInput : Behaviour
{
	public string value = string.Empty;

	public UILabel label { get { return GetComponent<UILabel> (); } }
}

public class UIToggle : Behaviour
{
	public bool startsActive;
}

public class UIButton : Behaviour
{
}

public class UIPanel : Behaviour
{
}

public static class NGUITools
{
	public static bool GetActive (GameObject go)
	{
		return go && go.activeInHierarchy;
	}
}
