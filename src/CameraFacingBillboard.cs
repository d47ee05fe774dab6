/*
 * Each frame, turns this object to face along the main camera's forward axis, using the camera's
 * up, so it stays parallel to the screen.
 */
using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour
{
    Camera m_Camera;


    void Start ()
    {
        m_Camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
    }

    void Update()
    {
        transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward,
                         m_Camera.transform.rotation * Vector3.up);
    }
}
