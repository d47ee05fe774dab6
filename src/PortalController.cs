using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class PortalController : MonoBehaviour
{
    /// <summary>
    /// Starting health and experience reward of the portal, copied into health, maxHealth and
    /// experientaLaMoarte by SetInfo in Awake.
    /// </summary>
    public int viata = 5000;
    public int experienta = 200;
    /// <summary>
    /// Compared with GameController.nrPortale when this portal falls, to decide between a win and
    /// moving on to the next portal.
    /// </summary>
    public int nrPortale;
    [SerializeField]
    private BoxCollider boxCol;
    [SerializeField]
    private Animator anim;
    [SerializeField]
    private GameObject[] locations;
    [SerializeField]
    private GameObject[] monsters;

    private int health;
    private int maxHealth;
    private int experientaLaMoarte;

    private PlayerInfomationLevel Player;
    public GameObject CBTprefab;
	private AdapterAttacks adapterAttacks;
	private Transform target;
    private Canvas enemyCanvasDisable;
	private Image healthBar;

    private Transform EnemyCanvas;
    private bool amAdaugatExperienta;

    /// <summary>
    /// Number of spawned monsters that have not yet reported their death through AMuritMonstrul.
    /// </summary>
    private int monsterAlive;
    private bool patruInstantieri;
    private int rundaCurenta;
    // Use this for initialization
    void Awake()
    {
        enemyCanvasDisable = this.gameObject.GetComponentInChildren<Canvas>();
        if (healthBar == null)
        {
			// The loop looks through all children, so the last child named "Health" or "EnemyCBT"
			// is the one kept.
			Transform[] allChildren = GetComponentsInChildren<Transform>();
			foreach (Transform child in allChildren)
			{
				if (child.name == "Health")
                {
					healthBar = child.GetComponent<Image>();
                }
                if (child.name == "EnemyCBT")
                {
                    EnemyCanvas = child;
                }
            }
        }
        SetInfo(viata, experienta);
        StartCoroutine(MonsterInvocation());
    }

    public void SetInfo(int healthval, int experientaLaMoarte)
    {
        this.health = healthval;
        this.maxHealth = healthval;
        this.experientaLaMoarte = experientaLaMoarte;
    }
    

    private GameObject InitCBT(string text)
    {
        // instantiate the CBT by cloning the prefab
        GameObject newCBT = Instantiate(CBTprefab);
        RectTransform newCBTrt = newCBT.GetComponent<RectTransform>();

        // reset the CBT parent and RectTransform, since cloning makes it the child of the prefabs parent
        newCBT.transform.SetParent(transform.Find("EnemyCBT") ?? EnemyCanvas);
        newCBTrt.transform.localPosition = CBTprefab.transform.localPosition;
        newCBTrt.transform.localScale = CBTprefab.transform.localScale;
        newCBTrt.transform.localRotation = CBTprefab.transform.localRotation;

        // update the CBT's Text component
        newCBT.GetComponent<Text>().text = text;

        Destroy(newCBT.gameObject, 2);
        return newCBT;
    }

    public void Hit(int damage, bool isCrit)
    {
        // The player is found lazily on the first hit, which sets the target that AmMurit later
        // gives experience to.
        if(Player == null)
        {
            adapterAttacks = FindObjectOfType<AdapterAttacks>();
            Player = adapterAttacks.getPlayerInformationLevel();
        }
        // Hits on a portal that is already dead do nothing, though the check itself disables its
        // canvas again.
        if (!isDiedMonster())
        {
            health = health - damage;
            // For example, 1000 damage on a 5000-health portal leaves the bar at 0.8.
            healthBar.fillAmount = (float)health / maxHealth;
            if (!isCrit)
            {
                // Each hit creates one floating text, animated as Hit or Crit.
                InitCBT(damage.ToString()).GetComponent<Animator>().SetTrigger("Hit");
            }
            else
            {
                InitCBT(damage.ToString()).GetComponent<Animator>().SetTrigger("Crit");
            }
            // A killing hit starts the death at once.
            isDiedMonster();
        }
    }

    /// <summary>
    /// Has side effects: at zero health it runs AmMurit and hides the canvas on every call, not
    /// only the first.
    /// </summary>
    public bool isDiedMonster()
    {
        // Death is health at or below zero.
        if (health <= 0)
        {
            AmMurit();
            enemyCanvasDisable.enabled = false;
            return true;
        }
        else
        {
            return false;
        }
    }

    private void AmMurit()
    {
        // The flag makes the death animation, collider disable and experience reward happen once,
        // even though isDiedMonster is called repeatedly.
        if (!amAdaugatExperienta)
        {
            anim.enabled = true;
            anim.SetBool("die", true);
            boxCol.enabled = false;
            amAdaugatExperienta = true;
            Player.AdaugaExperienta(experientaLaMoarte);
        }
    }

    private IEnumerator DistroyObject()
    {
        yield return new WaitForSeconds(2f);
        Destroy(this.gameObject);
    }

    private IEnumerator MonsterInvocation()
    {
        yield return new WaitForSeconds(0.1f);
        // Spawns exactly four monsters, so monsters and locations need at least four entries each.
        for (int i = 0; i < 4; i++)
        {
            GameObject go = Instantiate(monsters[i], locations[i].transform.position, Quaternion.identity);
            InstantiazaMonstru(go, 1f, 1f,1);
            // Set at the last spawn so that monsters dying mid-round cannot trigger the
            // end-of-round check early, and a round cleared during the last wait still ends.
            if (i == 3)
                patruInstantieri = true;
            yield return new WaitForSeconds(2f);
        }
    }

    private void InstantiazaMonstru(GameObject go, float multiplyLife, float multiplyAttack, int level)
    {
        SkeletonController sk = go.GetComponent<SkeletonController>();
        OrkController oc = go.GetComponent<OrkController>();
        GargoyleScript gs = go.GetComponent<GargoyleScript>();
        HellHoundController hh = go.GetComponent<HellHoundController>();
        Taurean tr = go.GetComponent<Taurean>();
        // Base stats come from the infoLevels entry at GameController.levelMonstri, scaled by the
        // multipliers. The portal calls this with level 1, which leaves the reward at 10
        // experience.
        int healthVal = (int)(GameController.instance.infoLevels[GameController.instance.levelMonstri].enemyHealth * multiplyLife);
        int attackVal = (int)(GameController.instance.infoLevels[GameController.instance.levelMonstri].enemyAttack * multiplyAttack);
        int ExperientaPlayer = 10;
        // Level 3 scales the reward by band of player level. For example, at player level 12 the
        // reward is 10 × 25 = 250, with health ×10 and attack ×2.
        if (level == 3)//portal
        {
            if (GameController.instance.currentLevel <= 5)
            {
                ExperientaPlayer = ExperientaPlayer * 15;
            }
            else if (GameController.instance.currentLevel <= 10)
            {
                ExperientaPlayer = ExperientaPlayer * 20;
            }
            else if (GameController.instance.currentLevel <= 15)
            {
                ExperientaPlayer = ExperientaPlayer * 25;
            }
            else if (GameController.instance.currentLevel <= 20)
            {
                ExperientaPlayer = ExperientaPlayer * 30;
            }
            else if (GameController.instance.currentLevel <= 25)
            {
                ExperientaPlayer = ExperientaPlayer * 35;
            }
            else if (GameController.instance.currentLevel <= 30)
            {
                ExperientaPlayer = ExperientaPlayer * 40;
            }
            else if (GameController.instance.currentLevel <= 35)
            {
                ExperientaPlayer = ExperientaPlayer * 45;
            }
            else if (GameController.instance.currentLevel <= 40)
            {
                ExperientaPlayer = ExperientaPlayer * 50;
            }
            else if (GameController.instance.currentLevel <= 45)
            {
                ExperientaPlayer = ExperientaPlayer * 55;
            }
            else if (GameController.instance.currentLevel <= 50)
            {
                ExperientaPlayer = ExperientaPlayer * 60;
            }
            else if (GameController.instance.currentLevel <= 55)
            {
                ExperientaPlayer = ExperientaPlayer * 65;
            }
            else if (GameController.instance.currentLevel <= 60)
            {
                ExperientaPlayer = ExperientaPlayer * 70;
            }
            healthVal = healthVal * 10;
            attackVal = attackVal * 2;
        }
        else if (level == 2)
        {
            ExperientaPlayer = ExperientaPlayer * 3;
        }

        // Stats are passed only to a skeleton or a gargoyle, yet monsterAlive counts every spawn.
        if (sk != null)
        {
            sk.SetInfo(healthVal, attackVal, this, ExperientaPlayer);
        } else if(gs != null)
        {
            gs.SetInfo(healthVal, attackVal, this, ExperientaPlayer);
        }
        monsterAlive++;
    }
    
    public void AMuritMonstrul()
    {
        monsterAlive--;
        // A wave counts as cleared only after all four monsters have spawned and every one has
        // reported its death.
        if (patruInstantieri && monsterAlive == 0)
        {
            if (isDiedMonster())
            {
                if (GameController.instance.nrPortale == nrPortale)
                {
                    adapterAttacks.ISWin();
                }
                else
                {
                    GameController.instance.nrPortale ++;
                }
                StartCoroutine(DistroyObject());
            }
            else
            {
                // The portal survived the wave, so the flag is reset before the next round of
                // spawns sets it again.
                patruInstantieri = false;
                StartCoroutine(Wait4Instantieri());
            }
        }
    }

    private IEnumerator Wait4Instantieri()
    {
        yield return new WaitForSeconds(10);
        rundaCurenta ++;
        StartCoroutine(MonsterInvocation());
    }
}
