using UnityEngine;

/* On every NGUI button: a click hands the button's name to the scene's handler. */
public class ButtonClicked : MonoBehaviour
{
	public string buttonNameC;

	void OnClick ()
	{
		if (FindObjectOfType<MenuScreenHandler> () != null) {
			FindObjectOfType<MenuScreenHandler> ().ObjectClicked (buttonNameC);
		} else if (FindObjectOfType<MenuScreenHandlerscene2> () != null) {
			FindObjectOfType<MenuScreenHandlerscene2> ().BClicked (buttonNameC);
		}
	}
}
