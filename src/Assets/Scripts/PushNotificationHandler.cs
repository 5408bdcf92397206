/*
 * On start, sends a randomly built device token to the scene's Db_Manager.
 */
using UnityEngine;

public class PushNotificationHandler : MonoBehaviour {


	void Start (){
		Debug.Log ("!!!!.. REQ. for DEVICE TOKEN ..!!!!");
		// Integer Random.Range excludes its max, so the parts span 100–999999 and 10–99999.
		string fakeToken = "Device" + Random.Range (100, 1000000).ToString() + "Token" + Random.Range(10, 100000).ToString();
		FindObjectOfType<Db_Manager> ().UpdateDeviceToken (fakeToken);
	}
}
