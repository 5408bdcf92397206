/*
 * Handles the retry button on a connection error popup. Clicking it hides the popup and returns
 * the menu to its landing panel. When the device is online, logged in and no Connection exists,
 * the connection object is created first.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConnectionErrorCheck : MonoBehaviour {

	[SerializeField] private Button okay;

	void Start () {
		okay.onClick.AddListener(() => {
			Debug.Log("retry");
			RetryButtonWork();
		});
	}

	void CancelButtonWork()
	{
		this.gameObject.SetActive(false);
		Globals.isLevelDisable = false;
		FindObjectOfType<MenuScreenHandler>().CancelInvoke("CheckInvitation");
		FindObjectOfType<MenuScreenHandler>().LandingPanel.SetActive(true);
	}

	void RetryButtonWork()
	{

		// When online and logged in with a Connection already present, nothing changes and the
		// popup stays open, leaving recovery to the network check.
		if(CheckNetConnectivity() && Globals.isLoggedin)
		{
			Debug.Log("nothing to do , network check is handling ");

			if (FindObjectOfType<Connection>() == null)
			{
				FindObjectOfType<MenuScreenHandler>().CreateConnectionObject();
				FindObjectOfType<MenuScreenHandler>().SetVisiblityOfPanels(false);
				FindObjectOfType<MenuScreenHandler>().LandingPanel.SetActive(true);
				this.gameObject.SetActive(false);
			}
		}
		else{

		// Every other case clears the level-disable flag and, if logged in, closes the version
		// popup before showing the landing panel.
		Globals.isLevelDisable = false;
			if (Globals.isLoggedin) {
				if (FindObjectOfType<MenuScreenHandler>().VersionControlPopUp.activeSelf)
				{
					FindObjectOfType<MenuScreenHandler>().VersionControlPopUp.SetActive(false);
				}
				FindObjectOfType<MenuScreenHandler>().SetVisiblityOfPanels(false);
			}
			else{
				FindObjectOfType<MenuScreenHandler>().SetVisiblityOfPanels(false);
			}
		
		FindObjectOfType<MenuScreenHandler>().LandingPanel.SetActive(true);
		this.gameObject.SetActive(false);

		}
	}

	bool CheckNetConnectivity()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			return false;
		}
		return true;
	}


}
