/*
 * Damageable target with a fill-based health bar and floating damage text. Start finds the child
 * Image named Health and the child transform named EnemyCanvas by name. Hit lowers health,
 * rescales the bar and spawns a text popup from CBTprefab under that canvas, playing its Hit or
 * Crit animation trigger. Each popup is removed after two seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemy : MonoBehaviour
{
    [SerializeField]
    private int health;
    private Image healthBar;

    [SerializeField]
    private int maxHealth;

    [SerializeField]
    private bool isDied;

    public GameObject CBTprefab;

    private Transform EnemyCanvas;

    private void Start()
    {
        if (healthBar == null)
        {
            // Searches all descendants. If several share a name, the last one found wins.
            var children = GetComponentsInChildren<Transform>();
            foreach (var child in children)
            {
                if (child.name == "Health")
                {
                    healthBar = child.GetComponent<Image>();
                }
                if (child.name == "EnemyCanvas")
                {
                    EnemyCanvas = child;
                }
            }
        }
    }


    public void Hit(int damage, bool isCrit)
    {

        health -= damage;
        // The float cast avoids integer division: health 50 of maxHealth 100 gives 0.5.
        healthBar.fillAmount = (float)health / maxHealth;
        if (!isCrit)
        {
            InitCBT(damage.ToString()).GetComponent<Animator>().SetTrigger("Hit");
        }
        else
        {

            InitCBT(damage.ToString()).GetComponent<Animator>().SetTrigger("Crit");
        }

    }

    GameObject InitCBT(string text)
    {
        //create the cur prefab
        GameObject cbt = Instantiate(CBTprefab);
        RectTransform cbtTransform = cbt.GetComponent<RectTransform>();
        // transform.Find checks only direct children. When it returns nothing, the canvas cached
        // in Start is used.
        cbt.transform.SetParent(transform.Find("EnemyCanvas") ?? EnemyCanvas);
        //child prefab instance to the location of the prefab from which it was instantiated
        cbtTransform.transform.localPosition = CBTprefab.transform.localPosition;
        cbtTransform.transform.localScale = CBTprefab.transform.localScale;
        cbtTransform.transform.localRotation = CBTprefab.transform.localRotation; ;
        //enter the damage within the text component of the prefab 
        cbt.GetComponent<Text>().text = text;
        //destroy the prefab after 2 seconds
        Destroy(cbt.gameObject, 2f);

        return cbt;
    }

}
