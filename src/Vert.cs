/*
 * Spins this object one degree about its Y axis every frame, so speed follows frame rate.
 */
using UnityEngine;

public class Vert : MonoBehaviour {
	void Update()
	{
		transform.Rotate (0, 1, 0);
	}
}
