/*
 * Runs one stop on an arrow-guided route: when the player enters its trigger it hides itself,
 * switches the controller's arrow off and spawns enemies at the points in locations. On an
 * ordinary stop it spawns waves of four monsters, as many waves as the level data asks for. When
 * the last wave is dead it fades out the FadeOut objects and asks the WaypointController to change
 * target and show the arrow again. On the final stop it spawns one or two bosses plus pairs of
 * helpers, adding pairs until the boss objects are gone, then lets the controller call WinPlayer.
 * Every step after the first spawn happens in AMuritUnMonstru, which must run once for each
 * monster death.
 */
using UnityEngine;
using System;
using System.Collections;

namespace NorreNex.ArrowWaypointer
{
    public class Waypoint : MonoBehaviour
    {

        [HideInInspector]
        public WaypointController waypointController; // Don't touch this //
        public int radius;                            // The radius arround the waypointwhere you will win an amount of points//
        [HideInInspector]
        public int waypointNumber;                    // Don't touch this //

        /// <summary>
        /// Waves still to spawn on an ordinary stop. It is set from the level data on arrival and
        /// lowered by one as each wave starts.
        /// </summary>
        [SerializeField]
        private int nrGrupe;
        /// <summary>
        /// The reroll loops in the spawners end only when a different index comes up, so level1 and
        /// level2 each need at least two entries.
        /// </summary>
        [SerializeField]
        private GameObject[] level1;
        [SerializeField]
        private GameObject[] level2;
        /// <summary>
        /// Index 0 is spawned when bosiDeInvocat is 1 or 2; index 1 only when it is 2.
        /// </summary>
        [SerializeField]
        private GameObject[] level3;
        /// <summary>
        /// Spawn points. The spawners always draw two different indices here, so at least two
        /// points are needed.
        /// </summary>
        [SerializeField]
        private Transform[] locations;
        [SerializeField]
        private GameObject key;
        /// <summary>
        /// Each entry in fadeIn and FadeOut needs an Animator on itself and a BoxCollider on itself
        /// or a child, since both are used without null checks.
        /// </summary>
        [SerializeField]
        private GameObject[] fadeIn;
        [SerializeField]
        private GameObject[] FadeOut;
        /// <summary>
        /// The spawned bosses are kept so the boss phase can test whether these objects still
        /// exist.
        /// </summary>
        private GameObject boss;
        private GameObject boss2;
        /// <summary>
        /// Monsters of the current ordinary wave not yet reported dead; zero ends the wave.
        /// </summary>
        private int monstriInViata;
        /// <summary>
        /// In the boss phase, the deaths still expected before the bosses are rechecked. It starts
        /// at bosiDeInvocat - 1 and grows by 2 with each helper pair.
        /// </summary>
        private int ajutoriBoss;
        /// <summary>
        /// Set on the final stop; it chooses which branch of AMuritUnMonstru handles each death.
        /// </summary>
        private bool amInvocatBossul;
        private bool bossulAmurit;
        private int bosiMorti;
        /// <summary>
        /// Only the values 1 and 2 make InstantiereBoss spawn a boss.
        /// </summary>
        public int bosiDeInvocat = 1;
      
        void Start()
        {
            // With two bosses ajutoriBoss starts at 1, so the first helper pair lifts it to 3.
            if (bosiDeInvocat>1)
            {
                ajutoriBoss = bosiDeInvocat-1;
            }
        }

        void OnTriggerEnter(Collider col)
        {
            if (col.gameObject.tag == "Player")
            {
                FadeInAnimations();
                waypointController.DeactivateArrow();
                // Turning off the collider and renderer stops the trigger from firing a second
                // time and hides the marker.
                GetComponent<BoxCollider>().enabled = false;
                GetComponent<MeshRenderer>().enabled = false;
                if (key!=null)
                {
                    key.SetActive(false);
                }
                if (waypointController.IsLatesPoint())
                {
                    Debug.Log("Kill the BOSS!");
                    StartCoroutine(InstantiereBoss(locations));
                    // The coroutine's first step is a 0.5 s wait, so this flag is already set
                    // before any boss or helper exists to die.
                    amInvocatBossul=true;
                }
                else
                {
                    // The level data is indexed by currentLevel - 1, so currentLevel counts from
                    // 1. A value of 0 or less starts no wave.
                    nrGrupe = GameController.instance.infoLevels[GameController.instance.currentLevel-1].CUSTOMnrGrupeRunda;
                    if (nrGrupe>0)
                    {
                        StartCoroutine(InstantiereLevel12Monstri(locations));
                    }
                } 
            }
        }

        void FadeInAnimations()
        {
            if (fadeIn!=null)
            {
                // Turns on each object's collider and switches its Animator to the fadeIn state.
                for (int i=0;i<fadeIn.Length;i++)
                {
                    Animator anim= fadeIn[i].GetComponent<Animator>();
                    BoxCollider box=fadeIn[i].GetComponentInChildren<BoxCollider>();
                    box.enabled = true;
                    anim.SetBool("fadeIn",true);
                    anim.SetBool("fadeOut", false);
                }
            }
        }

        void FadeOutAnimations()
        {
            if (FadeOut!=null)
            {
                for (int i = 0; i < FadeOut.Length; i++)
                {
                    Animator anim = FadeOut[i].GetComponent<Animator>();
                    BoxCollider box = FadeOut[i].GetComponentInChildren<BoxCollider>();
                    // The mirror of FadeInAnimations: colliders go off and the Animator switches
                    // to fadeOut.
                    box.enabled = false;
                    anim.SetBool("fadeOut", true);
                    anim.SetBool("fadeIn", false);
                }
            }
        }


        private IEnumerator InstantiereLevel12Monstri(Transform[] tr)
        {              
                // Lowered before any spawn, so AMuritUnMonstru sees only the waves still to come.
                nrGrupe--;
                // The last prefab and location index, shared by both branches. They start at 0, so
                // the first monster never uses prefab 0 or point 0, and a level 2 index also
                // blocks the same level1 index next time.
                int auxValSelectedMov = 0;
                int auxValLocationPoz = 0;
                // The whole group is counted before the first spawn, so a monster killed early
                // does not end the group while the rest are still waiting to appear.
                monstriInViata += 4;
                for (int i = 0; i < 4; i++)
                {
                    // Integer Random.Range leaves out the maximum, so val is 0 or 1 and each
                    // monster is level 1 or level 2 with even odds.
                    int val = UnityEngine.Random.Range(0, 2);
                    switch (val)
                    {
                        case 0:
                            // Each monster waits 0.5 s before and 1 s after it spawns, so a wave
                            // of four takes about 6 s.
                            yield return new WaitForSeconds(0.5f);
                            int valSelectedMov = UnityEngine.Random.Range(0, level1.Length);
                            // The range uses locations.Length while the index goes into tr; every
                            // caller passes locations.
                            int valLocationPoz = UnityEngine.Random.Range(0, locations.Length);
                            while (auxValSelectedMov == valSelectedMov)
                            {
                                valSelectedMov = UnityEngine.Random.Range(0, level1.Length);
                            }
                            while (auxValLocationPoz == valLocationPoz)
                            {
                                valLocationPoz = UnityEngine.Random.Range(0, locations.Length);
                            }
                            GameObject go = Instantiate(level1[valSelectedMov], tr[valLocationPoz].position, Quaternion.identity);
                            // Level 1 monsters keep the base stats from the level data unscaled.
                            InstantiazaMonstru(go, 1f, 1f, 1);
                            auxValSelectedMov = valSelectedMov;
                            auxValLocationPoz = valLocationPoz;
                            yield return new WaitForSeconds(1f);
                            break;
                        case 1:
                            yield return new WaitForSeconds(0.5f);
                            int valSelectedMov2 = UnityEngine.Random.Range(0, level2.Length);
                            int valLocationPoz2 = UnityEngine.Random.Range(0, locations.Length);
                            while (auxValSelectedMov == valSelectedMov2)
                            {
                                valSelectedMov2 = UnityEngine.Random.Range(0, level2.Length);
                            }
                            while (auxValLocationPoz == valLocationPoz2)
                            {
                                valLocationPoz2 = UnityEngine.Random.Range(0, locations.Length);
                            }
                            GameObject go2 = Instantiate(level2[valSelectedMov2], tr[valLocationPoz2].position, Quaternion.identity);
                            // Level 2 monsters get double health, 1.5 times attack and the level 2
                            // XP rate.
                            InstantiazaMonstru(go2, 2f, 1.5f, 2);
                            auxValSelectedMov = valSelectedMov2;
                            auxValLocationPoz = valLocationPoz2;
                            yield return new WaitForSeconds(1f);
                            break;
                    }
                }
        }

        private IEnumerator InstantiereAjutoareBoss(Transform[] tr)
        {
            // The pair is counted before the wait, so neither helper can die before it is counted.
            ajutoriBoss += 2;
            yield return new WaitForSeconds(0.5f);
            int valSelectedMov = UnityEngine.Random.Range(0, level1.Length);
            int valLocationPoz = UnityEngine.Random.Range(0, locations.Length);
            int valSelectedMov1 = UnityEngine.Random.Range(0, level2.Length);
            int valLocationPoz1 = UnityEngine.Random.Range(0, locations.Length);
            // The two helpers take different spawn points. The level2 index is also rerolled to
            // differ from the level1 index, although they point into different arrays.
            while (valLocationPoz == valLocationPoz1)
            {
                valLocationPoz1 = UnityEngine.Random.Range(0, locations.Length);
            }
            while (valSelectedMov == valSelectedMov1)
            {
                valSelectedMov1 = UnityEngine.Random.Range(0, level2.Length);
            }
            GameObject go = Instantiate(level1[valSelectedMov], tr[valLocationPoz].position, Quaternion.identity);
            InstantiazaMonstru(go, 1f,1f,1);
            yield return new WaitForSeconds(1f);
            GameObject go1 = Instantiate(level2[valSelectedMov1], tr[valLocationPoz1].position, Quaternion.identity);
            // The second helper is a level 2 monster, but it gets 1.5 times health and attack,
            // where level 2 wave monsters get double health.
            InstantiazaMonstru(go1, 1.5f, 1.5f, 2);
        }

        private IEnumerator InstantiereBoss(Transform[] tr)
        {
            yield return new WaitForSeconds(0.5f);
            // Two different points are drawn even when only one boss spawns.
            int valLocationPoz = UnityEngine.Random.Range(0, locations.Length);
            int valLocationPoz2 = UnityEngine.Random.Range(0, locations.Length);
            while (valLocationPoz==valLocationPoz2)
            {
                valLocationPoz2 = UnityEngine.Random.Range(0, locations.Length);
            }
            // Any other bosiDeInvocat spawns no boss but still starts the helpers below.
            if (bosiDeInvocat == 2)
            {
                boss = Instantiate(level3[0], tr[valLocationPoz].position, Quaternion.identity);
                InstantiazaMonstru(boss, 1f,1f, 3);
                yield return new WaitForSeconds(1.5f);
                boss2 = Instantiate(level3[1], tr[valLocationPoz2].position, Quaternion.identity);
                InstantiazaMonstru(boss2, 1f, 1f, 3);
            }
            else if (bosiDeInvocat == 1)
            {
                boss = Instantiate(level3[0], tr[valLocationPoz].position, Quaternion.identity);
                InstantiazaMonstru(boss, 1f, 1f, 3);
            }
            // The first helper pair starts only after the bosses, so the boss objects are set
            // before AMuritUnMonstru can check them.
            StartCoroutine(InstantiereAjutoareBoss(locations));
        }

        private void InstantiazaMonstru(GameObject go, float multiplyLife, float multiplyAttack, int level)
        {
            // The five controller types are tried in this order, and only the first one found gets
            // SetInfo.
            SkeletonController sk = go.GetComponent<SkeletonController>();
            OrkController ork = go.GetComponent<OrkController>();
            GargoyleScript gargo = go.GetComponent<GargoyleScript>();
            HellHoundController hell = go.GetComponent<HellHoundController>();
            Taurean taurean = go.GetComponent<Taurean>();

            // Stats come from the levelMonstri row, not currentLevel - 1. The cast truncates: an
            // enemyHealth of 45 with multiplyLife 1.5 gives 67.5, stored as 67.
            int health = (int)(GameController.instance.infoLevels[GameController.instance.levelMonstri].enemyHealth * multiplyLife);
            int attack = (int)(GameController.instance.infoLevels[GameController.instance.levelMonstri].enemyAttack * multiplyAttack);
            // Base XP is 10. For level 3 the multiplier grows in steps of 5 levels: currentLevel 7
            // falls in the "<= 10" tier and gives 10 * 20 = 200. Above 60 no tier matches and the
            // base 10 is kept.
            int enemyXp = 10;
            if (level ==3)
            {
                
                if (GameController.instance.currentLevel <= 5)
                {
                    enemyXp *= 15;
                }
                else
                {
                    if (GameController.instance.currentLevel <= 10)
                    {
                        enemyXp *= 20;
                    }
                    else
                    {
                        if (GameController.instance.currentLevel <= 15)
                        {
                            enemyXp *= 25;
                        }
                        else
                        {
                            if (GameController.instance.currentLevel <= 20)
                            {
                                enemyXp *= 30;
                            }
                            else
                            {
                                if (GameController.instance.currentLevel <= 25)
                                {
                                    enemyXp *= 35;
                                }
                                else
                                {
                                    if (GameController.instance.currentLevel <= 30)
                                    {
                                        enemyXp *= 40;
                                    }
                                    else
                                    {
                                        if (GameController.instance.currentLevel <= 35)
                                        {
                                            enemyXp *= 45;
                                        }
                                        else
                                        {
                                            if (GameController.instance.currentLevel <= 40)
                                            {
                                                enemyXp *= 50;
                                            }
                                            else
                                            {
                                                if (GameController.instance.currentLevel <= 45)
                                                {
                                                    enemyXp *= 55;
                                                }
                                                else
                                                {
                                                    if (GameController.instance.currentLevel <= 50)
                                                    {
                                                        enemyXp *= 60;
                                                    }
                                                    else
                                                    {
                                                        if (GameController.instance.currentLevel <= 55)
                                                        {
                                                            enemyXp *= 65;
                                                        }
                                                        else
                                                        {
                                                            if (GameController.instance.currentLevel <= 60)
                                                            {
                                                                enemyXp *= 70;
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
                }
                
                // Bosses get ten times health and double attack on top of the multipliers, so an
                // enemyHealth of 100 gives 1000.
                health *= 10;
                attack *= 2;
            }
            else
            {
                // Level 2 gives 10 * 3 = 30 XP; level 1 keeps 10.
                if (level == 2)
                {
                    enemyXp *= 3;
                }
            }
            

                // An object with none of these components gets no stats and is never handed this
                // Waypoint.
                if (sk != null)
                {
                    sk.SetInfo(health, attack, this, enemyXp);
                }
                else
                {
                    if (ork != null)
                    {
                        ork.SetInfo(health, attack, this, enemyXp);
                    }
                    else
                    {
                        if (gargo != null)
                        {
                            gargo.SetInfo(health, attack, this, enemyXp);
                        }
                        else
                        {
                            if (hell != null)
                            {
                                hell.SetInfo(health, attack, this, enemyXp);
                            }
                            else
                            {
                                if (taurean != null)
                                {
                                    taurean.SetInfo(health, attack, this, enemyXp);
                                }
                            }
                        }
                    }
                }
            
        }

        /// <summary>
        /// Ordinary stop, traced with CUSTOMnrGrupeRunda 2: arrival leaves nrGrupe at 1 and
        /// monstriInViata at 4. The fourth death brings the count to 0, and a second wave follows 4
        /// s later, leaving nrGrupe at 0. Four more deaths then fade out and hand the arrow to the
        /// next target.
        /// </summary>
        public void AMuritUnMonstru()
        {
            if (!amInvocatBossul)
            {
                monstriInViata--;
                // Only the exact count of zero ends a wave, so each spawned monster must report
                // its death exactly once.
                if (monstriInViata == 0)
                {
                    if (nrGrupe > 0)
                    {
                        StartCoroutine(InstantiazaMonstri());
                    }
                    else
                    {
                        if (nrGrupe == 0)
                        {
                            FadeOutAnimations();
                            waypointController.ChangeTarget();
                            waypointController.ActivateArrow();
                        }
                    }
                }
            }
            else
            {
                // One boss, traced: the first pair sets ajutoriBoss to 2. Two helper deaths bring
                // it to 0; the boss still exists, so a new pair sets it to 2. The boss dies (1),
                // then a helper (0); the boss object is gone, so bossulAmurit is set. The last
                // helper's death finds the counter at 0 and reaches WinPlayer.
                if (!bossulAmurit || ajutoriBoss>0)
                {
                    ajutoriBoss--;
                    // With two bosses the recheck also runs at a count of 1, since one of the two
                    // bosses' deaths is paid for by the head start set in Start.
                    if (ajutoriBoss == 0 ||(ajutoriBoss==1 && bosiDeInvocat>1))
                    {
                        // Each check counts the bosses dead now, so a destroyed boss is not
                        // counted again.
                        bosiMorti = 0;
                        if (bosiDeInvocat==2)
                        {
                            CheckIfBossIsDied(boss);
                            CheckIfBossIsDied(boss2);
                        }
                        else if (bosiDeInvocat==1)
                        {
                            CheckIfBossIsDied(boss);
                        }
                        // Any boss still present brings another helper pair, so the boss phase
                        // goes on until all boss objects are gone.
                        if (bosiMorti<bosiDeInvocat)
                        {
                            StartCoroutine(InstantiereAjutoareBoss(locations));
                        }
                        else
                        {
                            bossulAmurit = true;
                            Debug.Log("Felicitari, ai invins!");
                        }
                    }
                }
                else
                {
                    // The win comes only from a death reported while bossulAmurit is set and the
                    // counter is already 0.
                    if (ajutoriBoss == 0)
                    {
                        waypointController.WinPlayer();
                    }
                }
            }
        }


        private IEnumerator InstantiazaMonstri()
        {
            // Waits 4 s between the end of one wave and the start of the next.
            yield return new WaitForSeconds(4f);
            StartCoroutine(InstantiereLevel12Monstri(locations));

        }

    
        /// <summary>
        /// bosiMorti rises only in the catch, when reading the boss object throws, as it does once
        /// the object is destroyed or was never set. AMuritUnMonstru calls this for that effect and
        /// does not read the returned isDiedMonster result.
        /// </summary>
        private bool CheckIfBossIsDied(GameObject boss)
        {
            bool valiDa = false;
            try
            {
                SkeletonController sk = boss.GetComponent<SkeletonController>();
                OrkController ork = boss.GetComponent<OrkController>();
                GargoyleScript gargo = boss.GetComponent<GargoyleScript>();
                HellHoundController hell = boss.GetComponent<HellHoundController>();
                Taurean taurean = boss.GetComponent<Taurean>();

                if (sk != null)
                {
                    valiDa = sk.isDiedMonster();
                }
                else
                {
                    if (ork != null)
                    {
                        valiDa = ork.isDiedMonster();
                    }
                    else
                    {
                        if (gargo != null)
                        {
                            valiDa = gargo.isDiedMonster();
                        }
                        else
                        {
                            if (hell != null)
                            {
                                valiDa = hell.isDiedMonster();
                            }
                            else
                            {
                                if (taurean != null)
                                {
                                    valiDa = taurean.isDiedMonster();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                valiDa = true;
                bosiMorti++;
            }
            return valiDa;
        }
    }
}
