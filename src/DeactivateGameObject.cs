/*
 * Hides this GameObject without destroying it, so it can be activated again later.
 */
using UnityEngine;

public class DeactivateGameObject : MonoBehaviour
{
    //...called in animator 
    public void DeactivateGameObjectAnimation()
    {
        gameObject.SetActive(false);
    }
}
