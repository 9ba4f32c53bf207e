/*
 * Reports each frame whether something solid lies just right of the body and just below it.
 * checkCollision casts a short ray to the right from rightPoint and one downward from downPoint,
 * as ShadowCollider does for its probes, against the ground, obstacle and enemy layers, and stores
 * each result in collisionRight and collisionDown for ControlPlayer to read.
 */
using UnityEngine;

public class BoxRaycasting : MonoBehaviour {
	public bool collisionRight;
	public bool collisionDown;
	public float rayDistance = 0.1f;
	public GameObject rightPoint;
	public GameObject downPoint;
	private RaycastHit tileHit;

	/// <summary>
	/// Ground and obstacles (layers 8 and 9, as ShadowCollider) and enemies (layer 12).
	/// </summary>
	private int layerMask = 768 | 4096;

	void Update () {
		checkCollision();
	}

	void checkCollision () {
		Ray rightRay = new Ray(rightPoint.transform.position, Vector3.right);
		Ray downRay = new Ray(downPoint.transform.position, Vector3.down);
		collisionRight = Physics.Raycast(rightRay, out tileHit, rayDistance, layerMask);
		collisionDown = Physics.Raycast(downRay, out tileHit, rayDistance, layerMask);
	}
}
