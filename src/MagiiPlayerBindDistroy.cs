/*
 * Attaches this object to the Player-tagged object and destroys it after lifetime seconds; if no
 * player is found, it neither attaches nor schedules destruction.
 */
using UnityEngine;

public class MagiiPlayerBindDistroy : MonoBehaviour
{
    private GameObject player;
    public float lifetime;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");

        if (player)
        {
            Invoke("DestroyMe", lifetime);
            BindPlayer();
        }
        
    }

    private void BindPlayer()
    {
        transform.SetParent(player.transform);
    }

    private void DestroyMe()
    {
        Destroy(gameObject);
    }

}
