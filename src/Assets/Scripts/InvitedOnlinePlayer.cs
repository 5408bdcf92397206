using UnityEngine;
using UnityEngine.UI;
using Sfs2X.Entities.Data;

/* On UIOnlinePlayer: one row a player online (number, rank, name); a row's button picks the player to invite. */
public class InvitedOnlinePlayer : MonoBehaviour
{
	public GameObject playerRow;//inactive row, copied for each player
	public Transform content;

	public void SetPlayersData (ISFSArray players)
	{
		EmptyOnlinePlayerListNew (true);
		for (int i = 0; i < players.Size (); i++) {
			ISFSObject player = players.GetSFSObject (i);
			string playerName = player.GetUtfString ("playerName");
			GameObject row = Instantiate (playerRow) as GameObject;
			row.name = "Player" + i;
			row.transform.SetParent (content);
			row.SetActive (true);
			row.transform.Find ("Number").GetComponent<Text> ().text = (i + 1).ToString ();
			row.transform.Find ("Rank").GetComponent<Text> ().text = player.GetUtfString ("rank");
			row.transform.Find ("Name").GetComponent<Text> ().text = playerName;
			row.GetComponent<Button> ().onClick.AddListener (() => SelectPlayer (playerName));
		}
	}

	void SelectPlayer (string playerName)
	{
		Globals.invitedOnlinePlayer = playerName;
		FindObjectOfType<MenuScreenHandler> ().OnLinePlayers.transform.Find ("Invite").gameObject.SetActive (true);
	}

	//false: ask the server for the list again
	public void EmptyOnlinePlayerListNew (bool isBack)
	{
		for (int i = content.childCount - 1; i >= 0; i--) {
			DestroyImmediate (content.GetChild (i).gameObject);
		}
		Globals.invitedOnlinePlayer = string.Empty;
		if (!isBack) {
			FindObjectOfType<SFSManager> ().ListOfOnlinePlayers ();
		}
	}
}
