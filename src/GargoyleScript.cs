/*
 * Drives one enemy that chases and attacks. Awake caches components and starts a delay taken from
 * a child DestroyAfterTime; one SetInfo overload gives it health, attack, death experience and the
 * object to notify on death; Start finds the player and the nearest object tagged Crystal. After
 * the delay, Update runs a per-frame priority chain: stun countdown, then hit reaction, then
 * chasing and cooldown-limited attacks toward the nearer target, then a one-time death sequence.
 * Hit and Ametire lower health and show a floating damage number, while the cooldown, spawn delay
 * and death cleanup run as coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NorreNex.ArrowWaypointer;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class GargoyleScript : MonoBehaviour
{
    /// <summary>
    /// target is the one being chased. chooseTarget sets it either to enemyTarget, the
    /// Player-tagged object, or to crystalTarget, the nearest Crystal-tagged object found in Start.
    /// </summary>
    private Transform target, crystalTarget, enemyTarget;
    /// <summary>
    /// For enemyType "Spadasin" this is both the agent's stopping distance and the range within
    /// which it attacks instead of moving.
    /// </summary>
    [SerializeField]
    private float distancePlayerEnemy = 2;
    [SerializeField]
    private Transform myTransform;
    private Image healthBar;
    public GameObject CBTprefab;
    private Transform EnemyCanvas;

    private Animator anim;
    private int health, maxHealth;
    private PlayerInfomationLevel Player;
    private AudioSource audioSource;
    [SerializeField]
    private Image playerWasHitten;
    [SerializeField]
    private String enemyType;

    [SerializeField]
    private GameObject magieAmetire;

    private CapsuleCollider capsuleCollider;
    /// <summary>
    /// Attack gate: cleared when an attack starts and set again by NivelDificultateAtac after
    /// dificultateTimpValoare seconds. With the value 3, an attack can begin at most once every 3
    /// seconds.
    /// </summary>
    private bool aExpiratTimpul = true;
    private float dificultateTimpValoare = 3;
    private DestroyAfterTime timpDistrugeObiect;
    /// <summary>
    /// Stays false until WaitBeforeStart has waited the child DestroyAfterTime lifetime; Update
    /// does nothing before that.
    /// </summary>
    private bool timpStart;
    /// <summary>
    /// Set on the first frame the death branch runs, so the experience grant, spawner notification,
    /// collider shutdown and drops happen once.
    /// </summary>
    private bool monsterDied;

    /// <summary>
    /// amFostLovit is set by Hit and cleared only by amFostLovitFalse. lockAfterHit is also set by
    /// Hit but cleared 0.3 seconds after amFostLovitFalse, so chasing resumes shortly after the hit
    /// flag drops.
    /// </summary>
    private bool amFostLovit;
    private bool lockAfterHit;

    /// <summary>
    /// Remaining stun time in seconds. While it is above zero, Update only counts it down, skipping
    /// movement, attacks and death handling.
    /// </summary>
    private float secundeAmetit;
    private GameObject magieAmeteala;
    private NavMeshAgent agent;
    [SerializeField]
    private AudioClip[] audioClip;
    [SerializeField]
    private AudioClip die, attack;
    private Canvas enemyCanvasDisable;


    private int enemyAttack;

    private NorreNex.ArrowWaypointer.Waypoint waypoint;
    private PortalController portal;

    private int experientaLaMoarte = 0;
    private WaveSpawn wave;
    private GemsAttackPlayer gemsAttackPlayer;

    private void Awake()
    {
        enemyCanvasDisable = gameObject.GetComponentInChildren<Canvas>();
        myTransform = transform;
        anim = gameObject.GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();
        agent = GetComponent<NavMeshAgent>();
        timpDistrugeObiect = gameObject.GetComponentInChildren<DestroyAfterTime>();
        capsuleCollider = gameObject.GetComponent<CapsuleCollider>();
        // Needs a DestroyAfterTime on this object or its children, since its lifetime is read here
        // as the delay before Update starts acting.
        StartCoroutine(WaitBeforeStart(timpDistrugeObiect.lifetime));
       
        // The attack cooldown comes from the tuning row of the monster level being played.
        dificultateTimpValoare = GameController.instance.infoLevels[GameController.instance.levelMonstri].nivelDificultateLevel;
    }

    IEnumerator WaitBeforeStart(float val)
    {
        yield return new WaitForSeconds(val);
        timpStart = true;
        
    }
    /// <summary>
    /// Every overload sets health and maxHealth to the same value, so the health bar fraction
    /// starts at 1, and stores one spawner-side reference. None clears the others; on death they
    /// are checked in the order waypoint, wave, portal, gemsAttackPlayer, and only the first
    /// non-null one is told.
    /// </summary>
    public void SetInfo(int healthval, int attackVal, GemsAttackPlayer gap, int experientaLaMoarte)
    {
        this.health = healthval;
        this.maxHealth = healthval;
        this.enemyAttack = attackVal;
        this.gemsAttackPlayer = gap;
        this.experientaLaMoarte = experientaLaMoarte;
    }

    public void SetInfo(int healthval, int attackVal, Waypoint waypoint, int experientaLaMoarte)
    {
        this.health = healthval;
        this.maxHealth = healthval;
        this.enemyAttack = attackVal;
        this.waypoint = waypoint;
        this.experientaLaMoarte = experientaLaMoarte;
    }

    public void SetInfo(int healthval, int attackVal, WaveSpawn wave, int experientaLaMoarte)
    {
        this.health = healthval;
        this.maxHealth = healthval;
        this.enemyAttack = attackVal;
        this.experientaLaMoarte = experientaLaMoarte;
        this.wave = wave;
    }

    public void SetInfo(int healthval, int attackVal, PortalController portal, int experientaLaMoarte)
    {
        this.health = healthval;
        this.maxHealth = healthval;
        this.enemyAttack = attackVal;
        this.portal = portal;
        this.experientaLaMoarte = experientaLaMoarte;
    }

    public int GetAttackValue()
    {
        return enemyAttack;
    }

    private void chooseTarget()
    {
        // The nearer of player and crystal wins, and a tie goes to the crystal because the
        // comparison is strict. A player 4 units away and a crystal 9 away gives the player. With
        // neither present, target becomes null.
        if (enemyTarget != null && crystalTarget != null)
        {
            if (Vector3.Distance(transform.position, enemyTarget.transform.position) < Vector3.Distance(transform.position, crystalTarget.transform.position))
            {
                target = enemyTarget;
            }
            else
            {
                target = crystalTarget;
            }
        }
        else if (enemyTarget != null)
        {
            target = enemyTarget;
        }
        else
        {
            target = crystalTarget;
        }
    }

    /// <summary>
    /// Re-picks the target every 5 seconds while a crystal exists; once it is gone, Update picks
    /// again if the last choice was the crystal.
    /// </summary>
    private IEnumerator ChooseTarget()
    {
        chooseTarget();
        yield return new WaitForSeconds(5);
        // Each round starts a fresh coroutine instead of looping. The chain ends once
        // crystalTarget compares equal to null, which Unity's overloaded equality also reports for
        // a destroyed object.
        if (crystalTarget != null)
            StartCoroutine(ChooseTarget());
    }

    void Start()
    {
        try
        {
            // An exception here, such as no object tagged Player, is swallowed by the empty catch
            // and also skips the crystal search.
            enemyTarget = GameObject.FindWithTag("Player").transform;

            GameObject[] crystals = GameObject.FindGameObjectsWithTag("Crystal");

            float minDist = float.MaxValue;
            if (crystals != null && crystals.Length > 0)
                for (int i = 0; i < crystals.Length; i++)
                {
                    float dist = Vector3.Distance(crystals[i].transform.position, this.transform.position);
                    // The strict comparison keeps the first of equally near crystals.
                    if (dist < minDist)
                    {
                        minDist = dist;
                        crystalTarget = crystals[i].transform;

                    }
                }
        }
        catch (Exception e) { }
        // StartCoroutine runs ChooseTarget at once up to its first yield, so chooseTarget has
        // already set target when the next check runs.
        StartCoroutine(ChooseTarget());

        // Player is read from enemyTarget even when the chosen target is the crystal, since Update
        // checks the player's death through it.
        if (target != null)
            Player = enemyTarget.GetComponent<PlayerInfomationLevel>();

        // Child names are matched exactly; if several children share a name, the last one in
        // GetComponentsInChildren order is kept.
        if (healthBar == null)
        {
            Transform[] components = transform.GetComponentsInChildren<Transform>();

            foreach (Transform component in components)
            {
                if (component.name == "Health")
                {
                    healthBar = component.GetComponent<Image>();
                }
                if (component.name == ("EnemyCanvas"))
                {
                    EnemyCanvas = component;
                }
            }

        }

    }

    // Update is called once per frame
    private void Update()
    {
        if (timpStart)
        {
            // The spawn delay gives Start time to pick a target; a destroyed crystal target is
            // replaced at once.
            if (target == null)
                chooseTarget();
            float distance = Vector3.Distance(target.position, myTransform.position);
            // These three flags are cleared every frame and the branch below sets only the one
            // that applies, so each is true only on frames where its condition still holds.
            anim.SetBool("Attack1", false);
            anim.SetBool("Run", false);
            anim.SetBool("Damage1", false);
            // Priority runs stun first, then hit reaction, then the post-hit lock, then chase,
            // attack and death.
            if (secundeAmetit <= 0)
            {

                if (!amFostLovit)
                {
                    if (!lockAfterHit)
                    {
                        if (!Player.PlayerIsDier() && !isDiedMonster())
                        {
                            // Not turning while Attack1 plays keeps a swing aimed where it
                            // started.
                            if (!AnimatorIsPlaying("Attack1"))
                            {
                                transform.LookAt(target);
                            }
                            if (enemyType.Equals("Spadasin"))
                            {
                                if (distance > distancePlayerEnemy)
                                {
                                    if (!AnimatorIsPlaying("Attack1"))
                                    {
                                        agent.stoppingDistance = distancePlayerEnemy;
                                        agent.SetDestination(target.position);
                                        anim.SetBool("Run", true);

                                    }
                                }
                                else if (aExpiratTimpul)
                                {
                                    anim.SetBool("Attack1", true);
                                    aExpiratTimpul = false;
                                    StartCoroutine(NivelDificultateAtac(dificultateTimpValoare));
                                }
                            }
                            else if (enemyType.Equals("Arcas"))
                            {
                                // "Arcas" uses a fixed range of 3 units in place of
                                // distancePlayerEnemy and drives the Attack2 flag, which the
                                // per-frame reset above leaves alone.
                                if (distance > 3)
                                {
                                    if (!AnimatorIsPlaying("Attack2"))
                                    {
                                        agent.stoppingDistance = 3;
                                        agent.SetDestination(target.position);
                                        anim.SetBool("Run", true);
                                    }
                                }
                                else if (aExpiratTimpul)
                                {
                                    anim.SetBool("Attack2", true);
                                    aExpiratTimpul = false;
                                    StartCoroutine(NivelDificultateAtac(dificultateTimpValoare));
                                }
                            }
                        }
                        else if (isDiedMonster() && !monsterDied)
                        {
                            monsterDied = true;
                            // Integer Random.Range excludes its upper bound, so ranVal is always 1
                            // and the flag set is Died1.
                            int ranVal = UnityEngine.Random.Range(1, 2);
                            anim.SetBool("Died" + ranVal, true);
                            Player.AdaugaExperienta(experientaLaMoarte);

                            if (waypoint != null)
                                waypoint.AMuritUnMonstru();
                            else if (wave != null)
                                wave.AMuritMonstrul();
                            else if (portal != null)
                                portal.AMuritMonstrul();
                            else if (gemsAttackPlayer != null)
                                gemsAttackPlayer.AMuritMonstrul();

                            // With a CapsuleCollider, only that one is turned off; otherwise every
                            // BoxCollider on this object and its children is.
                            if (capsuleCollider != null)
                            {
                                capsuleCollider.enabled = false;
                            }
                            else
                            {
                                BoxCollider[] bc = this.GetComponentsInChildren<BoxCollider>();
                                if (bc != null)
                                {
                                    for (int i = 0; i < bc.Length; i++)
                                    {
                                        bc[i].enabled = false;
                                    }

                                }
                            }

                            // Both coroutines start on the same frame. The death effect spawns
                            // after 3 seconds at the body's position at that time, and the object
                            // is destroyed after 4.
                            StartCoroutine(DistroyObject());
                            StartCoroutine(DistroyObjectInvokeGhost());

                        }
                        else if (Player.PlayerIsDier())
                        {
                            // Once the player has died, a stopping distance of 30 keeps the agent
                            // from closing in; its last destination is left as it was.
                            agent.stoppingDistance = 30;

                        }

                    }

                }
                else
                {
                    if (!AnimatorIsPlaying("DS_onehand_damage_A") &&
                                !AnimatorIsPlaying("DS_onehand_damage_B") &&
                                !AnimatorIsPlaying("DS_onehand_damage_C") &&
                                !AnimatorIsPlaying("Attack1"))
                    {//daca nu se ametizeaza skeletonul
                        // With the same exclusive bound, ranVal is 1, so this sets Damage1. The
                        // reset above clears it each frame, and this sets it again while none of
                        // the listed states plays.
                        int ranVal = UnityEngine.Random.Range(1, 2);
                        anim.SetBool("Damage" + ranVal, true);
                    }
                }
            }
            else
            {
                // The countdown uses scaled Time.deltaTime. When it reaches zero the stun effect
                // is hidden, and the next frame resumes the normal chain.
                secundeAmetit -= Time.deltaTime;
                if (secundeAmetit <= 0)
                {
                    magieAmeteala.SetActive(false);
                }
            }
        }
    }


    /// <summary>
    /// The hit flag drops at once, but lockAfterHit waits 0.3 seconds, during which Update neither
    /// chases nor attacks.
    /// </summary>
    public void amFostLovitFalse()
    {
        amFostLovit = false;
        StartCoroutine(WaitAfterGettingHit(0.3f));
    }

    private IEnumerator NivelDificultateAtac(float timp)
    {
        // The realtime wait ignores Time.timeScale, unlike the scaled WaitForSeconds used
        // elsewhere here, so the cooldown runs out even while time is slowed or paused.
        yield return new WaitForSecondsRealtime(timp);
        aExpiratTimpul = true;
    }

    private IEnumerator DistroyObject()
    {
        // ranVal is 0 to 100 inclusive, and one roll decides both coins and potion. With a coin
        // rate of 30: rolls 0 to 20 drop three coins, 21 to 25 drop two, 26 to 30 drop one, and 31
        // and up drop none. Each extra coin is shifted by one unit in x, then z, and the potion
        // goes at the last shifted spot.
        int ranVal = UnityEngine.Random.Range(0, 101);

        Vector3 v = this.transform.position;
        if (ranVal <= GameController.instance.GetRateCoins() - 10)//->coin coeficient
        {
            Instantiate(GameController.instance.coinPrefab, v, Quaternion.identity);
            v.x++;
            Instantiate(GameController.instance.coinPrefab, v, Quaternion.identity);
            v.z++;
            Instantiate(GameController.instance.coinPrefab, v, Quaternion.identity);

        }
        else if (ranVal <= GameController.instance.GetRateCoins() - 5)
        {
            Instantiate(GameController.instance.coinPrefab, v, Quaternion.identity);
            v.x++;
            Instantiate(GameController.instance.coinPrefab, v, Quaternion.identity);
        }
        else if (ranVal <= GameController.instance.GetRateCoins())
        {

            Instantiate(GameController.instance.coinPrefab, v, Quaternion.identity);
        }

        if (ranVal <=GameController.instance.GetRatBottleOfLife())
        {
            // A potion needs fewer than 5 held plus a combined count under 6. With countRedPotions
            // 3 and licoriInstantiate 2 the sum is 5, so one spawns and licoriInstantiate becomes
            // 3, and the next such roll fails.
            if (GameController.instance.countRedPotions < 5 && GameController.instance.licoriInstantiate + GameController.instance.countRedPotions < 6 )
            {
                Instantiate(GameController.instance.bottleOfLifePrefab, v, Quaternion.identity);
                GameController.instance.licoriInstantiate++;
            }
        }

        yield return new WaitForSeconds(4f);
        Destroy(this.gameObject);
    }

    private IEnumerator DistroyObjectInvokeGhost()
    {
        yield return new WaitForSeconds(3f);
        Vector3 v = transform.position;
        Instantiate(GameController.instance.effectDied, v, Quaternion.identity);
    }

    /// <summary>
    /// Checks only layer 0's current state by name; during a transition, that is the state being
    /// left.
    /// </summary>
    private bool AnimatorIsPlaying(string stateName)
    {
        return anim.GetCurrentAnimatorStateInfo(0).IsName(stateName);
    }

    private bool AnimatiaArulat()
    {
        // Compares normalizedTime, which counts completed loops, with two thirds of the state's
        // length in seconds; for a 1.5 second state the threshold is 1.0.
        return anim.GetCurrentAnimatorStateInfo(0).length * 2 / 3 < anim.GetCurrentAnimatorStateInfo(0).normalizedTime;
    }

    /// <summary>
    /// The flags and stopping distance change even on a dead enemy; only the health loss and popup
    /// are skipped then. With maxHealth 50, health 50 and damage 15, fillAmount becomes 0.7. A
    /// missing healthBar is absorbed by the try.
    /// </summary>
    public void Hit(int damage, bool isCrit)
    {
        amFostLovit = true;
        lockAfterHit = true;
        agent.stoppingDistance = 10;
        if (!isDiedMonster())
        {
            health -= damage;
            try { healthBar.fillAmount = (float)health / maxHealth; } catch (Exception e) { }
            // One popup is made per hit, with the Hit or Crit trigger.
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
    /// SetParent keeps world position by default, so the prefab's local position, scale and
    /// rotation are copied after parenting. The popup prefers a direct child named EnemyCanvas,
    /// falls back to the one cached in Start, and is destroyed after 2 seconds.
    /// </summary>
    private GameObject InitCBT(string text)
    {
        GameObject spawn = Instantiate(CBTprefab);
        RectTransform rectTransform = spawn.GetComponent<RectTransform>();
        spawn.transform.SetParent(transform.Find("EnemyCanvas") ?? EnemyCanvas);


        rectTransform.transform.localPosition = CBTprefab.transform.localPosition;
        rectTransform.transform.localScale = CBTprefab.transform.localScale;
        rectTransform.transform.localRotation = CBTprefab.transform.localRotation;

        spawn.GetComponent<Text>().text = text;
        Destroy(spawn.gameObject, 2f);
        return spawn;
    }

    public bool isDiedMonster()
    {
        // At or below zero: an enemy left on exactly 0 health is dead.
        if (health <= 0)
        {
            // Each call on a dead enemy disables the child Canvas found in Awake, and Update calls
            // this every frame.
            enemyCanvasDisable.enabled = false;
            return true;
        }
        else
            return false;

    }

    public void PlayHitSword()
    {
        // Play restarts the AudioSource's assigned clip, cutting off an earlier play of it, unlike
        // the PlayOneShot calls below.
        audioSource.Play();
    }


    private IEnumerator WaitAfterGettingHit(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        lockAfterHit = false;
    }

    public void Ametire(float secunde)
    {
        // Damage is (level damage plus weapon damage) times 0.70, truncated, so 20 and 30 give 35.
        // Index currentLevel - 1 needs currentLevel of at least 1, and the value is computed
        // before the death check.
        int ametireVal = (int)(((GameController.instance.infoLevels[GameController.instance.currentLevel - 1].damage + GameController.instance.swordsGroup[GameController.instance.selectedWeapon].weaponDamage) * 0.70f));
        if (!isDiedMonster())
        {
            if (magieAmeteala == null)
            {
                magieAmeteala = Instantiate(magieAmetire, transform);
            }
            else
            {
                magieAmeteala.SetActive(true);
            }
            // A new stun replaces any remaining time rather than adding to it; the effect object
            // is made once as a child and then reused.
            secundeAmetit = secunde;
            Hit(ametireVal, true);
        }
    }

    public void SkeletonHitBySwordAudio()
    {
        // The random index is 0 or 1, so audioClip needs at least two clips, and later entries are
        // never chosen.
        audioSource.PlayOneShot(audioClip[UnityEngine.Random.Range(0, 2)]);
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
