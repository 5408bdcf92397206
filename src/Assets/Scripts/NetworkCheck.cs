/*
 * Polls internet reachability every frame and drives the online and offline indicators, with
 * startReconnection remembering that a drop was seen. The first offline frame opens the connection
 * check popup, and later offline frames show the offline indicator. On recovery it shows a loading
 * bar and a message, recreates the connection and requests the version. Four seconds later
 * SettingConnection restores the menu panels.
 */
using UnityEngine;
using Sfs2X;
using Sfs2X.Logging;
using Sfs2X.Core;
using Sfs2X.Requests;
using UnityEngine.UI;

public class NetworkCheck : MonoBehaviour
{
	bool startReconnection;
	[SerializeField]
	private GameObject loadingBar;
	[SerializeField]
	private GameObject online;
	[SerializeField]
	private GameObject offline;
	void Start()
	{
	}
	void Update()
	{

		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			if(!startReconnection)
			{
				Debug.Log("Disconnected now" + Globals.IsGameStarted );
				// Set before returning so the popup opens once per drop, not on every offline
				// frame.
				startReconnection = true;
				FindObjectOfType<MenuScreenHandler>().SetConnectionCheckPopUp();
				return;
			}else{
				offline.SetActive(true);
				online.SetActive(false);
			}
		}
		else if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			if(startReconnection)
			{
				Debug.Log("connected now");
				startReconnection = false;

				Globals.isLevelDisable = true;
				loadingBar.SetActive(true);
				if(FindObjectOfType<MenuScreenHandler>().ConnectionCheckPopUp.activeSelf)
				{
					FindObjectOfType<MenuScreenHandler>().ConnectionCheckPopUp.SetActive(false);
				}
				// SettingConnection later clears the level-disable flag set above and hides the
				// loading bar.
				Invoke("SettingConnection",4f);
				FindObjectOfType<MenuScreenHandler>().ShowPopUp("You are now online. Wait for a moment.");
				CreateConnectionObject();
				FindObjectOfType<APIManager>().GetVersion();

			}else
			{
			online.SetActive(true);
			offline.SetActive(false);
			}
		}
	}

	void SettingConnection()
	{
		Globals.isLevelDisable = false;
		FindObjectOfType<MenuScreenHandler>().SetVisiblityOfPanels(false);
		if (FindObjectOfType<MenuScreenHandler>().VersionControlPopUp.activeSelf)
		{
			FindObjectOfType<MenuScreenHandler>().LandingPanel.SetActive(false);
		}else{
		FindObjectOfType<MenuScreenHandler>().LandingPanel.SetActive(true);
		}
		loadingBar.SetActive(false);
	}
	public void CreateConnectionObject()
	{
		// Spawns the prefab only when no object tagged Connection exists yet.
		if (GameObject.FindGameObjectWithTag("Connection") == null) {
			Instantiate (Resources.Load ("Connection/Connection"));
		}
	}

	bool CheckConnectionInstance()
	{
		if (FindObjectOfType<Connection>() != null && Connection.smartFox != null) {
			return true;
		} else
			return false;
	}
}
