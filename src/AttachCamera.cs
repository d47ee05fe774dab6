/*
 * Keeps this object at a fixed offset from a target and facing it. With the default offset and a
 * target at (2,0,3), the camera sits at (2,5,-2).
 */
using UnityEngine;

public class AttachCamera : MonoBehaviour {


    private Transform myTransform;
	public Transform target;
	public Vector3 offset = new Vector3 (0f,5f,-5f);

	// Use this for initialization
	void Start () {
		myTransform = transform;
	}
	

	/// <summary>
	/// It follows in FixedUpdate, so it moves at the physics rate. A null target leaves it where it
	/// is.
	/// </summary>
	void FixedUpdate () {

		if ( target != null )
		{
			myTransform.position = target.position + offset;
			
			myTransform.LookAt( target.position , Vector3.up );
		}

	}



}
