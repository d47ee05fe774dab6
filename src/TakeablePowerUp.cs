/*
 * Pickup trigger: on Player contact, registers the parent's CustomizablePowerUp with
 * PowerUpManager, plays its pickup sound here, then destroys the parent. PlayClipAtPoint's own
 * temporary source keeps the sound playing after the parent is gone.
 */
using UnityEngine;

public class TakeablePowerUp : MonoBehaviour
{
    private CustomizablePowerUp customPowerUp;

    private void Start()
    {
        customPowerUp = transform.parent.gameObject.GetComponent<CustomizablePowerUp>();
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.tag == "Player")
        {
            Singleton<PowerUpManager>.Instance.Add(customPowerUp);

            if(customPowerUp.pickUpSound != null)
            {
                AudioSource.PlayClipAtPoint(customPowerUp.pickUpSound, transform.position);
            }

            Destroy(transform.parent.gameObject);
        }
    }

}
