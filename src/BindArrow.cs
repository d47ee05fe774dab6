/*
 * Sticks whatever collides with this object onto it, parenting it here and making its rigidbody
 * kinematic.
 */
using UnityEngine;

public class BindArrow : MonoBehaviour {



	void OnCollisionEnter(Collision collision)
	{
		collision.transform.parent = gameObject.transform;
		collision.rigidbody.isKinematic = true;
	}


}
