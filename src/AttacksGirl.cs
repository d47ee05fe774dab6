/*
 * Holds the attack and skill actions of a player character. One group of public methods sets or
 * clears Animator bool parameters and plays sounds. Another spawns effect prefabs at marker
 * objects and recolors them through the RFX4 helpers. The damage methods scan every object tagged
 * "Enemy" within a radius. Each hits the first living monster type it finds, or a portal or gem,
 * with a random roll between 65% and 100% of a value built from the GameController's level damage,
 * weapon damage and attack bonus. The Skill methods gate actions on a shared cooldown list and
 * then hand off to an AdapterAttacks reference. That reference must be supplied through
 * setAdapterAttacksRef before Skill0 to Skill2 are called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class AttacksGirl : MonoBehaviour
{

    Animator m_Animator;

    /// <summary>
    /// Skill is a class, since the Skill methods assign to a field through the list indexer.
    /// Resetting a cooldown here changes the same Skill objects that SkillCooldownImages holds.
    /// </summary>
    List<Skill> skills;

    [SerializeField]
    private AudioSource audio;
    [SerializeField]
    private AudioClip attack1;
    [SerializeField]
    private AudioClip attack2;
    [SerializeField]
    private AudioClip attack3;
    [SerializeField]
    private AudioClip footStep;

    [SerializeField]
    private AudioClip magicAttack1clip;

    [SerializeField]
    private AudioClip[] comboAudio;

    [SerializeField]
    private Object magie1;
    [SerializeField]
    private Object magie2;
    [SerializeField]
    private Object magie3;

    [SerializeField]
    private Object magicAttack1;
    [SerializeField]
    private GameObject[] realisticEffects;
    [SerializeField]
    private GameObject pozitionInvocareAsteroid;
    [SerializeField]
    private GameObject weaponsTag;
    [SerializeField]
    private GameObject secondCamera;


    private AdapterAttacks adapterAttacks;

    #region realistic effects in game

    /// <summary>
    /// Hue in degrees. ChangeColor divides it by 360, so the default 1 becomes about 0.0028 and 180
    /// becomes 0.5.
    /// </summary>
    private float realisticEffectsColor = 1f;


    #endregion

    private void Awake()
    {
        m_Animator = GetComponent<Animator>();


        takeSkills();


    }

    public void setAdapterAttacksRef(AdapterAttacks ad)
    {
        adapterAttacks = ad;
    }

    public void ActiveazaSecondCamera()
    {
        secondCamera.SetActive(true);
    }


    /// <summary>
    /// This is a lazy lookup that runs only while skills is null. It finds the object named
    /// "Skills" and searches it and its parents for SkillCooldownImages. Every Skill method calls
    /// it, so later calls cost only the null check.
    /// </summary>
    private void takeSkills()
    {
        if (skills == null)
        {
            SkillCooldownImages mySkills = GameObject.Find("Skills").GetComponentInParent<SkillCooldownImages>();
            skills = mySkills.skills;
        }
    }

    public void Attack2Play()
    {

    }

    ///level 3 - skills
    public void Attack4Play()
    {
        // Each AttackNPlay sets a bool that the matching AttackNStop clears. Attack1 and Attack3
        // are cleared here but set elsewhere.
        m_Animator.SetBool("Attack4", true);
    }
    public void Attack5Play()
    {
        m_Animator.SetBool("Attack5", true);
    }
    public void Attack6Play()
    {
        m_Animator.SetBool("Attack6", true);
    }
    public void Attack7Play()
    {
        m_Animator.SetBool("Attack7", true);
    }
    public void Attack8Play()
    {
        m_Animator.SetBool("Attack8", true);
    }

    //level 1
    public void Attack1Stop()
    {
        m_Animator.SetBool("Attack1", false);

    }

    public void Attack3Stop()
    {
        m_Animator.SetBool("Attack3", false);

    }
    public void Attack4Stop()
    {
        m_Animator.SetBool("Attack4", false);

    }
    public void Attack5Stop()
    {
        m_Animator.SetBool("Attack5", false);

    }
    public void Attack6Stop()
    {
        m_Animator.SetBool("Attack6", false);
    }
    public void Attack7Stop()
    {
        m_Animator.SetBool("Attack7", false);
    }
    public void Attack8Stop()
    {
        m_Animator.SetBool("Attack8", false);
    }

    public void MagicAttack1Stop()
    {
        m_Animator.SetBool("MagicAttack1", false);

    }

    public void AudioAttack1Play()
    {
        audio.PlayOneShot(attack1);

    }

    public void AudioAttack2Play()
    {
        audio.PlayOneShot(attack2);
    }

    public void AudioAttack3Play()
    {
        audio.PlayOneShot(attack3);
    }

    public void AudioFootStep()
    {
        audio.PlayOneShot(footStep);
    }

    /// <summary>
    /// The effect spawns below the weapon marker: 0.2 units below normally, or 0.5 units when the
    /// player is "girl". For example, a marker at y = 1.5 with the girl player gives y = 1.0.
    /// </summary>
    public void InstantiateRealisticEffect0()
    {
        float offset = 0.2f;
        if (GameController.instance.player.Equals("girl"))
        {
            offset = 0.5f;
        }

        Vector3 newPosition = new Vector3(weaponsTag.transform.position.x, weaponsTag.transform.position.y - offset, weaponsTag.transform.position.z);

        GameObject currentInstance = Instantiate(realisticEffects[0], newPosition,
                                Quaternion.identity);

        ChangeColor(currentInstance, realisticEffectsColor);
    }

    public void InvocareAsteroid()
    {
        // Uses realisticEffects[1], spawned 0.2 units below the summon marker. InvocareDragon uses
        // slot 2 at the marker itself.
        Vector3 newPosition = new Vector3(pozitionInvocareAsteroid.transform.position.x, pozitionInvocareAsteroid.transform.position.y - 0.2f, pozitionInvocareAsteroid.transform.position.z);

        GameObject currentInstance = Instantiate(realisticEffects[1], newPosition,
                                Quaternion.identity);

        ChangeColor(currentInstance, realisticEffectsColor);
    }
    public void InvocareDragon()
    {
        Vector3 newPosition = new Vector3(pozitionInvocareAsteroid.transform.position.x, pozitionInvocareAsteroid.transform.position.y, pozitionInvocareAsteroid.transform.position.z);

        GameObject currentInstance = Instantiate(realisticEffects[2], newPosition,
                                Quaternion.identity);

        ChangeColor(currentInstance, realisticEffectsColor);
    }

    public void InstantiateMagie3()
    {
        Vector3 newPosition = new Vector3(weaponsTag.transform.position.x, weaponsTag.transform.position.y - 0.2f, weaponsTag.transform.position.z);

        Instantiate(magie3, newPosition, Quaternion.identity);
    }
    public void InstantiateMagie1()
    {
        Instantiate(magie1, transform.position, Quaternion.identity);
    }

    public void InstantiateMagicAttack1()
    {
        SkeletonController skeleton = null;
        KnockbackSkeleton knock = null;
        OrkController ork = null;
        GargoyleScript gargoyle = null;
        HellHoundController hellhound = null;
        Taurean taurean = null;
        PortalController portal = null;
        GemsAttackPlayer gem;

        // The effect is parented to this character, so it moves with it.
        Instantiate(magicAttack1, transform);
        // The index uses currentLevel - 1, so levels count from 1. For example, level damage 20,
        // weapon damage 10 and a bonus of 5 give 35. The floor is (int)(35 * 0.65) = 22, and
        // Random.Range with int arguments excludes the maximum, so the roll is 22 to 34.
        int damageDelt = (int)(GameController.instance.infoLevels[GameController.instance.currentLevel - 1].damage +
            GameController.instance.swordsGroup[GameController.instance.selectedWeapon].weaponDamage + GameController.instance.increaseAttackValue);

        int defaultDamageDelt = (int)(damageDelt * 0.65f);

        int finalDamageDelt = Random.Range(defaultDamageDelt, damageDelt);
        GameObject[] gos;
        gos = GameObject.FindGameObjectsWithTag("Enemy");

        if (gos != null && gos.Length > 0)
        {
            foreach (GameObject go in gos)
            {
                float dist = Vector3.Distance(transform.position, go.transform.position);
                // Only enemies within 3.5 world units are affected.
                if (dist <= 3.5)
                {
                    // Component types are tried in a fixed order: skeleton, ork, gargoyle,
                    // hellhound, taurean, portal, gem. A dead monster of one type falls through to
                    // the next check. Portals and gems have no death check and are hit whenever
                    // present.
                    skeleton = go.GetComponent<SkeletonController>();
                    if (skeleton != null && !skeleton.isDiedMonster())
                    {
                        skeleton.Hit(finalDamageDelt, true);
                    }
                    else
                    {
                        ork = go.GetComponent<OrkController>();
                        if (ork != null && !ork.isDiedMonster())
                        {
                            ork.Hit(finalDamageDelt, true);
                        }
                        else
                        {
                            gargoyle = go.GetComponent<GargoyleScript>();
                            if (gargoyle != null && !gargoyle.isDiedMonster())
                            {
                                gargoyle.Hit(finalDamageDelt, true);
                            }
                            else
                            {
                                hellhound = go.GetComponent<HellHoundController>();
                                if (hellhound != null && !hellhound.isDiedMonster())
                                {
                                    hellhound.Hit(finalDamageDelt, true);
                                }
                                else
                                {
                                    taurean = go.GetComponent<Taurean>();
                                    if (taurean != null && !taurean.isDiedMonster())
                                    {
                                        taurean.Hit(finalDamageDelt, true);
                                    }
                                    else
                                    {
                                        portal = go.GetComponent<PortalController>();
                                        if (portal != null)
                                        {
                                            portal.Hit(finalDamageDelt, true);
                                        }
                                        else
                                        {
                                            gem = go.GetComponent<GemsAttackPlayer>();
                                            if (gem != null)
                                            {
                                                gem.Hit(finalDamageDelt, true);
                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }

                    // Knockback pushes the enemy 2 units along the direction from this character
                    // to it. It applies only when the enemy has KnockbackSkeleton and passes one
                    // of the living-monster checks below.
                    Vector3 dirToEnemy = go.transform.position - transform.position;
                    dirToEnemy = dirToEnemy.normalized;

                    knock = go.GetComponent<KnockbackSkeleton>();
                    if (knock != null)
                    {
                        if (skeleton != null && !skeleton.isDiedMonster())
                        {
                            knock.PushBack(dirToEnemy * 2f);
                        }
                        else if (ork != null && !ork.isDiedMonster())
                        {
                            knock.PushBack(dirToEnemy * 2f);
                        }
                        else if (gargoyle != null && !gargoyle.isDiedMonster())
                        {
                            knock.PushBack(dirToEnemy * 2f);
                        }
                        else if (hellhound != null && !hellhound.isDiedMonster())
                        {
                            knock.PushBack(dirToEnemy * 2f);
                        }
                        else if (taurean != null && !taurean.isDiedMonster())
                        {
                            knock.PushBack(dirToEnemy * 2f);
                        }
                    }
                }
            }
        }
    }

    public void AsteroidAttack()
    {
        StartCoroutine(AsteroidAttackCallRutine());
    }

    // Coroutine step 1
    IEnumerator AsteroidAttackCallRutine()
    {
        DragonAttack();

        // yield on a new YieldInstruction that waits for 1 seconds.
        yield return new WaitForSeconds(1f);
        DragonAttack();



        yield return new WaitForSeconds(0.5f);
        DragonAttack();
    }


    public void DragonAttackMagic()
    {
        StartCoroutine(DragonAttackCallRutine());
    }

    // Coroutine step 1
    IEnumerator DragonAttackCallRutine()
    {
        DragonAttack();

        yield return new WaitForSeconds(2f);
        DragonAttack();


        // yield on a new YieldInstruction that waits for 1 seconds.
        yield return new WaitForSeconds(1f);
        DragonAttack();
    }

    public void DragonAttack()
    {
        SkeletonController skeleton = null;
        OrkController ork = null;
        GargoyleScript gargoyle = null;
        HellHoundController hellhound = null;
        Taurean taurean = null;
        PortalController portal = null;

        // Base damage here is multiplied by 1.25 before the bonus is added. For example, (20 + 10)
        // * 1.25 + 5 = 42.5, which truncates to 42. The floor is 27, so the roll is 27 to 41.
        // Unlike InstantiateMagicAttack1, this spawns nothing and applies no knockback.
        int damageDelt = (int)((GameController.instance.infoLevels[GameController.instance.currentLevel - 1].damage +
            GameController.instance.swordsGroup[GameController.instance.selectedWeapon].weaponDamage) * 1.25f +
            GameController.instance.increaseAttackValue);

        int defaultDamageDelt = (int)(damageDelt * 0.65f);

        int finalDamageDelt = Random.Range(defaultDamageDelt, damageDelt);

        GameObject[] gos;
        gos = GameObject.FindGameObjectsWithTag("Enemy");

        if (gos != null && gos.Length > 0)
        {
            foreach (GameObject go in gos)
            {
                float dist = Vector3.Distance(transform.position, go.transform.position);
                if (dist <= 3.5)
                {
                    skeleton = go.GetComponent<SkeletonController>();
                    if (skeleton != null && !skeleton.isDiedMonster())
                    {
                        skeleton.Hit(finalDamageDelt, true);
                    }
                    else
                    {
                        ork = go.GetComponent<OrkController>();
                        if (ork != null && !ork.isDiedMonster())
                        {
                            ork.Hit(finalDamageDelt, true);
                        }
                        else
                        {
                            gargoyle = go.GetComponent<GargoyleScript>();
                            if (gargoyle != null && !gargoyle.isDiedMonster())
                            {
                                gargoyle.Hit(finalDamageDelt, true);
                            }
                            else
                            {
                                hellhound = go.GetComponent<HellHoundController>();
                                if (hellhound != null && !hellhound.isDiedMonster())
                                {
                                    hellhound.Hit(finalDamageDelt, true);
                                }
                                else
                                {
                                    taurean = go.GetComponent<Taurean>();
                                    if (taurean != null && !taurean.isDiedMonster())
                                    {
                                        taurean.Hit(finalDamageDelt, true);
                                    }
                                    else
                                    {
                                        portal = go.GetComponent<PortalController>();
                                        if (portal != null)
                                        {
                                            portal.Hit(finalDamageDelt, true);
                                        }
                                        else
                                        {
                                            GemsAttackPlayer gem = go.GetComponent<GemsAttackPlayer>();
                                            if (gem != null)
                                            {
                                                gem.Hit(finalDamageDelt, true);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

        }
    }

    public void AudioMagicAttack1Play()
    {
        audio.PlayOneShot(magicAttack1clip);

    }

    public void PlayC0()
    {
        audio.PlayOneShot(comboAudio[0]);
    }

    public void PlayC1()
    {
        audio.PlayOneShot(comboAudio[1]);
    }

    public void PlayC2()
    {
        audio.PlayOneShot(comboAudio[2]);
    }
    #region Skills

    /// <summary>
    /// Stuns every monster within 6 units for 4 seconds, whether or not it is dead. Portals and
    /// gems instead take a fixed, unrolled damage of (level + weapon) * 0.7 + bonus. For example,
    /// (20 + 10) * 0.7 + 5 = 26. Each continue limits the effect to one component per enemy.
    /// </summary>
    private void AmetealaPentruMonstri()
    {
        float secundeAmetire = 4f;
        GameObject[] gos;
        gos = GameObject.FindGameObjectsWithTag("Enemy");
        if (gos == null) return;

        SkeletonController skeleton;
        OrkController ork;
        GargoyleScript gargoyle;
        HellHoundController hellhound;
        Taurean taurean;
        PortalController portal;
        GemsAttackPlayer gems;

        int damageDelt = (int)((GameController.instance.infoLevels[GameController.instance.currentLevel - 1].damage +
            GameController.instance.swordsGroup[GameController.instance.selectedWeapon].weaponDamage) * 0.7f + GameController.instance.increaseAttackValue);

        foreach (GameObject go in gos)
        {
            float dist = Vector3.Distance(transform.position, go.transform.position);
            if (dist <= 6f)
            {
                skeleton = go.GetComponent<SkeletonController>();
                if (skeleton != null)
                {
                    skeleton.Ametire(secundeAmetire);
                    continue;
                }
                ork = go.GetComponent<OrkController>();
                if (ork != null)
                {
                    ork.Ametire(secundeAmetire);
                    continue;
                }
                gargoyle = go.GetComponent<GargoyleScript>();
                if (gargoyle != null)
                {
                    gargoyle.Ametire(secundeAmetire);
                    continue;
                }
                hellhound = go.GetComponent<HellHoundController>();
                if (hellhound != null)
                {
                    hellhound.Ametire(secundeAmetire);
                    continue;
                }
                taurean = go.GetComponent<Taurean>();
                if (taurean != null)
                {
                    taurean.Ametire(secundeAmetire);
                    continue;
                }
                portal = go.GetComponent<PortalController>();
                if (portal != null)
                {
                    portal.Hit(damageDelt, true);
                    continue;
                }
                gems = go.GetComponent<GemsAttackPlayer>();
                if (gems != null)
                {
                    gems.Hit(damageDelt, true);
                    continue;
                }
            }
        }

    }


    public void Skill0()
    {
        takeSkills();
        // A skill fires only once its counter has reached its cooldown. It resets the counter to
        // 0, so whatever advances curreentCoolDown must bring it back to cooldown before the next
        // use. The list needs at least as many entries as the index used.
        if (skills[0].curreentCoolDown >= skills[0].cooldown)
        {
            skills[0].curreentCoolDown = 0;
            adapterAttacks.ExploziaIntroScene();
        }
    }
	
	
    public void Skill1()
    {
        takeSkills();
        if (skills[1].curreentCoolDown >= skills[1].cooldown)
        {
            skills[1].curreentCoolDown = 0;
            adapterAttacks.StoryIntroVartejMagic();
        }
    }

    //Zdruncinarea Pamantului
    public void Skill2()
    {
        takeSkills();
        if (skills[2].curreentCoolDown >= skills[2].cooldown)
        {
            skills[2].curreentCoolDown = 0;
            adapterAttacks.ZdruncinareaIntroScene();
        }
    }

    public void Skill3()
    {
        takeSkills();
        if (skills[3].curreentCoolDown >= skills[3].cooldown)
        {
            skills[3].curreentCoolDown = 0;
        }

    }


    
    public void Skill4()
    {
        takeSkills();
        if (skills[4].curreentCoolDown >= skills[4].cooldown)
        {
            skills[4].curreentCoolDown = 0;
        }
    }

    public void Skill5()
    {
        takeSkills();
        if (skills[5].curreentCoolDown >= skills[5].cooldown)
        {
            skills[5].curreentCoolDown = 0;
        }
    }

    #endregion

    /// <summary>
    /// The hue is converted from degrees to the 0–1 range before use. The true flag also finds
    /// components on inactive children. The value is recorded on the motion and raycast components,
    /// and the instances already in their CollidedInstances lists are recolored, skipping entries
    /// that are null.
    /// </summary>
    private void ChangeColor(GameObject currentInstance, float colorHUE)
    {
        RFX4_ColorHelper.ChangeObjectColorByHUE(currentInstance, colorHUE / 360);
        RFX4_TransformMotion transformMotion = currentInstance.GetComponentInChildren<RFX4_TransformMotion>(true);
        if (transformMotion != null)
        {
            transformMotion.HUE = colorHUE / 360;

            foreach (var o in transformMotion.CollidedInstances)
            {

                if (o != null)
                {
                    RFX4_ColorHelper.ChangeObjectColorByHUE(o, colorHUE / 360);
                }
            }
        }
        RFX4_RaycastCollision raycastCollision = currentInstance.GetComponentInChildren<RFX4_RaycastCollision>(true);
        if (raycastCollision != null)
        {
            raycastCollision.HUE = colorHUE / 360;
            foreach (var o in raycastCollision.CollidedInstances)
            {
                if (o != null)
                {
                    RFX4_ColorHelper.ChangeObjectColorByHUE(o, colorHUE / 360);
                }
            }
        }
    }

    /// <summary>
    /// Only effects spawned after this call use the new hue. Effects already spawned keep their
    /// color.
    /// </summary>
    public void ChangeRealisticColor(float val)
    {
        realisticEffectsColor = val;
    }
}
