using UnityEngine;
using System;

public class SponsorAd : MonoBehaviour {

	public string URL;
	void Update(){
		if (Input.GetMouseButtonUp(0)) {
			RaycastHit2D hit = Physics2D.Raycast(new Vector2(GameObject.FindGameObjectWithTag("UICamera").transform.position.x,GameObject.FindGameObjectWithTag("UICamera").transform.position.y), Vector2.zero, 0);
			if(hit && hit.collider.name.Equals("AdBanner")){

				Application.OpenURL(URL);
				Debug.Log("click"+URL);
			}
		}
	}
}
