/*
 * Tracks the player's health, experience and level for the current scene, and keeps the on-screen
 * bars and texts in step with them. Awake reads the starting level, health and experience from
 * GameController and finds the HUD elements by name. Damage, potion use, revival and experience
 * all change the stored values and then call ActualizeazaValoriViataInGUI, which redraws the HUD
 * and also recomputes lifeProcent from current and maximum health. Death is set when lifeProcent
 * reaches zero, and it blocks further damage, healing, experience and most sounds until Rerive
 * clears it. Timed power-ups show a sphere around the player for a given number of seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerInfomationLevel : MonoBehaviour
{
    /// <summary>
    /// Level shown on the HUD, and also the index into vectorExperientaNivele for the experience
    /// needed to reach the next level.
    /// </summary>
    private int levelPlayerValoare;
    private int valoareViataCurenta;
    private int valoareViatamaxima;
    private int valoareExperientaCurenta;
    private int valoareExperientaMaxima;

    [SerializeField]
    private GameObject invincibleSphere, increaseAttackSphere, increaseDefenceSphere;
    [SerializeField]
    private Image imgLife;
    [SerializeField]
    private bool invincible;
    [SerializeField]
    private int minHit, maxHit;
    [SerializeField]
    private AudioSource audioSource;
    [SerializeField]
    private AudioClip win;
    [SerializeField]
    private AudioClip[] playerLovit;
    [SerializeField]
    private AudioClip die, footstep1, footstep2, footstep3, footstep4;
    [SerializeField]
    private AudioClip levelUpAudio;
    [SerializeField]
    private GameObject CBT;
    [SerializeField]
    private GameObject CBTlocation;
    [SerializeField]
    private SpheresAudio sphereAudioScript;

    private Scene scene;
    private bool isDied;
    private Animator anim;
    /// <summary>
    /// Fraction of health left, from 0 to 1. ActualizeazaValoriViataInGUI resets it to current
    /// divided by maximum health, and every death check reads it.
    /// </summary>
    private float lifeProcent = 1.0f;
    private float experientaProcent = 1.0f;
    private Text sticleViataTxt;
    private Text levelPlayerTxt;
    private Text valoareViataMaximaText; 
    private Text valoareViataCurentaText;
    private Image experientaPlayerLevelImg; //imagineBarExperienta
    private int[] vectorExperientaNivele;
    private bool amTrimis;
    private bool amFacutPlayLaDiedAnimation;
    private AdapterAttacks adapterAttacks;
    /// <summary>
    /// True for the 1.5 seconds after Rerive. During that time playerIsDied does nothing and
    /// PlayerIsDier reports the player as dead.
    /// </summary>
    private bool isRerive = false;

    private AudioSource adaugaViataAudio;
    [SerializeField]
    private GameObject AdaugaViataEfect, LevelUpEffect;
    private GameObject player;

    private SpawnMonster spawnMonster;
    private STORYIntroAdapter storyIntroAdapter;
    private Button ButtonDeViata;

    private void Awake()
    {
        scene = SceneManager.GetActiveScene();
        if (scene.name.Equals("STORYIntro"))
        {
            storyIntroAdapter = FindObjectOfType<STORYIntroAdapter>();
        }
            adapterAttacks = FindObjectOfType<AdapterAttacks>();

        levelPlayerValoare = GameController.instance.currentLevel;
        vectorExperientaNivele = GameController.instance.vectorExperientaNivele;
        imgLife = GameObject.Find("BaraViataPlayer").GetComponent<Image>();
        sticleViataTxt = GameObject.Find("SticleViataText").GetComponent<Text>();
        levelPlayerTxt = GameObject.Find("LevelPlayerText").GetComponent<Text>();
        valoareViataMaximaText = GameObject.Find("ValoareViataMaximaText").GetComponent<Text>();
        valoareViataCurentaText = GameObject.Find("ValoareViataCurentaText").GetComponent<Text>();
        experientaPlayerLevelImg = GameObject.Find("experientaPlayerLevelImg").GetComponent<Image>();

        ButtonDeViata = GameObject.Find("ButtonDeViata").GetComponent<Button>();
        adaugaViataAudio = GameObject.Find("ButtonDeViata").GetComponent<AudioSource>();

        anim = this.gameObject.GetComponent<Animator>();

        // infoLevels is indexed from zero and levels from one, so level 1 reads entry 0. Current
        // health starts at that level's maximum.
        valoareViataCurenta = GameController.instance.infoLevels[GameController.instance.currentLevel - 1].health;
        valoareViatamaxima = GameController.instance.infoLevels[GameController.instance.currentLevel - 1].health;
        valoareExperientaCurenta = GameController.instance.currentExperience;
        // The threshold is read at the current level's index. For example, at level 3 the bar
        // fills toward vectorExperientaNivele[3].
        valoareExperientaMaxima = vectorExperientaNivele[levelPlayerValoare];
        ActualizeazaValoriViataInGUI();
        // The HUD heal button always goes through AdaugaViata, so its potion and death checks also
        // apply to clicks.
        ButtonDeViata.onClick.AddListener(() => { AdaugaViata();});

        if (MusicController.instance != null)
        {
            MusicController.instance.StopBgMusic();
        }
    }

    public void FixedUpdate()
    {
        // Checked on every physics step, so the death animation also starts when health reaches
        // zero outside PlayerLovit.
        playerIsDied();
        
        
    }

    public void PlayWinSound()
    {
        audioSource.PlayOneShot(win);
    }

    public void AmFacutPlayLaDiedAnimation()
    {
        amFacutPlayLaDiedAnimation = true;
        adapterAttacks.PlayerIsDead();
    }

    /// <summary>
    /// Flips the flag and returns its new value. Two calls in a row bring it back to where it
    /// started.
    /// </summary>
    public bool Invincible()
    {
        if (invincible)
        {
            invincible = false;
        }
        else
        {
            invincible = true;
        }
        return invincible;
    }

    /// <summary>
    /// Subtracts the defence bonus from the hit and clamps the result at zero. For example, a hit
    /// of 40 with defence 10 does 30 damage, and a hit of 5 with defence 10 does 0.
    /// </summary>
    public void PlayerLovit(int value)
    {
        int damage = value;
        if(GameController.instance.increaseDefenceValue != 0)
        {
            damage = value - GameController.instance.increaseDefenceValue;
        }
        if(damage < 0)
        {
            damage = 0;
        }
        if (!isDied)
        {
            if (!invincible)
            {
                valoareViataCurenta = valoareViataCurenta - damage;
                // With a maximum of 200, 30 damage takes 0.15 off lifeProcent. playerIsDied checks
                // this reduced value before the GUI refresh recomputes it.
                float procentLovit = (float)damage / valoareViatamaxima;
                lifeProcent = lifeProcent - procentLovit;
                playerIsDied();
                ActualizeazaValoriViataInGUI();
                PlayerLovitAudio();
                InitCBT(damage.ToString());
            }
            // Vibration depends only on remaining health, so it also fires while the player is
            // invincible.
            if (lifeProcent <= 0.35f)
            {
                Handheld.Vibrate();
            }
        }
    }

    private void InitCBT(string text)
    {
        GameObject newCBT = Instantiate(CBT, CBTlocation.transform);
        newCBT.GetComponent<Text>().text = text;
        // Each floating damage number removes itself after two seconds.
        Destroy(newCBT.gameObject, 2f);
    }
    public void PlayerLovitAudio()
    {
        // The upper bound of Random.Range for integers is exclusive, so only indices 0, 1 and 2 of
        // playerLovit are ever played.
        audioSource.PlayOneShot(playerLovit[Random.Range(0,3)]);
    }

    /// <summary>
    /// Unlike playerIsDied, this also counts the revive window as dead, and it never starts the
    /// death animation.
    /// </summary>
    public bool PlayerIsDier()
    {
        if(lifeProcent <= 0)
        {
            isDied = true;
        }
        if (isRerive)
        {
            isDied = true;
        }
        return isDied;
    }

    private void playerIsDied()
    {
        // Skipped during revival, so the death flag cannot be set again while Rerive is restoring
        // health.
        if (!isRerive)
        {
            if (lifeProcent <= 0f)
            {
                anim.SetBool("isDied", true);
                isDied = true;
                amTrimis = true;
            }
        }
   }

    public bool getRerive()
    {
        return isRerive;
    }
    /// <summary>
    /// Restores full health and starts the revive animation. The coroutine clears isDied only after
    /// 1.5 seconds, so the player stays dead for damage and healing until then.
    /// </summary>
    public void Rerive()
    {
        isRerive = true;
        valoareViataCurenta = valoareViatamaxima;
        lifeProcent = 1f;
        ActualizeazaValoriViataInGUI();
        anim.SetBool("Rerive", true);
        anim.SetBool("isDied", false);
        StartCoroutine(ReriveCallrutine());
    }

    private IEnumerator ReriveCallrutine()
    {
        yield return new WaitForSeconds(1.5f);
        anim.SetBool("Rerive", false);
        isRerive = false;
        isDied = false;
    }

    public void ActualizeazaValoriViataInGUI()
    {
        experientaPlayerLevelImg.fillAmount = CalculExperienta();
        valoareViataMaximaText.text = valoareViatamaxima.ToString();
        valoareViataCurentaText.text = valoareViataCurenta.ToString();
        levelPlayerTxt.text = levelPlayerValoare.ToString();
        sticleViataTxt.text = GameController.instance.countRedPotions.ToString();
        // Both the bar and lifeProcent are set from the integer health values, so any fractional
        // drift from PlayerLovit is discarded.
        imgLife.fillAmount = lifeProcent = (float)valoareViataCurenta / valoareViatamaxima;
    }

    public void AdaugaExperienta(int valoare)
    {
        if (!isDied)
        {
            // No experience is added once GameController reports a level above 50.
            if (GameController.instance.currentLevel <= 50)
            {
                this.valoareExperientaCurenta = this.valoareExperientaCurenta + valoare;
                GameController.instance.currentExperience = this.valoareExperientaCurenta;
                // This running total grows by the amount times the current level. For example, 10
                // experience at level 4 adds 40.
                GameController.instance.currentLevelExperience = GameController.instance.currentLevelExperience + valoare * GameController.instance.currentLevel;
                GameController.instance.Save();
                // At most one level is gained per call. For example, with a threshold of 100, 90
                // experience plus 30 leaves 20 at the next level. Any excess beyond the new
                // threshold stays until the next call.
                if (valoareExperientaCurenta >= valoareExperientaMaxima)
                {
                    valoareExperientaCurenta = valoareExperientaCurenta - valoareExperientaMaxima;
                    GameController.instance.currentExperience = valoareExperientaCurenta;
                    levelPlayerValoare = levelPlayerValoare + 1;
                    // The new level's threshold, at the same index Awake reads it from.
                    valoareExperientaMaxima = vectorExperientaNivele[levelPlayerValoare];
                    GameController.instance.currentLevel++;
                    GameController.instance.Save();
                    player = GameObject.FindGameObjectWithTag("Player");
                    Vector3 spawn = new Vector3(player.transform.position.x, player.transform.position.y + .1f, player.transform.position.z);
                    Instantiate(LevelUpEffect, spawn, Quaternion.identity);
                    // Levelling up also restores health to the new level's maximum from
                    // infoLevels.
                    valoareViataCurenta = valoareViatamaxima = GameController.instance.infoLevels[GameController.instance.currentLevel - 1].health;
                    audioSource.PlayOneShot(levelUpAudio);

                }

                ActualizeazaValoriViataInGUI();

            }
        }
    }

    public void AdaugaViata()
    {
        if (!isDied)
        {

            // In the story intro, full health is lowered by 15 so that the potion branch below,
            // which skips at full health, still runs.
            if (storyIntroAdapter != null)
            {
                storyIntroAdapter.AmAdaugatViata();
                if (valoareViataCurenta == valoareViatamaxima)
                {
                    valoareViataCurenta = valoareViataCurenta - 15; 
                }
                ActualizeazaValoriViataInGUI();
            }

            // A potion is used only if one is left and health is not full. It heals 60% of maximum
            // using integer math, capped at the maximum. For example, with a maximum of 250 and
            // health at 180, it adds 150 and the result is capped to 250.
            if (GameController.instance.countRedPotions > 0 && valoareViataCurenta != valoareViatamaxima)
            {
                player = GameObject.FindGameObjectWithTag("Player");
                Vector3 spawn = new Vector3(player.transform.position.x, player.transform.position.y + .1f, player.transform.position.z);
                Instantiate(AdaugaViataEfect, spawn, Quaternion.identity);
                adaugaViataAudio.Play();
                GameController.instance.countRedPotions--;
                GameController.instance.Save();
                valoareViataCurenta = valoareViataCurenta + ((valoareViatamaxima * 60) / 100);
                if (valoareViataCurenta > valoareViatamaxima)
                {
                    valoareViataCurenta = valoareViatamaxima;
                }
            }
            ActualizeazaValoriViataInGUI();
        }
    }

    private float CalculExperienta()
    {
        // The cast makes the division floating point. For example, 20 of 100 gives a bar fill of
        // 0.2.
        return (float)valoareExperientaCurenta / valoareExperientaMaxima;
    }

    public void PlayDieAudio()
    {
        // Skipped once death is set, so the sound plays only while the player is still alive.
        if (!isDied)
        {
            audioSource.PlayOneShot(die);
        }
    }

    public void PlayFootStep1()
    {
        if (!isDied)
        {
            audioSource.PlayOneShot(footstep1);
        }
    }

    public void PlayFootStep2()
    {
        if (!isDied)
        {
            audioSource.PlayOneShot(footstep2);
        }
    }
    public void PlayFootStep3()
    {
        if (!isDied)
        {
            audioSource.PlayOneShot(footstep3);
        }
    }
    public void PlayFootStep4()
    {
        if (!isDied)
        {
            audioSource.PlayOneShot(footstep4);
        }
    }

    private bool AnimatorIsPlaying(string stateName)
    {
        return anim.GetCurrentAnimatorStateInfo(0).IsName(stateName);
    }

    public float GetLifeProcent()
    {
        return lifeProcent;
    }

    public void SetInvincible()
    {
        invincible = true;
    }

    public void UnSetInvincible()
    {
        invincible = false;
    }

    public void PlayInvincibleAnimation(int time)
    {
        adapterAttacks.PlayInvincibleAnimation();
        StartCoroutine(InvincibleCallrutine(time));
    }

    public void PlayIncreaseAttackAnimation(int time)
    {
        adapterAttacks.PlayIncreaseAttackAnimation();
        StartCoroutine(IncreaseAttackCallrutine(time));
    }

    public void PlayIncreaseDefenceAnimation(int time)
    {
        adapterAttacks.PlayIncreaseDefenceAnimation();
        StartCoroutine(IncreaseDefenceCallrutine(time));
    }
    
    private IEnumerator InvincibleCallrutine(int time)
    {
        sphereAudioScript.PlayInvincible();
        // This is the sphere's own Animator, not the player's. Setting its "exit" flag starts the
        // fade, and the sphere is hidden one second later.
        Animator anim = invincibleSphere.GetComponent<Animator>();
        invincibleSphere.transform.localScale = new Vector3(2, 2, 2);
        invincibleSphere.SetActive(true);
        yield return new WaitForSeconds(time);
        anim.SetBool("exit", true);
        yield return new WaitForSeconds(1f);
        invincibleSphere.SetActive(false);
        
    }

    private IEnumerator IncreaseAttackCallrutine(int time)
    {
        sphereAudioScript.PlayIncreaseAttack();
        Animator anim = increaseAttackSphere.GetComponent<Animator>();
        increaseAttackSphere.transform.localScale = new Vector3(2, 2, 2);
        increaseAttackSphere.SetActive(true);
        yield return new WaitForSeconds(time);
        anim.SetBool("exit", true);
        yield return new WaitForSeconds(1f);
        increaseAttackSphere.SetActive(false);
    }

    private IEnumerator IncreaseDefenceCallrutine(int time)
    {
        sphereAudioScript.PlayIncreaseDefence();
        Animator anim = increaseDefenceSphere.GetComponent<Animator>();
        increaseDefenceSphere.transform.localScale = new Vector3(2, 2, 2);
        increaseDefenceSphere.SetActive(true);
        yield return new WaitForSeconds(time);
        anim.SetBool("exit", true);
        yield return new WaitForSeconds(1f);
        increaseDefenceSphere.SetActive(false);
    }
    
}
