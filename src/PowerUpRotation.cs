/*
 * Spins this object about its local Z axis at rotationSpeed degrees per second, such as 99 per
 * second, and runs the other way when reverse is set.
 */
using UnityEngine;

public class PowerUpRotation : MonoBehaviour
{
    public float rotationSpeed = 99f;
    public bool reverse = false;

    void Update()
    {
        if (reverse == true)
        {
            transform.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * -rotationSpeed);
        }
        else
        {
            transform.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * rotationSpeed);
        }
        
    }

    public void SetRotationSpeed(float speed)
    {
        rotationSpeed = speed;
    }

    public void SetReverse(bool reverse)
    {
        this.reverse = reverse;
    }
}
