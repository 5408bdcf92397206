using UnityEngine;

/// <summary>
/// Only holds item coin count and price fields; Start and Update are empty.
/// </summary>
public class Shop : MonoBehaviour {
	
	int itemCoins; //items count like 1000,1500 etc
	int itemPrice; //item price
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
