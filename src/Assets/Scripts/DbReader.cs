/*
 * Empty component: its Start and Update hooks do nothing.
 */
using UnityEngine;

public class DbReader : MonoBehaviour
{
	void Start ()
	{
	}
	
	void Update ()
	{
	
	}
			 
}
