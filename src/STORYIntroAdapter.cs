/*
 * Runs two scripted tutorial scenes, picked by GameController.instance.scene being "STORYIntro" or
 * "STORYIntro2". It chains coroutines that show hint objects, set text from messageValues and
 * switch Animator "in"/"out" bools. In "STORYIntro", ReceivedPoin and AttackButton1 move through
 * these steps in order: a joystick hint, an attack-button hint that closes after five presses,
 * three spawned monsters, then a potion hint that AmAdaugatViata closes before ISWin. In
 * "STORYIntro2", ContinueSkipButton unlocks buttons, and VartejMagic, Zdruncinare and Explozie
 * each start their follow-up once, ending in monster waves polled by RecursiveStoryIntro2. Flags
 * and counters shared across these calls keep each step from starting twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class STORYIntroAdapter : MonoBehaviour {
    /// <summary>
    /// infoPlayerMijloc is the centre panel that shows textMesajeMijloc; most steps fade it with
    /// "in"/"out" before setting it inactive.
    /// </summary>
    [SerializeField] private GameObject infoPlayer, infoPlayerMijloc;
    [SerializeField]
    private GameObject showHandJoystick,showHandAttackButton,showHandPotion , showHandVartejMagic,showHandZdruncinarea,showHandExplosion;
    [SerializeField]
    private GameObject infoMessage;
    [SerializeField]
    private Text textMesaje ,textMesajeMijloc;
    [SerializeField]
    private ReadText readTxt;
    [SerializeField]
    private GameObject[] actionButtons;
    [SerializeField]
    private GameObject[] skeletons;
    [SerializeField]
    private GameObject[] locations;
    [SerializeField]
    private AdapterAttacks playerAdapter;

    [SerializeField]
    private Sprite boy, girl;
    [SerializeField]
    private Image[] warriorIcon;

    private GameObject player;

    /// <summary>
    /// myList holds the three "STORYIntro" spawns; storyIntro2Monster holds the current wave of
    /// four and is replaced by each new wave.
    /// </summary>
    private GameObject[] myList,storyIntro2Monster;

    /// <summary>
    /// Waves still to start after the current one. Starting at 1 gives two waves in total: the
    /// first poll that finds every monster dead starts wave two and drops this to 0, and the next
    /// such poll finishes the level.
    /// </summary>
    private int storyintro2RundeMonstri= 1;
    /// <summary>
    /// enable is set once the joystick hint is scheduled, and disable once its hiding is scheduled,
    /// so each happens only once.
    /// </summary>
    private bool enableShowHandJoystick, disableShowHandJoystick;

    /// <summary>
    /// Counts attack presses; BRAVO uses it to choose the next step.
    /// </summary>
    private int contorAttack;
    private int contorJoystick;
    private string[] messageValues;

    /// <summary>
    /// amInstantiatMonstrii becomes true only after all three "STORYIntro" spawns; amAdaugatPotiuni
    /// stops ReceivedPoin from starting the potion hint again.
    /// </summary>
    private bool amInstantiatMonstrii , amAdaugatPotiuni;
    private int contorVartejMagic, contorZdruncinare , contorExplozie;

    private bool STORYIntro2levelFinish;

    private PlayerInfomationLevel pInfoLevel;

    /// <summary>
    /// Spawn positions used recently, oldest first; spawning skips them and CurataLocationList
    /// drops the oldest every 4.5 s.
    /// </summary>
    private LinkedList<Vector3> listPositions;



    void Start() {
        listPositions = new LinkedList<Vector3>();

        // Any other scene name leaves messageValues null.
        if (GameController.instance.scene.Equals("STORYIntro")) {
            messageValues = readTxt.GetTextSplitted("Mesaje/" + GameController.instance.language + "/STORYIntro1");
        } else if (GameController.instance.scene.Equals("STORYIntro2")) {
            messageValues = readTxt.GetTextSplitted("Mesaje/" + GameController.instance.language + "/STORYIntro22");
        }


        myList = new GameObject[3];
        player = playerAdapter.getPlayerRef();

        pInfoLevel = playerAdapter.getPlayerInformationLevel();
        // The icons show the sprite opposite to the chosen player.
        if (GameController.instance.player.Equals("boy")) {
            warriorIcon[0].sprite = girl;
            warriorIcon[1].sprite = girl;
        } else {
            warriorIcon[0].sprite = boy;
            warriorIcon[1].sprite = boy;
        }

        // Red potions are reset to 5 and saved on every scene start, so the potion step always has
        // some to use.
        GameController.instance.countRedPotions = 5;
        GameController.instance.Save();
        pInfoLevel.ActualizeazaValoriViataInGUI();

    }

    /// <summary>
    /// In "STORYIntro", the first call shows the joystick hint, and a later call hides it after 2.5
    /// s. The else below binds only to the enableShowHandJoystick check. The potion check runs on
    /// every call, so the potion hint starts on the first call after all three spawns are dead and
    /// before a potion is used.
    /// </summary>
    public void ReceivedPoin() {
        Debug.Log("Toch");
        if (GameController.instance.scene.Equals("STORYIntro")) {
            if (enableShowHandJoystick) {
                if (!disableShowHandJoystick) {
                    StartCoroutine(DezactiveazaJoystickInfor(2.5f));
                }
            }else
            StartCoroutine(ContinueSkipButtonAction(0.0f));
            if (amInstantiatMonstrii && AmOmoratMonstrii(myList) && !amAdaugatPotiuni) {

                StartCoroutine(EstiRanit());
            }
        } else if (GameController.instance.scene.Equals("STORYIntro2")) {
        }
    }

    /// <summary>
    /// Enables the potion button (index 1) and shows messageValues[4] with the potion hint after 1
    /// s.
    /// </summary>
    private IEnumerator EstiRanit() {
        actionButtons[1].SetActive(true);
        yield return new WaitForSeconds(1.0f);
        textMesajeMijloc.text = messageValues[4];
        showHandPotion.SetActive(true);
        infoPlayerMijloc.SetActive(true);
    }

    /// <summary>
    /// Returns true unless some entry has a SkeletonController that is not dead. It returns true
    /// for an empty array. A null entry, a destroyed object or one with no SkeletonController
    /// throws inside the try and is skipped, so it counts as dead.
    /// </summary>
    private bool AmOmoratMonstrii(GameObject[] vec) {
        bool totiMorti = true;
        for (int i = 0; i < vec.Length; i++) {
            try {
                SkeletonController s = vec[i].GetComponent<SkeletonController>();
                if (!s.isDiedMonster()) {
                    totiMorti = false;
                }
            } catch (System.Exception e) {

            }


        }

        return totiMorti;
    }



    public void ContinueSkipButton() {
        if (GameController.instance.scene.Equals("STORYIntro")) {
            StartCoroutine(ContinueSkipButtonAction(0.0f));
        } else if (GameController.instance.scene.Equals("STORYIntro2")) {
            ActivateButtons();
        }
    }

    /// <summary>
    /// The flag is set before the wait, so a ReceivedPoin that arrives during the delay already
    /// takes the hiding path.
    /// </summary>
    private IEnumerator ContinueSkipButtonAction(float seconds) {
        enableShowHandJoystick = true;
        yield return new WaitForSeconds(seconds);        
        textMesaje.text = messageValues[0];
        showHandJoystick.SetActive(true);
        infoMessage.SetActive(true);
    }

    /// <summary>
    /// The flag is set before waiting, so calls made during the 2.5 s do not start a second hide.
    /// The 1.5 s pause lets the "out" animations play before the objects are deactivated.
    /// </summary>
    private IEnumerator DezactiveazaJoystickInfor(float seconds) {
        disableShowHandJoystick = true;
        yield return new WaitForSeconds(seconds);
        showHandJoystick.GetComponent<Animator>().SetBool("out", true);
        infoMessage.GetComponent<Animator>().SetBool("out", true);

        yield return new WaitForSeconds(1.5f);
        showHandJoystick.SetActive(false);
        infoMessage.SetActive(false);
        StartCoroutine(BRAVO());
    }

    /// <summary>
    /// Reached twice. After the joystick hint, contorAttack is 0, so the attack hint starts. After
    /// the fifth attack press it is 5 or more, so the monsters are summoned. For values 1 to 4
    /// nothing follows.
    /// </summary>
    private IEnumerator BRAVO() {

        textMesaje.text = messageValues[1];
        infoMessage.SetActive(true);
        Animator anim = infoMessage.GetComponent<Animator>();
        // "out" is cleared first because the earlier hide left it true.
        anim.SetBool("out", false);
        anim.SetBool("in", true);
        yield return new WaitForSeconds(1.5f);
        anim.SetBool("out", true);
        anim.SetBool("in", false);
        yield return new WaitForSeconds(1.0f);
        infoMessage.SetActive(false);
        if (contorAttack == 0) {
            StartCoroutine(ButtonAttackIntro());
        } else if(contorAttack>=5){
            StartCoroutine(InvoacaPrimulMosntru());
        }
        
    }
    private IEnumerator ButtonAttackIntro() {
        textMesaje.text = messageValues[2];
        yield return new WaitForSeconds(1.0f);
        infoMessage.SetActive(true);
        showHandAttackButton.SetActive(true);
        actionButtons[0].SetActive(true);
        Animator anim = infoMessage.GetComponent<Animator>();
        anim.SetBool("out", false);
        anim.SetBool("in", true);
    }

    private bool attackButton1Callrutine; 
    /// <summary>
    /// Every press counts. The fifth press starts the close-out, and the flag stops later presses
    /// from starting it again.
    /// </summary>
    public void AttackButton1() {
        contorAttack++;
        if (contorAttack >= 5 && !attackButton1Callrutine) {
            StartCoroutine(AttackButton1Callrutine());
            attackButton1Callrutine = true;
        }
    }
    private IEnumerator AttackButton1Callrutine() {
        Animator anim = infoMessage.GetComponent<Animator>();
        anim.SetBool("out", true);
        showHandAttackButton.GetComponent<Animator>().SetBool("out", true);
        yield return new WaitForSeconds(1.0f);
        infoMessage.SetActive(false);
        showHandAttackButton.SetActive(false);
        StartCoroutine(BRAVO());
    }

    /// <summary>
    /// Shows messageValues[3], then spawns three monsters 3 s apart, each at the free location
    /// nearest the player at that moment.
    /// </summary>
    private IEnumerator InvoacaPrimulMosntru() {              
        infoPlayer.SetActive(true);
        textMesajeMijloc.text = messageValues[3];
        yield return new WaitForSeconds(1.0f);
        infoPlayerMijloc.SetActive(true);
        yield return new WaitForSeconds(1.0f);
        Animator anim = infoPlayerMijloc.GetComponent<Animator>();
        anim.SetBool("out", false);
        anim.SetBool("in", true);
        yield return new WaitForSeconds(2.0f);
        anim.SetBool("out", true);
        anim.SetBool("in", false);
        yield return new WaitForSeconds(1.5f);
        infoPlayerMijloc.SetActive(false);
        // This cleanup loop starts here and keeps running for the rest of the scene.
        StartCoroutine(CurataLocationList());
        for (int i = 0; i < 3; i++) {
            Transform minTransformation = null;
            float minDist = int.MaxValue;            
            // Each pass needs at least one location whose position is not in listPositions,
            // because minTransformation is read right after this loop. Example: with locations 4,
            // 7 and 9 units away, the spawns at 0 s and 3 s take 4 and then 7. The cleanup at 4.5
            // s frees 4, so the spawn at 6 s can take 4 again if it is still nearest.
            for (int j = 0; j < locations.Length; j++) {
                float distance = Vector3.Distance(locations[j].transform.position , player.transform.position);
                if(distance < minDist && !listPositions.Contains(locations[j].transform.position)) {

                    minTransformation = locations[j].transform;
                    minDist = distance;
                }
            }
            minDist = int.MaxValue;
            listPositions.AddLast(minTransformation.position);
            GameObject go = Instantiate(skeletons[i], minTransformation.position, Quaternion.identity);
            // Health is doubled for these first monsters; attack is unscaled.
            InstantiazaMonstru(go,2.0f,1.0f,1);
            myList[i] = go;
            yield return new WaitForSeconds(3.0f);
        }

        amInstantiatMonstrii = true;
    }
    /// <summary>
    /// Reads enemyHealth and enemyAttack from infoLevels at the current levelMonstri, scales them
    /// and truncates to int (for example, 45 × 2.0 gives 90). It then calls SetInfo on the first
    /// controller found, in the order listed, with a null waypoint and 10 experience. An object
    /// with none of these controllers is left unset.
    /// </summary>
    private void InstantiazaMonstru(GameObject go, float multiplyLife , float multiplyAttack , int level) {

        NorreNex.ArrowWaypointer.Waypoint targetWaypoint = null;

        SkeletonController Sk = go.GetComponent<SkeletonController>();
        OrkController Ok = go.GetComponent<OrkController>();
        GargoyleScript gSc = go.GetComponent<GargoyleScript>();
        HellHoundController hSc = go.GetComponent<HellHoundController>();
        Taurean tSc = go.GetComponent<Taurean>();


        int life = (int) (GameController.instance.infoLevels[GameController.instance.levelMonstri].enemyHealth * multiplyLife);
        int attack = (int)(GameController.instance.infoLevels[GameController.instance.levelMonstri].enemyAttack * multiplyAttack);

        int experientaLaMoarte = 10;

        if(Sk != null) {
            Sk.SetInfo(life,attack,targetWaypoint,experientaLaMoarte);
        }else if(Ok != null) {
            Ok.SetInfo(life, attack, targetWaypoint, experientaLaMoarte);
        } else if (gSc != null) {
            gSc.SetInfo(life, attack, targetWaypoint, experientaLaMoarte);
        } else if (hSc != null) {
            hSc.SetInfo(life, attack, targetWaypoint, experientaLaMoarte);
        } else if (tSc != null) {
            tSc.SetInfo(life, attack, targetWaypoint, experientaLaMoarte);
        }
    }

    /// <summary>
    /// The flag is set in both scenes, but the closing coroutine runs only in "STORYIntro".
    /// </summary>
    public void AmAdaugatViata() {
        amAdaugatPotiuni = true;
        if (GameController.instance.scene.Equals("STORYIntro")) {
            StartCoroutine(AmAdaugatViataCallrutine());
        }
        
    }

    private IEnumerator AmAdaugatViataCallrutine() {
        showHandPotion.GetComponent<Animator>().SetBool("out", true);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("out", true);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("in", false);
        yield return new WaitForSeconds(1.5f);
        showHandPotion.SetActive(false);
        infoPlayerMijloc.SetActive(false);
        StartCoroutine(AiTerminatMisiunea());
    }
    /// <summary>
    /// Activeaza butoanele care sunt nefolosite
    /// </summary>
    private void ActivateButtons() {        
        infoPlayer.SetActive(true);
        for (int i = 0; i < 2; i++) {
            actionButtons[i].SetActive(true);
        }
        StartCoroutine(VartejMagicCallRutine());
    }

    private IEnumerator VartejMagicCallRutine() {
        yield return new WaitForSeconds(0.5f);
        actionButtons[3].SetActive(true);
        showHandVartejMagic.SetActive(true);
        // messageValues here comes from the "STORYIntro22" file, so index 0 is that file's first
        // line.
        textMesajeMijloc.text = messageValues[0];
        infoPlayerMijloc.SetActive(true);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("out", false);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("in", true);

    }

    /// <summary>
    /// VartejMagic, Zdruncinare and Explozie each start their follow-up only on their first call,
    /// and their counters keep counting. VartejMagic leads to the Zdruncinarea hint and button 4,
    /// Zdruncinare leads to the explosion hint and button 2, and Explozie leads to the monster
    /// waves.
    /// </summary>
    public void VartejMagic() {

        Debug.Log("Vartej magic");
        if (contorVartejMagic == 0) {
            StartCoroutine(VartejMagicActivated());
        }
        contorVartejMagic++;
    }

    public void Zdruncinare() {
        Debug.Log("Zdruncinarea");
        if (contorZdruncinare == 0) {
            StartCoroutine(Zdruncinarea());
        }
        contorZdruncinare++;
    }


    public void Explozie() {
        Debug.Log("Explozie");
        if (contorExplozie == 0) {
            StartCoroutine(ExplozieCallRutine());
        }
        contorExplozie++;
    }

    /// <summary>
    /// Fades out the explosion hint, shows messageValues[6] and then [7] for 4 s each, then starts
    /// the first wave.
    /// </summary>
    private IEnumerator ExplozieCallRutine() {
        yield return new WaitForSeconds(2.0f);
        showHandExplosion.GetComponent<Animator>().SetBool("out", true);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("out", true);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("in", false);
        yield return new WaitForSeconds(1.0f);
        showHandExplosion.SetActive(false);
        // The panel was only faded here, not deactivated, so the next message reuses it.
        infoPlayerMijloc.SetActive(true);
        yield return new WaitForSeconds(3.0f);
        textMesajeMijloc.text = messageValues[6];
        infoPlayerMijloc.SetActive(true);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("out", false);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("in", true);

        yield return new WaitForSeconds(4.0f);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("out", true);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("in", false);
        yield return new WaitForSeconds(0.5f);
        infoPlayerMijloc.SetActive(false);

        yield return new WaitForSeconds(2.0f);
        textMesajeMijloc.text = messageValues[7];
        infoPlayerMijloc.SetActive(true);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("out", false);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("in", true);

        yield return new WaitForSeconds(4.0f);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("out", true);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("in", false);
        yield return new WaitForSeconds(0.5f);
        infoPlayerMijloc.SetActive(false);

        StartCoroutine(STORYIntro2MonsterInvocation());
    }

    /// <summary>
    /// Drops the oldest reserved position every 4.5 s and restarts itself with no end. Each
    /// StartCoroutine adds another independent loop, so each wave adds one more removal every 4.5
    /// s.
    /// </summary>
    private IEnumerator CurataLocationList() {

        yield return new WaitForSeconds(4.5f);
        if(listPositions.Count != 0) {
            listPositions.RemoveFirst();
        }
        StartCoroutine(CurataLocationList());
        
    }

    /// <summary>
    /// Spawns four monsters 3 s apart at the nearest free locations, with unscaled health and
    /// attack. It then starts polling, so a wave is polled only after it is fully spawned.
    /// </summary>
    private IEnumerator STORYIntro2MonsterInvocation() {

        StartCoroutine(CurataLocationList());

        storyIntro2Monster = new GameObject[4];
        // minTransformation is not reset between passes, so a pass that finds no free location
        // reuses the previous pass's spot.
        Transform minTransformation = null;
        float minVal = int.MaxValue;
        for (int i = 0; i < 4; i++) {
            for (int j = 0; j < locations.Length; j++) {
                float distance = Vector3.Distance(locations[j].transform.position, player.transform.position);
                if (distance < minVal && !listPositions.Contains(locations[j].transform.position)) {

                    minTransformation = locations[j].transform;
                    minVal = distance;
                }
            }
            minVal = int.MaxValue;

            listPositions.AddLast(minTransformation.position);

            GameObject go = Instantiate(skeletons[i], minTransformation.position, Quaternion.identity);
            InstantiazaMonstru(go, 1.0f, 1.0f, 1);
            storyIntro2Monster[i] = go;
            yield return new WaitForSeconds(3.0f);
        }

        StartCoroutine(RecursiveStoryIntro2());
    }

    /// <summary>
    /// Checks every 5 s whether the current wave is dead. If waves remain, it starts the next wave
    /// and lets that wave's own poll take over. If none remain, it finishes the level once the last
    /// wave is dead.
    /// </summary>
    private IEnumerator RecursiveStoryIntro2() {
        yield return new WaitForSeconds(5.0f);
        if (storyintro2RundeMonstri != 0) {
            if (AmOmoratMonstrii(storyIntro2Monster)) {
                // The new wave starts its own poll once all four are spawned, so this one ends.
                StartCoroutine(STORYIntro2MonsterInvocation());
                storyintro2RundeMonstri--;
            } else {
                StartCoroutine(RecursiveStoryIntro2());
            }
            
        } else if (AmOmoratMonstrii(storyIntro2Monster)) {
            // The guard stops the finish sequence from starting more than once.
            if (!STORYIntro2levelFinish) {
                StartCoroutine(STORYIntro2levelFinishCallRutine());
                STORYIntro2levelFinish = true;
            }
            
        } else {
            StartCoroutine(RecursiveStoryIntro2());
        }
    }

    /// <summary>
    /// After 4 s it shows messageValues[9], so the "STORYIntro22" text needs at least ten lines; it
    /// then reports the win.
    /// </summary>
    private IEnumerator STORYIntro2levelFinishCallRutine() {
        yield return new WaitForSeconds(4.0f);
        textMesajeMijloc.text = messageValues[9];
        infoPlayerMijloc.SetActive(true);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("out", false);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("in", true);
        yield return new WaitForSeconds(3.0f);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("out", true);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("in", false);
        yield return new WaitForSeconds(1.0f);
        infoPlayerMijloc.SetActive(false);
        playerAdapter.ISWin();
    }


    /// <summary>
    /// Fades out the Zdruncinarea hint and shows messageValues[4] for 2 s. It then loads [5] while
    /// the panel is hidden and shows it after the explosion button and hint appear.
    /// </summary>
    private IEnumerator Zdruncinarea() {
        yield return new WaitForSeconds(3.0f);
        showHandZdruncinarea.GetComponent<Animator>().SetBool("out", true);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("out", true);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("in", false);
        yield return new WaitForSeconds(0.5f);
        showHandZdruncinarea.SetActive(false);
        infoPlayerMijloc.SetActive(false);

        yield return new WaitForSeconds(1.0f);
        textMesajeMijloc.text = messageValues[4];
        infoPlayerMijloc.SetActive(true);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("out", false);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("in", true);
        yield return new WaitForSeconds(2.0f);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("out", true);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("in", false);
        yield return new WaitForSeconds(0.5f);
        infoPlayerMijloc.SetActive(false);

        textMesajeMijloc.text = messageValues[5];
        yield return new WaitForSeconds(2.0f);
        actionButtons[2].SetActive(true);
        showHandExplosion.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        infoPlayerMijloc.SetActive(true);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("out", false);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("in", true);



    }

    /// <summary>
    /// Fades the opening prompt and the VartejMagic hint, shows messageValues[2], then hands off
    /// the rest of the sequence.
    /// </summary>
    private IEnumerator VartejMagicActivated() {
        yield return new WaitForSeconds(0.5f);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("out", true);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("in", false);
        yield return new WaitForSeconds(1.0f);
        infoPlayerMijloc.SetActive(false);
        yield return new WaitForSeconds(1.0f);
        showHandVartejMagic.GetComponent<Animator>().SetBool("out", true);
        yield return new WaitForSeconds(0.5f);
        showHandVartejMagic.SetActive(false);
        textMesajeMijloc.text = messageValues[2];
        infoPlayerMijloc.SetActive(true);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("out", false);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("in", true);
        StartCoroutine(VartejMagicDeactiveazaText());


    }
    /// <summary>
    /// After 5 s it hides [2], loads [3] while hidden, and shows it 3 s later with button 4 and the
    /// Zdruncinarea hint.
    /// </summary>
    private IEnumerator VartejMagicDeactiveazaText() {
        yield return new WaitForSeconds(5.0f);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("out", true);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("in", false);
        yield return new WaitForSeconds(1.0f);
        infoPlayerMijloc.SetActive(false);
        textMesajeMijloc.text = messageValues[3];
        yield return new WaitForSeconds(3.0f);
        infoPlayerMijloc.SetActive(true);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("out", false);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("in", true);
        actionButtons[4].SetActive(true);
        showHandZdruncinarea.SetActive(true);
    }



    /// <summary>
    /// Shows messageValues[6] from the "STORYIntro1" file and reports the win 3 s later.
    /// </summary>
    private IEnumerator AiTerminatMisiunea() {
        yield return new WaitForSeconds(0.5f);
        textMesajeMijloc.text = messageValues[6];
        infoPlayerMijloc.SetActive(true);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("out", false);
        infoPlayerMijloc.GetComponent<Animator>().SetBool("in", true);
        yield return new WaitForSeconds(3.0f);
        playerAdapter.ISWin();
    }
}
