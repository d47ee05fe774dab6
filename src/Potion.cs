/*
 * A pickup that adds one red potion when the player touches it, as long as the player holds fewer
 * than five. It saves the count, updates the HUD text and plays a sound, then destroys itself
 * after 1.5 seconds. The flag stops a second pickup during that delay.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;
using UnityEngine;

public class Potion : MonoBehaviour
{
    [SerializeField]
    private AudioSource source;
    [SerializeField]
    private AudioClip clip;
    private bool amFacutPlay;
    private Text sticleCountText;
    // Use this for initialization
    private void Awake()
    {
        sticleCountText = GameObject.Find("SticleViataText").GetComponent<Text>();
    }

    private void OnTriggerEnter(Collider others)
    {
        if (!amFacutPlay)
        {
            if (others.tag.Equals("Player"))
            {
                // At five potions the pickup stays in the scene, so it can still be collected
                // later.
                if(GameController.instance.countRedPotions < 5)
                {
                    GameController.instance.countRedPotions++;
                    GameController.instance.licoriColectate++;
                    GameController.instance.Save();
                    sticleCountText.text = GameController.instance.countRedPotions.ToString();
                    amFacutPlay = true;
                    source.PlayOneShot(clip);
                    StartCoroutine(DistrugeOBiect());
                }
            }
        }
    }

    private IEnumerator DistrugeOBiect()
    {
        // The delay lets the pickup sound play before the object is destroyed.
        yield return new WaitForSeconds(1.5f);
        Destroy(gameObject);
    }
}
