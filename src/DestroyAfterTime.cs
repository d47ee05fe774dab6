/*
 * Destroys its GameObject lifetime seconds after Start, through an Invoke by method name.
 */
using UnityEngine;

public class DestroyAfterTime : MonoBehaviour
{
    public float lifetime;

	void Start ()
	{
	    Invoke("DestroyMe", lifetime);
    }

    void DestroyMe()
    {
        Destroy(gameObject);
    }
}
