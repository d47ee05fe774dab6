/*
 * Pickup that pays a per-level reward once, when a Player-tagged collider enters. It then saves,
 * plays the coin sound and removes distrugeObiect 0.2 seconds later. Uncollected coins are removed
 * after 60 seconds.
 */
using System.Collections;
using UnityEngine;

public class Coin : MonoBehaviour
{
    [SerializeField] GameObject distrugeObiect = null;
    private bool amFacutPlay = false;//pentru a nu se ridica de mai multe ori banii 

    private void Awake()
    {
        Destroy(distrugeObiect,  60);
    }

    private void OnTriggerEnter(Collider others)
    {
        // The flag blocks further payouts during the 0.2-second delay before destruction.
        if(!amFacutPlay)
        {
            if (others.tag.Equals("Player"))
            {
                // coinsLevel is indexed from zero by level, so level 3 pays coinsLevel[2], added
                // to both the total and the per-level count.
                GameController.instance.coins += GameController.instance.coinsLevel[GameController.instance.currentLevel - 1];
                GameController.instance.coinsCurrentLevel += GameController.instance.coinsLevel[GameController.instance.currentLevel - 1];
                GameController.instance.Save();
                amFacutPlay = true;
                GameController.instance.PlayClipCoin();
                StartCoroutine(DistrugeOBiect());
            }
        }

    }


    IEnumerator DistrugeOBiect()
    {
        yield return new WaitForSeconds(0.2f);
        Destroy(distrugeObiect);
    }
}
