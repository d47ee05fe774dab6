/*
 * Turns TargetCamera ninety degrees about its Y axis on each Newcam call.
 */
using UnityEngine;

public class SwitchCam : MonoBehaviour {
public GameObject TargetCamera;
	public void Newcam ()
	{
		TargetCamera.transform.Rotate (new Vector3 (0.0f,90.0f,0.0f));
	}
}
