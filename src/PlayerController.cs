/*
 * When the player touches an object tagged "Enemy", this deals 10 damage to its Enemy component,
 * with a crit chance.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    [SerializeField]
    private PlayerInfomationLevel informationLevel;

    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Enemy")
        {

            other.gameObject.GetComponent<Enemy>().Hit(10, CritChance());
        }

    }

    private bool CritChance()
    {
        // The roll is 0–99; values 0–49 mean a crit, so the chance is 50%.
        int val = Random.Range(0, 100);
        if (val < 50)
        {
            return true;
        }
        return false;
    }
}
