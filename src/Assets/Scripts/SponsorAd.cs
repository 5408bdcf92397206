/*
 * Opens URL when a left-button release lands on the collider named AdBanner, found by a
 * zero-length 2D raycast from the UI camera.
 */
using UnityEngine;
using System;

public class SponsorAd : MonoBehaviour {

	public string URL;
	void Update(){
		if (Input.GetMouseButtonUp(0)) {
			RaycastHit2D hit = Physics2D.Raycast(GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition), Vector2.zero, 0);
			if(hit && hit.collider.name.Equals("AdBanner")){

				Application.OpenURL(URL);
				Debug.Log("click"+URL);
			}
		}
	}
}
