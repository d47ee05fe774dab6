/*
 * Connects a level's UI buttons to the spawned player character and to the shared GameController
 * state. Awake makes sure a GameController exists and can spawn the boy or girl prefab. It then
 * finds the player object, registers itself with that object's AttacksGirl component and attaches
 * hand effects tinted with a per-scene hue. Button handlers set Animator parameters only while the
 * player is alive and the matching SkillCooldownImages slot allows it, and FixedUpdate feeds the
 * combo value and toggles the low-life overlay. Death and victory run coroutines that fill their
 * panels from GameController.instance and freeze Time.timeScale, which Rerive and Continue set
 * back to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AdapterAttacks : MonoBehaviour
{
    [SerializeField]
    private GameObject invincibleOb;
    [SerializeField]
    private GameObject increaseAttackOb;
    [SerializeField]
    private GameObject increaseDefenceOb;

    [SerializeField]
    private SkillCooldownImages skillsCoolDown;

    private Animator m_Animator;
    /// <summary>
    /// Combo index for the attack button: 0 when released and 1 or 2 while pressed. FixedUpdate
    /// copies it into the IntCombo1 animator parameter.
    /// </summary>
    private int valueCombo;

    /// <summary>
    /// When true, Awake spawns the prefab chosen by GameController.instance.player under
    /// PlayerInstantiatePosition and resets the per-level counters. When false, the player must
    /// already be in the scene.
    /// </summary>
    [SerializeField]
    private bool instantiate;
    [SerializeField]
    private GameObject boy;
    [SerializeField]
    private GameObject girl;
    [SerializeField]
    private GameController gc;

    [SerializeField]
    private GameObject effect7Hand;
    [SerializeField]
    private GameObject effect4Hand;
    [SerializeField]
    private Text invincibleBtn;

    [SerializeField]
    private SpawnMonster spawnMonster;
    [SerializeField]
    private GameObject damageImg;
    /// <summary>
    /// Objects switched off once the victory panel appears; the array may be left null.
    /// </summary>
    [SerializeField]
    GameObject[] deDezactivatLaWinLevel;

    private PlayerInfomationLevel plInfoLev;
    private GameObject player;
    private GameObject rHand;
    private GameObject lHand;
    private GameObject instantiatePosition;
    private AttacksGirl attackGirlRef;
    private GameObject effect7InstantiatR;
    private GameObject effect7InstantiatL;
    private GameObject effect4InstantiatR;
    private GameObject effect4InstantiatL;
    /// <summary>
    /// Hue in degrees, 0 to 360, for the hand effects. StartChangeRealisticEffects sets it per
    /// scene before Awake tints the effects with it.
    /// </summary>
    private float realisticEffectVal = 0;

    //died panel
    [SerializeField]
    private Animator dieAnim;
    [SerializeField]
    private GameObject Diepanel;
    [SerializeField]
    private Text timeDeadText;
    [SerializeField]
    private Text realNumberCoins;
    [SerializeField]
    private Text reriveCoins;
    [SerializeField]
    private Text coinsCurrentLevelDiedPanel;
    [SerializeField]
    private Text currentLevelExperienceDied;
    [SerializeField]
    private Text currentSpawnedRedPotionDied;

    private STORYIntroAdapter storyIntroAdapter;
    private bool isDied = false;
    /// <summary>
    /// Blocks a second revive while the death panel is still fading out; ReriveCallRutine clears it
    /// half a second later.
    /// </summary>
    private bool lockRerival = false;

    //win panel
    [SerializeField]
    private Animator winAnim;
    [SerializeField]
    private GameObject winPanel;

    [SerializeField]
    private Text timeWinText;
    [SerializeField]
    private Text coinsCurrentLevelWinPanel;
    [SerializeField]
    private Text currentLevelExperienceWin;
    [SerializeField]
    private Text currentSpawnedRedPotionWin;

    private bool isWied = false;

    public void PlayerIsDead ()
    {
        StartCoroutine(DiedPlayer());
    }

    IEnumerator DiedPlayer()
    {
        // This wait runs on scaled time, so it has to finish before timeScale is set to 0 below.
        yield return new WaitForSeconds(2);
        Diepanel.SetActive(true);
        // The game is frozen two lines below, so the fade must run on unscaled time or it would
        // never advance.
        dieAnim.updateMode = AnimatorUpdateMode.UnscaledTime;
        dieAnim.Play("FadeIn");
        Time.timeScale = 0;
        isDied = true;
        timeDeadText.text = GetTimeSinceLevelLoad();
        realNumberCoins.text = GameController.instance.countRevivalPotions + " X";
        // A revive always costs one potion, matching the single decrement in Rerive.
        reriveCoins.text = 1 + " x";
        coinsCurrentLevelDiedPanel.text = "X " + GameController.instance.coinsCurrentLevel;
        currentLevelExperienceDied.text = "X " + GameController.instance.currentLevelExperience;
        currentSpawnedRedPotionDied.text = "X " + GameController.instance.licoriColectate;
    }

    public PlayerInfomationLevel getPlayerInformationLevel()
    {
        return plInfoLev;
    }

    public bool ISDead()
    {
        return isDied;
    }

    public void ActiveazaCamera()
    {
        attackGirlRef.ActiveazaSecondCamera();
    }

    public void Rerive()
    {
        // A revive needs at least one potion and no revive already in progress; otherwise the call
        // does nothing.
        if (GameController.instance.countRevivalPotions > 0 && !lockRerival)
        {
            lockRerival = true;
            // The panel stays active during the 0.5 s fade-out and the coroutine hides it. Because
            // timeScale is back to 1 from this frame on, the scaled wait runs out normally.
            StartCoroutine(ReriveCallRutine());
            dieAnim.updateMode = AnimatorUpdateMode.UnscaledTime;
            dieAnim.Play("FadeOut");
            Time.timeScale = 1;
            isDied = false;
            // The spent potion is saved at once.
            GameController.instance.countRevivalPotions -= 1;
            GameController.instance.Save();
            player.GetComponent<PlayerInfomationLevel>().Rerive();
        }
    }

    IEnumerator ReriveCallRutine()
    {
        yield return new WaitForSeconds(0.5f);
        Diepanel.SetActive(false);
        lockRerival = false;
    }

    /// <summary>
    /// Formats the elapsed level time as H:MM:SS from one hour on and as MM:SS below that. For
    /// example, 3725 s gives 1:02:05 and 125 s gives 02:05.
    /// </summary>
    private string GetTimeSinceLevelLoad()
    {
        string timeText = string.Empty;
        if (Time.timeSinceLevelLoad >= 3600)
        {
            timeText = string.Format("{0:0}:{1:00}:{2:00}"
                , Mathf.Floor(Time.timeSinceLevelLoad / 3600)
                , Mathf.Floor((Time.timeSinceLevelLoad / 60) % 60)
                , Mathf.Floor(Time.timeSinceLevelLoad % 60));
        }
        else
        {
            timeText = string.Format("{0:00}:{1:00}"
                , Mathf.Floor(Time.timeSinceLevelLoad / 60)
                , Mathf.Floor(Time.timeSinceLevelLoad % 60));
        }
        return timeText;
    }

    public void PlayerIsWead()
    {
       StartCoroutine( WinPlayer());
    }

    IEnumerator WinPlayer()
    {
        // Sequence: a 2 s wait, 3 s of the victory animation, 2 s more, then the panel. All waits
        // run on scaled time, so they finish before timeScale becomes 0.
        yield return new WaitForSeconds(2);
        m_Animator.SetBool("victory", true);
        yield return new WaitForSeconds(3);
        m_Animator.SetBool("victory", false);
        yield return new WaitForSeconds(2);
        coinsCurrentLevelWinPanel.text = "X " + GameController.instance.coinsCurrentLevel;
        currentLevelExperienceWin.text = "X " + GameController.instance.currentLevelExperience;
        currentSpawnedRedPotionWin.text = "X " + GameController.instance.licoriColectate;
        winPanel.SetActive(true);
        winAnim.updateMode = AnimatorUpdateMode.UnscaledTime;
        winAnim.Play("FadeIn");
        Time.timeScale = 0;
        isWied = true;
        timeWinText.text = GetTimeSinceLevelLoad();
        if(deDezactivatLaWinLevel != null)
        {
            for(int i = 0; i < deDezactivatLaWinLevel.Length; i ++)
            {
                deDezactivatLaWinLevel[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Starts the same victory sequence as PlayerIsWead.
    /// </summary>
    public void ISWin()
    {
        StartCoroutine(WinPlayer());
    }

    public void Continue ()
    {
        // timeScale persists across scene loads, so it is reset here or the next scene would start
        // frozen.
        Time.timeScale = 1;
        SceneManager.LoadScene("ChoosePlayer");
    }

    /// <summary>
    /// Only story progress is updated here: when a next story level exists, it is unlocked and
    /// saved.
    /// </summary>
    public void ContinueWinLevel()
    {
        if(GameController.instance.currentLevelPlayCUSTOM)
        {

        }
        else
        {
            // Example: with 20 story levels and current index 4, 19 > 4, so index 5 is unlocked.
            // On index 19 the test fails and nothing changes.
            if(GameController.instance.STORYLevels.Length - 1 > GameController.instance.currentLevelPlaySTORYval)
            {
                GameController.instance.STORYLevels[GameController.instance.currentLevelPlaySTORYval + 1] = true;

                // Finishing story index 4, 9, 14 or 19 also unlocks custom level 0, 1, 2 or 3
                // respectively.
                switch (GameController.instance.currentLevelPlaySTORYval)
                {
                    case 4:
                        GameController.instance.CUSTOMLevels[0] = true;
                        break;
                    case 9:
                        GameController.instance.CUSTOMLevels[1] = true;
                        break;
                    case 14:
                        GameController.instance.CUSTOMLevels[2] = true;
                        break;
                    case 19:
                        GameController.instance.CUSTOMLevels[3] = true;
                        break;
                    default:
                        break;
                }
                GameController.instance.Save();
            }
        }
    }

        private static Dictionary<string, int> nb;

    void Awake()
    {
        // Creates a GameController from the gc prefab when none exists yet, because everything
        // below reads GameController.instance.
        if(GameController.instance == null)
        {
            Instantiate(gc);
        }
        player = null;


        //making sure there is no player in the scene when all the singletons are made
        if (instantiate)
        {
            instantiatePosition = GameObject.Find("PlayerInstantiatePosition");
            if(GameController.instance.player.Equals("boy"))
            {
                Instantiate(boy, instantiatePosition.transform);
            }
            else
            {
                Instantiate(girl, instantiatePosition.transform);
            }
            // The per-level counters are reset only on the spawning path.
            GameController.instance.licoriColectate = 0;
            GameController.instance.licoriInstantiate = 0;
            GameController.instance.currentLevelExperience = 0;
            GameController.instance.coinsCurrentLevel = 0;
        }
        //finding the one instantiate
        player = GameObject.Find("Warrior");
        if (player != null)
        {
            m_Animator = player.GetComponent<Animator>();
        }
        else
        {
            player = GameObject.Find("ScytheGirl");
            if(player != null)
            {
                m_Animator = player.GetComponent<Animator>();
            }
        }

        // attackGirlRef has to be set before StartChangeRealisticEffects, which forwards the hue
        // to it.
        attackGirlRef = player.GetComponent<AttacksGirl>();
        attackGirlRef.setAdapterAttacksRef(this);
        StartChangeRealisticEffects();
        rHand = GameObject.FindGameObjectWithTag("rHand");
        lHand = GameObject.FindGameObjectWithTag("lHand");
        //efectele realistice instatiate
        effect7InstantiatR = Instantiate(effect7Hand, rHand.transform);
        effect7InstantiatL = Instantiate(effect7Hand, lHand.transform);

        effect4InstantiatR = Instantiate(effect4Hand, rHand.transform);
        effect4InstantiatL = Instantiate(effect4Hand, lHand.transform);

        effect7InstantiatR.SetActive(false);
        effect7InstantiatL.SetActive(false);
        effect4InstantiatL.SetActive(false);
        effect4InstantiatR.SetActive(false);

        // The prefab fields are cleared after use; the rest of the class works only with the
        // spawned copies.
        boy = null;
        girl = null;
        effect7Hand = null;
        effect4Hand = null;

        plInfoLev = player.GetComponent<PlayerInfomationLevel>();
        // spawnMonster is optional; when it is set, it receives the player found above.
        if (spawnMonster != null)
        {
            spawnMonster.SetPlayerInstance(player);
        }

        // Tints the four copies with the hue that StartChangeRealisticEffects chose earlier in
        // Awake. Scenes it does not list keep 0.
        ChangeColor(effect4InstantiatR, realisticEffectVal);
        ChangeColor(effect7InstantiatR, realisticEffectVal);
        ChangeColor(effect7InstantiatL, realisticEffectVal);
        ChangeColor(effect4InstantiatL, realisticEffectVal);
    }

    void FixedUpdate()
    {
        // Fraction of the current loop of layer 0's state. For example, normalizedTime 2.9 gives
        // 0.9, so the combo value is not pushed during the last fifth of each cycle.
        float currentBaseState = m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime % 1;
        
        if(currentBaseState <= 0.8f)
        {
            m_Animator.SetInteger("IntCombo1", valueCombo);
        }

        // The damage overlay shows while GetLifeProcent is under 0.35 and hides otherwise.
        if(plInfoLev.GetLifeProcent() < 0.35f)
        {
            damageImg.SetActive(true);
        }
        else
        {
            damageImg.SetActive(false);
        }
    }

    public void ButtonDown()
    {
        // The integer Random.Range excludes its upper bound, so the combo is 1 or 2.
        valueCombo = Random.Range(1, 3);

        // In STORYIntro, both press and release also notify the STORYIntroAdapter, which is found
        // once and cached.
        if(GameController.instance.scene.Equals("STORYIntro"))
        {
            if (storyIntroAdapter == null)
            {
                storyIntroAdapter = FindObjectOfType<STORYIntroAdapter>();
            }
            storyIntroAdapter.AttackButton1();
        }

    }

    public void ButtonUp()
    {
        valueCombo = 0;

        if (GameController.instance.scene.Equals("STORYIntro"))
        {
            if (storyIntroAdapter == null)
            {
                storyIntroAdapter = FindObjectOfType<STORYIntroAdapter>();
            }
            storyIntroAdapter.AttackButton1();
        }
    }

    /// <summary>
    /// Each skill button checks one SkillCooldownImages slot: 0 here, 1 for Attack1, 2 for Attack3
    /// and real1, 3 for Dragon and 4 for Asteroid. Because of the short-circuit &amp;&amp;,
    /// PotExecuta is evaluated only while the player is alive.
    /// </summary>
    public void MagicAttack1Play()
    {
        if(!plInfoLev.PlayerIsDier() && skillsCoolDown.skills[0].PotExecuta())
        {
            m_Animator.SetBool("MagicAttack1", true);
        }
    }

    public void Attack1Play()
    {
        // In STORYIntro2 this only caches the STORYIntroAdapter so the intro callbacks below can
        // reach it.
        if(GameController.instance.scene.Equals("STORYIntro2"))
        {
            if (storyIntroAdapter == null)
            {
                storyIntroAdapter = FindObjectOfType<STORYIntroAdapter>();
            }
        }
        if (!plInfoLev.PlayerIsDier() && skillsCoolDown.skills[1].PotExecuta())
        {
            m_Animator.SetBool("Attack1", true);
        }
    }

    /// <summary>
    /// Intro callback that relies on storyIntroAdapter having been cached earlier by ButtonDown,
    /// ButtonUp or Attack1Play.
    /// </summary>
    public void StoryIntroVartejMagic()
    {
        if(GameController.instance.scene.Equals("STORYIntro") || GameController.instance.scene.Equals("STORYIntro2"))
            storyIntroAdapter.VartejMagic();
    }

    public void ZdruncinareaIntroScene()
    {
        if (GameController.instance.scene.Equals("STORYIntro") || GameController.instance.scene.Equals("STORYIntro2"))
            storyIntroAdapter.Zdruncinare();
    }

    public void ExploziaIntroScene()
    {
        if (GameController.instance.scene.Equals("STORYIntro") || GameController.instance.scene.Equals("STORYIntro2"))
            storyIntroAdapter.Explozie();
    }

    public void Attack3Play()
    {
        if (!plInfoLev.PlayerIsDier() && skillsCoolDown.skills[2].PotExecuta())
        {
            m_Animator.SetBool("Attack3", true);
        }
    }
    public void Attack2Stop()
    {
        if (!plInfoLev.PlayerIsDier())
        {
            m_Animator.SetBool("Attack2", false);
        }
    }

    public void RealisticEffect0()
    {
        //nu are dreapta or left in numele animatiei
        if (!plInfoLev.PlayerIsDier() && skillsCoolDown.skills[2].PotExecuta())
        {
            m_Animator.SetBool("real1", true);
        }
    }
    public void RealisticEffect1()
    {
    }

    public void RealisticEffect2()
    {
        if (!plInfoLev.PlayerIsDier() && skillsCoolDown.skills[4].PotExecuta())
        {
            m_Animator.SetBool("Asteroid", true);
            effect7InstantiatL.SetActive(true);
            effect7InstantiatR.SetActive(true);
        }
    }

    public void RealisticEffect3()
    {
        if (!plInfoLev.PlayerIsDier() && skillsCoolDown.skills[3].PotExecuta())
        {
            m_Animator.SetBool("Dragon", true);
            effect4InstantiatL.SetActive(true);
            effect4InstantiatR.SetActive(true);
        }
    }

    /// <summary>
    /// The button text shows whether PlayerInfomationLevel.Invincible returned true for this call.
    /// </summary>
    public void Invincible()
    {
        if(plInfoLev.Invincible())
        {
            invincibleBtn.text = "Invincible True";
        }
        else
        {
            invincibleBtn.text = "Invincible False";
        }
    }

    /// <summary>
    /// The hue arrives in degrees and is divided by 360 for the RFX4 helpers, so 33.74 becomes
    /// about 0.094. Motion and raycast components in the children, inactive ones included, get the
    /// same hue, as do the instances they have already spawned on collision.
    /// </summary>
    private void ChangeColor(GameObject currentInstance, float colorHUE)
    {
        RFX4_ColorHelper.ChangeObjectColorByHUE(currentInstance, colorHUE / 360);

        var particleMotion = currentInstance.GetComponentInChildren<RFX4_TransformMotion>(true);
        if (particleMotion != null)
        {
            particleMotion.HUE = colorHUE / 360;
            foreach (var go in particleMotion.CollidedInstances)
            {
                if (go != null)
                    RFX4_ColorHelper.ChangeObjectColorByHUE(go, colorHUE / 360);
            }
        }

        var raycast = currentInstance.GetComponentInChildren<RFX4_RaycastCollision>(true);
        if (raycast != null)
        {
            raycast.HUE = colorHUE / 360;
            foreach (var go in raycast.CollidedInstances)
            {
                if (go != null)
                    RFX4_ColorHelper.ChangeObjectColorByHUE(go, colorHUE / 360);
            }
        }
    }

    /// <summary>
    /// Stores the hue for the hand effects and passes it to the AttacksGirl component, so
    /// attackGirlRef must already be set.
    /// </summary>
    public void ChangeRealisticColor(float val)
    {
        realisticEffectVal = val;
        attackGirlRef.ChangeRealisticColor(val);
    }

    /// <summary>
    /// Per-scene hue in degrees; scenes not listed leave realisticEffectVal at 0.
    /// </summary>
    private void StartChangeRealisticEffects()
    {
        switch (GameController.instance.scene)
        {
            case "CustomBranCastle":
            case "STORYIntro2":
            case "Story3":
            case "Story4":
            case "Story5":
                ChangeRealisticColor(33.74f);
                break;
            case "CustomCatacomb":
                ChangeRealisticColor(265.48f);
                break;
            case "CustomEdinburgh":
                ChangeRealisticColor(350);
                break;
            case "CustomGreyfriars":
                ChangeRealisticColor(6);
                break;
            default:
                break;
        }
    }

    public GameObject getPlayerRef()
    {
        return player;
    }

    /// <summary>
    /// These only activate the buff objects; nothing in this class hides them again.
    /// </summary>
    public void PlayInvincibleAnimation()
    {
        invincibleOb.SetActive(true);
    }
    public void PlayIncreaseAttackAnimation()
    {
        increaseAttackOb.SetActive(true);
    }
    public void PlayIncreaseDefenceAnimation()
    {
        increaseDefenceOb.SetActive(true);
    }

}
