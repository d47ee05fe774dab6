/*
 * Drives one enemy: Awake caches components and waits out the lifetime of a child
 * DestroyAfterTime, and a spawner then calls a SetInfo overload to give it health, attack,
 * experience and either a waypoint or a wave. Update runs only after that wait: it chases the
 * player with the NavMeshAgent and attacks on a cooldown ("Spadasin" at 2 units, "Arcas" at 3),
 * and is paused by a stun (Ametire) or a hit (Hit, ended by amFostLovitFalse). When health reaches
 * 0 or below, Update grants experience and notifies the waypoint or wave, then DistroyObject drops
 * loot and destroys the object.
 */
using System.Collections;
using NorreNex;
using UnityEngine;
using UnityEngine.UI;

public class OrkController : MonoBehaviour
{
    /// <summary>
    /// Found by the "Player" tag in Start; Update reads its position every frame once timpStart is
    /// true.
    /// </summary>
    Transform target;
    [SerializeField]
    Transform myTransform;
    /// <summary>
    /// Not serialized, so it is still null in Start and is found there as the child named "Health".
    /// </summary>
    Image healthBar = null;
    public GameObject CBTprefab;
    /// <summary>
    /// Fallback parent for the floating damage text when no direct child named "EnemyCanvas" is
    /// found.
    /// </summary>
    Transform EnemyCanvas = null;
    Animator anim;
    /// <summary>
    /// health at or below 0 means dead; both health and maxHealth come from SetInfo.
    /// </summary>
    int health;
    int maxHealth;
    PlayerInfomationLevel Player;
    private AudioSource audioSource;
    [SerializeField]
    private Image playerWasHitten;
    [SerializeField]
    private string enemyType;
    [SerializeField]
    private GameObject magieAmetire;
    private CapsuleCollider capsuleCollider;
    private DestroyAfterTime timpDistrugeObiect;
    /// <summary>
    /// Stays false until WaitBeforeStart finishes, so Update does nothing before then.
    /// </summary>
    private bool timpStart=false;
    /// <summary>
    /// Ensures the death branch in Update runs only once.
    /// </summary>
    private bool monsterDied=false;
    /// <summary>
    /// True when the attack cooldown has elapsed; starting an attack sets it false until
    /// NivelDificultateAtac resets it.
    /// </summary>
    private bool aExpiratTimpul = true;
    private float dificultateTimpValoare = 3f;
    /// <summary>
    /// Set by Hit and cleared by amFostLovitFalse; while true, Update only plays the damage
    /// animation.
    /// </summary>
    private bool amFostLovit=false;
    /// <summary>
    /// Keeps the enemy idle for 0.3 seconds after amFostLovitFalse, until WaitAfterGettingHit
    /// clears it.
    /// </summary>
    private bool lockAfterHit;
    /// <summary>
    /// Remaining stun time in seconds; while above 0, Update only counts it down.
    /// </summary>
    private float secundeAmetit;
    /// <summary>
    /// Stun effect, created once by Ametire and then reused by switching it on and off.
    /// </summary>
    private GameObject magieAmeteala;
    private UnityEngine.AI.NavMeshAgent agent;
    [SerializeField]
    private AudioClip[] audioClip;
    [SerializeField]
    private AudioClip die;
    [SerializeField]
    private AudioClip attack;
    private Canvas enemyCanvasDisable;
    private int enemyAttack;
    /// <summary>
    /// Only one of waypoint and wave is set, depending on which SetInfo overload was called; on
    /// death the waypoint is checked first.
    /// </summary>
    private NorreNex.ArrowWaypointer.Waypoint waypoint;
    private int experientaLaMoarte;
    private WaveSpawn wave;

    private void Awake()
    {
        enemyCanvasDisable = gameObject.GetComponentInChildren<Canvas>();
        myTransform = transform;
        anim = gameObject.GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        timpDistrugeObiect = gameObject.GetComponentInChildren<DestroyAfterTime>();
        capsuleCollider = gameObject.GetComponent<CapsuleCollider>();
        // Needs a DestroyAfterTime on this object or a child; its lifetime is the delay before the
        // AI starts.
        StartCoroutine(WaitBeforeStart(timpDistrugeObiect.lifetime));
        // The attack cooldown comes from the entry of the monster level being played.
        dificultateTimpValoare = GameController.instance.infoLevels[GameController.instance.levelMonstri].nivelDificultateLevel;

    }

    IEnumerator WaitBeforeStart(float val)
    {
        yield return new WaitForSeconds(val);    
         timpStart=true;
    }

    /// <summary>
    /// health and maxHealth start equal, so the health bar starts full.
    /// </summary>
    public void SetInfo(int healthval,int attackVal,NorreNex.ArrowWaypointer.Waypoint waypoint,int experientaLaMoarte)
    {
        health = healthval;
        maxHealth = healthval;
        enemyAttack = attackVal;
        this.waypoint = waypoint;
        this.experientaLaMoarte=experientaLaMoarte;
    }
    public void SetInfo(int healthval,int attackVal,WaveSpawn wave,int experientaLaMoarte)
    {
        health = healthval;
        maxHealth = healthval;
        enemyAttack = attackVal;
        this.experientaLaMoarte=experientaLaMoarte;
        this.wave = wave;
    }
    public int GetAttackValue()
    {
        return enemyAttack;
    }
    void Start()
    {

       target = GameObject.FindWithTag("Player").transform;
        if (target != null)
        {
            Player = target.GetComponent<PlayerInfomationLevel>();
        }
        if (healthBar == null)
        {
            // GetComponentsInChildren includes this object; if several children share a name, the
            // last match wins.
            Transform[] transforms = transform.GetComponentsInChildren<Transform>();
            foreach (Transform item in transforms)
            {
                if (item.name == "Health")
                {
                    healthBar = item.GetComponent<UnityEngine.UI.Image>();
                }
                if(item.name=="EnemyCanvas")
                {
                    EnemyCanvas = item;
                }
            }
        }
    }

    void Update()
    {
        if (timpStart)
        {
            float distance = Vector3.Distance(target.position, myTransform.position);
            // All four bools are cleared every frame, so Run stays true only while a chase branch
            // sets it again, and an attack bool is true only in the frame the attack starts.
            anim.SetBool("Attack1", false);
            anim.SetBool("Attack2", false);
            anim.SetBool("Run", false);
            anim.SetBool("Damage1", false);
            if (secundeAmetit <= 0)
            {
                if (!amFostLovit)
                {
                    if (!lockAfterHit)
                    {
                        if (!Player.PlayerIsDier() && !isDiedMonster())
                        {
                            transform.LookAt(target);
                            // Exact string match: any other enemyType neither moves nor attacks.
                            if (enemyType.Equals("Spadasin"))
                            {
                                if (distance > 2)
                                {
                                    // Does not start running while one of the three attack states
                                    // is current, so running does not cut an attack short.
                                    if (!AnimatorIsPlaying("Attack1") && !AnimatorIsPlaying("Attack11") && !AnimatorIsPlaying("Attack111"))
                                    {
                                        // Puts stoppingDistance back to 2 after Hit widened it to
                                        // 10.
                                        agent.stoppingDistance = 2f;
                                        agent.SetDestination(target.position);
                                        anim.SetBool("Run", true);
                                    }
                                }
                                else
                                {
                                    // Example: with dificultateTimpValoare 3, Attack1 is set once,
                                    // and no new attack starts for 3 real seconds even if the
                                    // player stays in range.
                                    if (aExpiratTimpul)
                                    {
                                        anim.SetBool("Attack1", true);
                                        aExpiratTimpul = false;
                                        StartCoroutine(NivelDificultateAtac(dificultateTimpValoare));
                                    }
                                }
                            }
                            else
                                if (enemyType.Equals("Arcas"))
                            {
                                // The archer keeps a 3-unit range, where the swordsman keeps 2.
                                if (distance > 3)
                                {
                                    if (!AnimatorIsPlaying("Attack2"))
                                    {
                                        agent.stoppingDistance = 3f;
                                        agent.SetDestination(target.position);
                                        anim.SetBool("Run", true);
                                    }
                                }
                                else
                                {
                                    if (aExpiratTimpul)
                                    {
                                        anim.SetBool("Attack2", true);
                                        aExpiratTimpul = false;
                                        StartCoroutine(NivelDificultateAtac(dificultateTimpValoare));
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (isDiedMonster() && !monsterDied)
                            {
                                monsterDied = true;
                                // The integer Random.Range excludes its maximum, so this picks
                                // "Died1" or "Died2".
                                int rand = Random.Range(1, 3);
                                anim.SetBool("Died" + rand, true);
                                Player.AdaugaExperienta(experientaLaMoarte);
                                if(waypoint!=null)
                                {
                                    waypoint.AMuritUnMonstru();
                                }else
                                if(wave!=null)
                                {
                                    wave.AMuritMonstrul();
                                }
                                // Disabling the collider removes the corpse from physics contacts
                                // while the death animation plays.
                                capsuleCollider.enabled = false;
                                // The ghost effect appears at 3 seconds, before the object is
                                // destroyed at 4.
                                StartCoroutine(DistroyObject());
                                StartCoroutine(DistroyObjectInvokeGhost());
                            }
                            else if(Player.PlayerIsDier())
                            {
                                 agent.stoppingDistance = 30f;
                            }
                        }
                    }
                }
                else if (!AnimatorIsPlaying("DS_onehand_damage_A") && !AnimatorIsPlaying("DS_onehand_damage_B") && !AnimatorIsPlaying("DS_onehand_damage_C") && !AnimatorIsPlaying("Attack1"))
                {
                    anim.SetBool("Damage1", true);
                }
            }
            else
            {
                // When the timer reaches 0 the stun effect is hidden, and the normal AI resumes on
                // the next frame.
                secundeAmetit -= Time.deltaTime;
                if (secundeAmetit <= 0)
                {

                    magieAmeteala.SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Ends the hit stagger; lockAfterHit stays set for another 0.3 seconds.
    /// </summary>
    public void amFostLovitFalse()
    {
        amFostLovit = false;
        StartCoroutine(WaitAfterGettingHit(0.3f));

    }
    IEnumerator NivelDificultateAtac(float timp)
    {
        // Realtime wait, so this cooldown ignores Time.timeScale, unlike the other waits here.
        yield return new WaitForSecondsRealtime(timp);
        aExpiratTimpul = true;
    }
    IEnumerator DistroyObject()
    {
        // One roll from 0 to 100 decides both coins and potion. Example with a coin rate of 30: a
        // roll of 0–20 drops three coins, 21–25 two, 26–30 one, and above 30 none.
        int ranVal = Random.Range(0, 101);
        Vector3 v = transform.position;
        if (ranVal <= GameController.instance.GetRateCoins() - 10)
        {

            Instantiate(GameController.instance.coinPrefab, v, Quaternion.identity);
            v.x = v.x + 1;
            Instantiate(GameController.instance.coinPrefab, v, Quaternion.identity);
            v.z = v.z + 1;
            Instantiate(GameController.instance.coinPrefab, v, Quaternion.identity);
        }
        else
        {
            if (ranVal <= GameController.instance.GetRateCoins() - 5)
            {

                Instantiate(GameController.instance.coinPrefab, v, Quaternion.identity);
                v.x = v.x + 1;
                Instantiate(GameController.instance.coinPrefab, v, Quaternion.identity);
            }
            else
            {
                if (ranVal <= GameController.instance.GetRateCoins())
                {
                    Instantiate(GameController.instance.coinPrefab, v, Quaternion.identity);
                }
            }
        }
        // The potion also needs fewer than 5 red potions and fewer than 6 potions counted with
        // those already created; it spawns at v, which the coin drops may have shifted.
        if (ranVal <= GameController.instance.GetRatBottleOfLife() && GameController.instance.countRedPotions < 5 && GameController.instance.licoriInstantiate + GameController.instance.countRedPotions < 6)
        {
            Instantiate(GameController.instance.bottleOfLifePrefab, v, Quaternion.identity);
            GameController.instance.licoriInstantiate++;
        }

        yield return new WaitForSeconds(4f);
        Destroy(gameObject);
    }
    IEnumerator  DistroyObjectInvokeGhost()
    {
        yield return new WaitForSeconds(3f);
        Vector3 v = transform.position;
        Instantiate(GameController.instance.effectDied, v, Quaternion.identity);
    }
    /// <summary>
    /// Checks only the current state on animator layer 0.
    /// </summary>
    bool AnimatorIsPlaying(string stateName)
    {
        return anim.GetCurrentAnimatorStateInfo(0).IsName(stateName);
    }
    bool AnimatiaArulat()
    {
        return anim.GetCurrentAnimatorStateInfo(0).length * 2 / 3 < anim.GetCurrentAnimatorStateInfo(0).normalizedTime;
    }
    /// <summary>
    /// Damage is applied only while health is above 0; at exactly 0 the enemy is already dead.
    /// </summary>
    public void Hit(int damage, bool isCrit)
    {
        // These flags and the wider stoppingDistance are set even when the enemy is already dead.
        amFostLovit = true;
        lockAfterHit = true;
        agent.stoppingDistance = 10f;
        if (!isDiedMonster())
        {
            health -= damage;
            // Example: 40 health of 100 gives a fill of 0.4.
            healthBar.fillAmount = (float)health / maxHealth;

            // Each hit creates one floating number, with the Hit or Crit trigger.
            if (!isCrit)
            {
                InitCBT(damage.ToString()).GetComponent<Animator>().SetTrigger("Hit");
            } else
            {
                InitCBT(damage.ToString()).GetComponent<Animator>().SetTrigger("Crit");
            }
        }
    }
    private GameObject InitCBT(string text)
    {
        GameObject cbt = Instantiate(CBTprefab);

        RectTransform rectTransform = cbt.GetComponent<RectTransform>();

        // SetParent keeps world position by default, so the local position, scale and rotation are
        // copied from the prefab next.
        cbt.transform.SetParent(transform.Find("EnemyCanvas") ?? EnemyCanvas);

        rectTransform.transform.localPosition = CBTprefab.transform.localPosition;
        rectTransform.transform.localScale = CBTprefab.transform.localScale;
        rectTransform.transform.localRotation = CBTprefab.transform.localRotation;

        cbt.GetComponent<Text>().text = text;

        // Each floating number removes itself after 2 seconds.
        Destroy(cbt.gameObject, 2f);

        return cbt;
    }
    public bool isDiedMonster()
    {
        if (health <= 0)
        {
            // Side effect: Update calls this every frame, so the enemy canvas is hidden as soon as
            // health reaches 0 or below.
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
        // Stun damage is 70% of the current level's damage plus the selected weapon's damage,
        // truncated; for example 20 + 30 = 50 gives 35.
        int ametireVal = (int)((GameController.instance.infoLevels[GameController.instance.currentLevel - 1].damage + GameController.instance.swordsGroup[GameController.instance.selectedWeapon].weaponDamage) * 0.7f);
        if (!isDiedMonster())
        {
            if (magieAmeteala == null)
            {
                // Parented to this enemy, so it is destroyed along with the enemy.
                magieAmeteala = Instantiate(magieAmetire, transform);
            }
            else
            {
                magieAmeteala.SetActive(true);
            }
            secundeAmetit = secunde;
            // A stun always shows its damage with the Crit trigger.
            Hit(ametireVal, true);
        }
    }

    public void SkeletonHitBySwordAudio()
    {
        // The range 0 to 2 excludes 2, so only the first two clips are used and the array needs at
        // least two.
        audioSource.PlayOneShot(audioClip[Random.Range(0,2)]);
    }

    public void DieAudioPlay()
    {
        audioSource.PlayOneShot(die);
    }
    public void AttackAudioPlay()
    {
        audioSource.PlayOneShot(attack);
    }

}
