/*
 * Culls objects on layers 10, 11 and 12 beyond 20, 30 and 40 units. The zero entries leave all
 * other layers at the camera's far clip plane.
 */
using UnityEngine;

public class DistanceShow : MonoBehaviour
{
    void Start()
    {
        Camera camera = GetComponent<Camera>();
        float[] distances = new float[32];

        distances[10] = 20;
        distances[11] = 30;
        distances[12] = 40;

        camera.layerCullDistances = distances;
    }
}
