/*
 * Each frame, casts a 2D ray along this object's local forward axis, eases rotateTO toward any hit
 * point, then faces and orbits RotateAroundObject.
 */
using UnityEngine;

public class MoveSpriteAlong : MonoBehaviour {

	public GameObject rotateTO;
	public GameObject RotateAroundObject;
	private float speed = 0.2f;
	private Vector3 direction = new Vector3 (0f, 0f, -1f);

	void Update () {
		Vector3 fwd = transform.TransformDirection(Vector3.back);
		 
		// Negating fwd, which was built from Vector3.back, gives the object's local forward
		// direction.
		RaycastHit2D hit = Physics2D.Raycast(transform.position, -fwd);
 
		if (hit.collider != null)
			rotateTO.transform.position = Vector3.Lerp(rotateTO.transform.position, hit.point, 0.1f);
		transform.LookAt (RotateAroundObject.transform.position);
		this.transform.RotateAround(RotateAroundObject.transform.position, direction, speed);
	}
}
