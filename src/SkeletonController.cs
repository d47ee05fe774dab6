/*
 * Drives one skeleton enemy of type Spadasin or Arcas. After a spawn delay it picks the nearer of
 * the player and the closest crystal, chases with its NavMeshAgent and attacks on a cooldown. It
 * reacts to hits and stuns, and on death it notifies the spawner that registered it, grants
 * experience and drops loot. A spawner calls one SetInfo overload to set health, attack, death
 * reward and owner. Hit and Ametire are called from outside, and amFostLovitFalse is called by an
 * animation event. These set flags that Update reads each frame, while coroutines clear the timed
 * ones.
 */
using System;
using System.Collections;
using NorreNex.ArrowWaypointer;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class SkeletonController : MonoBehaviour
{

    private Transform target;
    private Transform crystalTarget;
    private Transform enemyTarget;
    [SerializeField]
    private Transform myTransform;
    private Image healthBar;
    public GameObject CBTprefab;
    private Transform EnemyCanvas;
    private Animator anim;
    /// <summary>
    /// Current hit points. Hit subtracts from it with no lower floor, and any value at or below
    /// zero counts as dead.
    /// </summary>
    private int health;
    private int maxHealth;
    private PlayerInfomationLevel Player;
    private AudioSource audioSource;
    [SerializeField]
    private Image playerWasHitten;
    [SerializeField]
    private string enemyType;
    [SerializeField]
    GameObject magieAmetire;
    private CapsuleCollider capsuleCollider;
    private DestroyAfterTime timpDistrugeObiect;
    /// <summary>
    /// Set once the spawn delay from the child DestroyAfterTime has passed. Update does nothing
    /// until then.
    /// </summary>
    private bool timpStart;
    /// <summary>
    /// Guards the death branch so that rewards, notification and loot happen only once.
    /// </summary>
    private bool monsterDied = false;
    /// <summary>
    /// Set by Hit and cleared by the amFostLovitFalse animation event. While it is set, Update only
    /// plays damage animations.
    /// </summary>
    private bool amFostLovit;
    /// <summary>
    /// Also set by Hit, and cleared 0.3 seconds after amFostLovitFalse, so movement and attacks
    /// resume a little after the hit animation ends.
    /// </summary>
    private bool lockAfterHit;
    /// <summary>
    /// Remaining stun time in seconds. Update counts it down with Time.deltaTime and does nothing
    /// else while it is above zero.
    /// </summary>
    private float secundeAmetit;
    private GameObject magieAmeteala;
    private NavMeshAgent agent;
    [SerializeField]
    private AudioClip[] audioClip;
    private Canvas enemyCanvasDisable;
    private int enemyAttack;
    private Waypoint waypoint; //Referinta daca monstrul e in portal sa poti sti sa il stergi
    private PortalController portal; //Referinta daca monstrul e in portal sa poti sti sa il stergi
    private int experientaLaMoarte;
    private WaveSpawn wave;
    private KeySkeleton keySkeleton;
    private SpawnMonsterCristallevel spawnMonsterCrystal;
    private GemsAttackPlayer gemsAttackPlayer;
    /// <summary>
    /// Attack cooldown in seconds. Awake replaces the 3 with the current level's difficulty value.
    /// </summary>
    private float dificultateTimpValoare = 3;
    /// <summary>
    /// True when the next attack may start. It is cleared at each attack and set again by
    /// NivelDificultateAtac.
    /// </summary>
    private bool aExpiratTimpul = true;

    private void Awake()
    {

        enemyCanvasDisable = gameObject.GetComponentInChildren<Canvas>();
        myTransform = transform;
        anim = gameObject.GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();
        agent = GetComponent<NavMeshAgent>();
        timpDistrugeObiect = gameObject.GetComponentInChildren<DestroyAfterTime>();
        capsuleCollider = gameObject.GetComponent<CapsuleCollider>();
        // The spawn delay equals the child DestroyAfterTime lifetime, so Update stays idle until
        // that much time has passed. The child must exist, or this line throws.
        StartCoroutine(WaitBeforeStart(timpDistrugeObiect.lifetime));

        // levelMonstri, written by the level selection, indexes infoLevels here. For example, the
        // Catacomb custom level stores 20, so entry 20 supplies the cooldown.
        dificultateTimpValoare = GameController.instance.infoLevels[GameController.instance.levelMonstri].nivelDificultateLevel;

    }

    /// <summary>
    /// Each overload stores the same stats plus one different owner reference. The death branch in
    /// Update notifies only the first non-null owner, checked in the order waypoint, wave, portal,
    /// key, crystal spawner, gems.
    /// </summary>
    public void SetInfo(int healthval, int attackVal, GemsAttackPlayer gap, int experientaLaMoarte)
    {
        health = healthval;
        maxHealth = healthval;
        enemyAttack = attackVal;
        gemsAttackPlayer = gap;
        this.experientaLaMoarte = experientaLaMoarte;
    }

    public void SetInfo(int healthval, int attackVal, KeySkeleton key, int experientaLaMoarte)
    {
        health = healthval;
        maxHealth = healthval;
        enemyAttack = attackVal;
        keySkeleton = key;
        this.experientaLaMoarte = experientaLaMoarte;
    }

    public void SetInfo(int healthval, int attackVal, SpawnMonsterCristallevel key, int experientaLaMoarte)
    {
        health = healthval;
        maxHealth = healthval;
        enemyAttack = attackVal;
        spawnMonsterCrystal = key;
        this.experientaLaMoarte = experientaLaMoarte;
    }

    public void SetInfo(int healthval, int attackVal, PortalController portal, int experientaLaMoarte)
    {
        health = healthval;
        maxHealth = healthval;
        enemyAttack = attackVal;
        this.portal = portal;
        this.experientaLaMoarte = experientaLaMoarte;
    }
    public void SetInfo(int healthval, int attackVal, Waypoint waypoint, int experientaLaMoarte)
    {
        health = healthval;
        maxHealth = healthval;
        enemyAttack = attackVal;
        this.waypoint = waypoint;
        this.experientaLaMoarte = experientaLaMoarte;
    }
    public void SetInfo(int healthval, int attackVal, WaveSpawn wave, int experientaLaMoarte)
    {
        health = healthval;
        maxHealth = healthval;
        enemyAttack = attackVal;
        this.experientaLaMoarte = experientaLaMoarte;
        this.wave = wave;

    }

    public int GetAttackValue()
    {
        return enemyAttack;
    }

    IEnumerator WaitBeforeStart(float val)
    {
        yield return new WaitForSeconds(val);
        timpStart = true;
    }

    /// <summary>
    /// Chooses the nearer of player and crystal. On equal distance the crystal wins, and if only
    /// one is present that one is used. For example, a player 4 units away and a crystal 6 units
    /// away gives the player. With neither present, target becomes null.
    /// </summary>
    void chooseTarget()
    {
        if (enemyTarget != null && crystalTarget != null)
        {
            if (Vector3.Distance(transform.position, enemyTarget.transform.position) <
               Vector3.Distance(transform.position, crystalTarget.transform.position))
            {
                target = enemyTarget;
            }
            else
            {
                target = crystalTarget;
            }
        }
        else
        {
            if (enemyTarget != null)
            {
                target = enemyTarget;
            }
            else
            {
                target = crystalTarget;
            }
        }
    }
    /// <summary>
    /// Repeats the choice every five seconds while a crystal target still exists. Once the crystal
    /// is destroyed the loop ends, and Update calls chooseTarget itself whenever target is null.
    /// </summary>
    IEnumerator ChooseTarget()
    {

        chooseTarget();
        yield return new WaitForSeconds(5);
        if (crystalTarget)
            StartCoroutine(ChooseTarget());
    }

    void Start()
    {

        // If no object is tagged Player, FindWithTag returns null and .transform throws. The catch
        // then also skips the crystal search, leaving both targets unset.
        try
        {
            enemyTarget = GameObject.FindWithTag("Player").transform;
            GameObject[] cristals = GameObject.FindGameObjectsWithTag("Crystal");
            // Keeps the closest object tagged Crystal. Starting from float.MaxValue means the
            // first crystal is always taken.
            float distantaMinima = float.MaxValue;
            if (cristals != null && cristals.Length > 0)
            {
                for (int i = 0; i < cristals.Length; i++)
                {
                    float distanta = Vector3.Distance(cristals[i].transform.position, transform.position);


                    if (distanta < distantaMinima)
                    {
                        distantaMinima = distanta;
                        crystalTarget = cristals[i].transform;
                    }
                }
            }
        }
        catch (Exception e)
        {
        }

        // StartCoroutine runs ChooseTarget up to its first yield straight away, so target is
        // already set when the next check runs.
        StartCoroutine(ChooseTarget());


        if (target != null)
        {
            // Player is read from the player object even when the crystal is the chosen target,
            // because Update checks it to see whether the player is dead.
            Player = enemyTarget.GetComponent<PlayerInfomationLevel>();
        }

        // The health bar and canvas are found by child name. If several children share a name, the
        // last one found wins.
        if (healthBar == null)
        {
            Transform[] allTransforms = GetComponentsInChildren<Transform>();

            foreach (var t in allTransforms)
            {
                if (t.name == "Health")
                    healthBar = t.GetComponent<Image>();
                if (t.name == "EnemyCanvas")
                    EnemyCanvas = t;
            }
        }

    }


    void Update()
    {

        if (timpStart)
        {
            // A destroyed crystal target is replaced at once.
            if (target == null)
                chooseTarget();
            float dist = Vector3.Distance(target.position, myTransform.position);

            // All action bools are cleared every frame, so each branch below must set its bool
            // again on every frame it still applies.
            anim.SetBool("Attack1", false);
            anim.SetBool("Attack11", false);
            anim.SetBool("Attack111", false);
            anim.SetBool("Attack2", false);
            anim.SetBool("Run", false);
            anim.SetBool("Damage1", false);
            anim.SetBool("Damage2", false);
            anim.SetBool("Damage3", false);

            // Order of priority: a stun blocks everything, then a pending hit plays damage, then
            // the post-hit lock blocks action. Only after all three clear does the skeleton chase,
            // attack or die.
            if (secundeAmetit <= 0)
            {
                if (!amFostLovit)
                {
                    if (!lockAfterHit)
                    {
                        // A living skeleton with a living player acts. A dead one runs the death
                        // branch once. With a dead player, it only sets a 30-unit stopping
                        // distance.
                        if (!Player.PlayerIsDier() && !isDiedMonster())
                        {
                            transform.LookAt(target);

                            if (enemyType.Equals("Spadasin"))
                            {
                                // Swordsmen chase until within 2 units and archers until within 3.
                                // The chase is skipped while an attack state is still playing, so
                                // the swing is not cut short.
                                if (dist > 2)
                                {
                                    if (!AnimatorIsPlaying("Attack1") && !AnimatorIsPlaying("Attack11") && !AnimatorIsPlaying("Attack111"))
                                    {
                                        agent.stoppingDistance = 2;
                                        agent.SetDestination(target.position);
                                        anim.SetBool("Run", true);
                                    }
                                }
                                else
                                {
                                    // An attack starts only when the cooldown flag is set. For
                                    // example, with a difficulty value of 2 the next attack can
                                    // start 2 real seconds later.
                                    if (aExpiratTimpul == true)
                                    {
                                        //Atacul cu sword
                                        anim.SetBool("Attack1", true);
                                        aExpiratTimpul = false;
                                        StartCoroutine(NivelDificultateAtac(dificultateTimpValoare));
                                    }
                                }
                            }
                            else if (enemyType.Equals("Arcas"))
                            {
                                if (dist > 3)
                                {
                                    if (!AnimatorIsPlaying("Attack2"))
                                    {
                                        agent.stoppingDistance = 3;
                                        agent.SetDestination(target.position);
                                        anim.SetBool("Run", true);
                                    }
                                }
                                else
                                {
                                    if (aExpiratTimpul == true)
                                    {
                                        anim.SetBool("Attack2", true);
                                        aExpiratTimpul = false;
                                        StartCoroutine(NivelDificultateAtac(dificultateTimpValoare));
                                    }

                                }
                            }
                        }
                        else if (isDiedMonster() && !monsterDied)
                        {
                            monsterDied = true;
                            // Random.Range with integer bounds excludes the upper bound, so one of
                            // Died1, Died2 or Died3 is chosen.
                            int rand = UnityEngine.Random.Range(1, 4);
                            anim.SetBool("Died" + rand, true);
                            Player.AdaugaExperienta(experientaLaMoarte);
                            if(waypoint != null)
                            {
                                waypoint.AMuritUnMonstru();
                            }else if(wave != null)
                            {
                                wave.AMuritMonstrul();
                            }else if(portal !=null)
                            {
                                portal.AMuritMonstrul();
                            }else if(keySkeleton !=null)
                            {
                                keySkeleton.AMuritMonstrul();
                            }else if(spawnMonsterCrystal !=null)
                            {
                                spawnMonsterCrystal.AMuritMonstrul();
                            } else if(gemsAttackPlayer !=null)
                            {
                                gemsAttackPlayer.AMuritMonstrul();
                            }

                            // The collider is turned off so the corpse takes no more hits. The
                            // coroutines spawn the death effect after 3 seconds and destroy the
                            // object after 4.
                            capsuleCollider.enabled = false;
                            StartCoroutine(DistroyObject());
                            StartCoroutine(DistroyObjectInvokeGhost());

                        }
                        else if (Player.PlayerIsDier())
                        {
                            agent.stoppingDistance = 30;
                        }
                    }
                }
                else
                {
                    //Play Damage hitten
                    if (!AnimatorIsPlaying("DS_onehand_damage_A") && !AnimatorIsPlaying("DS_onehand_damage_B") && !AnimatorIsPlaying("DS_onehand_damage_C") && !AnimatorIsPlaying("Attack1"))
                    {
                        // A new damage animation starts only when none of the three damage states
                        // or Attack1 is playing. Damage1, Damage2 or Damage3 is picked at random.
                        anim.SetBool("Damage" + UnityEngine.Random.Range(1, 4), true);
                    }
                }
            }
            else
            {
                // When the countdown crosses zero the stun effect is hidden, and normal behaviour
                // resumes on the next frame.
                secundeAmetit -= Time.deltaTime;
                if (secundeAmetit <= 0)
                {
                    magieAmeteala.SetActive(false);
                }

            }
        }
    }
    /// <summary>
    /// Uses real time, so the cooldown keeps running whatever Time.timeScale is set to.
    /// </summary>
    private IEnumerator NivelDificultateAtac(float timp)
    {
        yield return new WaitForSecondsRealtime(timp);
        aExpiratTimpul = true;
    }


    //Apelat din Animation Event ==> Durry Hit
    public void amFostLovitFalse()
    {
        // Clears the hit flag and starts the 0.3-second timer that later clears lockAfterHit.
        amFostLovit = false;
        StartCoroutine(WaitAfterGettingHit(0.3f));
    }

    IEnumerator DistroyObject()
    {
        // Rolls 0 to 100 inclusive and compares the roll with the coin rate. With a rate of 70,
        // rolls up to 60 drop three coins, 61 to 65 drop two, 66 to 70 drop one, and rolls above
        // 70 drop none.
        int ranVal = UnityEngine.Random.Range(0, 101);
        Vector3 initPos = transform.position;
        if (ranVal <= GameController.instance.GetRateCoins() - 10)
        {
            Instantiate(GameController.instance.coinPrefab, initPos, Quaternion.identity);
            // Each extra coin is offset by one unit so coins do not overlap. The bottle below
            // spawns at the last offset position.
            initPos.x += 1;
            Instantiate(GameController.instance.coinPrefab, initPos, Quaternion.identity);
            initPos.z += 1;
            Instantiate(GameController.instance.coinPrefab, initPos, Quaternion.identity);
        }
        else if (ranVal <= GameController.instance.GetRateCoins() - 5)
        {
            Instantiate(GameController.instance.coinPrefab, initPos, Quaternion.identity);
            initPos.x += 1;
            Instantiate(GameController.instance.coinPrefab, initPos, Quaternion.identity);
        }
        else if (ranVal <= GameController.instance.GetRateCoins())
        {
            Instantiate(GameController.instance.coinPrefab, initPos, Quaternion.identity);
        }

        // A life bottle needs the same roll to be at or below the bottle rate, fewer than 5 red
        // potions held, and fewer than 6 potions held plus bottles spawned. With a rate of 20, 3
        // held and 2 spawned, a roll of 15 drops one and raises the spawned count to 3, which
        // blocks further bottles.
        if (ranVal <= GameController.instance.GetRatBottleOfLife() && GameController.instance.countRedPotions < 5 && (GameController.instance.licoriInstantiate + GameController.instance.countRedPotions) < 6)
        {
            Instantiate(GameController.instance.bottleOfLifePrefab, initPos, Quaternion.identity);
            GameController.instance.licoriInstantiate++;
        }
        // Destruction comes 4 seconds after death, one second after the death effect appears at 3.
        yield return new WaitForSeconds(4);
        Destroy(gameObject);
    }

    IEnumerator DistroyObjectInvokeGhost()
    {
        yield return new WaitForSeconds(3);
        Vector3 initPos = transform.position;
        Instantiate(GameController.instance.effectDied, initPos, Quaternion.identity);

    }


    bool AnimatorIsPlaying(string stateName)
    {
        // Checks only the current state of layer 0. During a transition, the state being left
        // still counts as current.
        return anim.GetCurrentAnimatorStateInfo(0).IsName(stateName);
    }

    bool AnimatiaArulat()
    {
        return (anim.GetCurrentAnimatorStateInfo(0).length) * (2f / 3f) < anim.GetCurrentAnimatorStateInfo(0).normalizedTime;
    }

    public void Hit(int damage, bool isCrit)
    {
        // Any hit stops the agent 10 units from its destination and starts the hit lock, even on a
        // dead skeleton. Health and the floating number change only while it is alive.
        amFostLovit = true;
        lockAfterHit = true;
        agent.stoppingDistance = 10;

        if (!isDiedMonster())
        {
            health -= damage;
            try
            {
                // The cast keeps the division in floating point, so 30 of 100 gives 0.3 rather
                // than integer 0. A missing health bar is ignored by the catch.
                healthBar.fillAmount = (float)health / maxHealth;
            }
            catch (Exception e)
            {
            }
            // Normal and critical hits share the same floating text and differ only in the
            // animator trigger.
            if (!isCrit)
            {
                InitCBT(damage.ToString()).GetComponent<Animator>().SetTrigger("Hit");
            }
            else
            {
                InitCBT(damage.ToString()).GetComponent<Animator>().SetTrigger("Crit");
            }
        }
    }


    /// <summary>
    /// Creates floating damage text under the enemy canvas and destroys it after 2 seconds.
    /// </summary>
    private GameObject InitCBT(string text)
    {
        GameObject cbt = Instantiate(CBTprefab);
        RectTransform cbtTransform = cbt.GetComponent<RectTransform>();
        // Prefers a direct child named EnemyCanvas and falls back to the canvas cached in Start.
        cbt.transform.SetParent(transform.Find("EnemyCanvas") ?? EnemyCanvas);
        // SetParent keeps the world position by default, so the prefab's local position, scale and
        // rotation are copied back explicitly.
        cbtTransform.transform.localPosition = CBTprefab.transform.localPosition;
        cbtTransform.transform.localScale = CBTprefab.transform.localScale;
        cbtTransform.transform.localRotation = CBTprefab.transform.localRotation;
        cbt.GetComponent<Text>().text = text;
        Destroy(cbt.gameObject, 2f);
        return cbt;
    }

    /// <summary>
    /// Besides answering, this disables the health canvas whenever it finds health at or below
    /// zero, so any call on a dead skeleton also hides it.
    /// </summary>
    public bool isDiedMonster()
    {
        if (health <= 0)
        {
            enemyCanvasDisable.enabled = false;
            return true;
        }
        return false;
    }

    public void PlayHitSword()
    {
        audioSource.Play();
    }

    IEnumerator WaitAfterGettingHit(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        lockAfterHit = false;
    }
    public void Ametire(float secunde)
    {
        // Stun damage is 70 percent of the level damage plus the selected weapon's damage,
        // truncated; for example, 40 plus 60 gives 70. It is computed even for a dead skeleton but
        // applied only while it is alive.
        int ametireVal = (int)((GameController.instance.infoLevels[GameController.instance.currentLevel - 1].damage + GameController.instance.swordsGroup[GameController.instance.selectedWeapon].weaponDamage) * 0.7f);
        if (!isDiedMonster())
        {
            // The stun effect is created once as a child and reactivated on later stuns.
            if (magieAmeteala == null)
            {
                magieAmeteala = Instantiate(magieAmetire, transform);
            }
            else
            {
                magieAmeteala.SetActive(true);
            }
            // A new stun replaces the remaining time rather than adding to it.
            secundeAmetit = secunde;
            // Stun damage always shows as a critical hit.
            Hit(ametireVal, true);
        }
    }

    public void SkeletonHitBySwordAudio()
    {
        // Random.Range with integer bounds returns 0 or 1 here, so only the first two clips are
        // ever chosen.
        audioSource.PlayOneShot(audioClip[UnityEngine.Random.Range(0, 2)]);
    }
}
