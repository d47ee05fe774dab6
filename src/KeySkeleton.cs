/*
 * Runs a timed loop that spawns enemies near the player, drops two key objects at set spawn counts
 * and ends the level with a win sequence. InvoacaMonstri ticks every 2 seconds and takes at most
 * one action per tick: a message, a key drop, the end sequence or a single spawn. Spawns and key
 * drops both use GetInstantiationPoz, which records each point it picks in listPositions.
 * CurataLocationList forgets the oldest record every 5.5 seconds, so recently used points are
 * skipped for a while.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class KeySkeleton : MonoBehaviour
{
    [SerializeField]
    private GameObject[] monsters;
    [SerializeField]
    private GameObject keyPrefab;

    [SerializeField]
    private Transform[] locations;

    [SerializeField]
    private CUSTOMMessagePlayerIcon message;

    [SerializeField]
    private AdapterAttacks adapterAttacks;

    [SerializeField]
    private Text keyTextUpdate;

    /// <summary>
    /// Recently used spawn points, oldest first; GetInstantiationPoz skips any location whose
    /// position is in here.
    /// </summary>
    private LinkedList<Vector3> listPositions;
    private GameObject playerRef;

    /// <summary>
    /// Total enemies spawned, compared against primaCheie, aDouaCheie and mesajeEnd to choose each
    /// tick's action.
    /// </summary>
    private int skeletoniInvocati;
    private int primaCheie;
    private int aDouaCheie;
    private int monstriInViata;
    private int mesajeEnd;

    private bool amInstantiatPrimaCheie;
    private bool amInstantiatAdouaCheie;
    private bool amFisatRetragereMsg;

    void Awake()
    {
        primaCheie = 30;
        aDouaCheie = 55;

        mesajeEnd = 60;
        monstriInViata = 0;
        skeletoniInvocati = 0;

        amInstantiatPrimaCheie = false;
        amInstantiatAdouaCheie = false;
        amFisatRetragereMsg= false;

        StartCoroutine(InvoacaMonstri());

        // The loop started above first acts after 2 seconds, so playerRef is set before any
        // GetInstantiationPoz call measures from it.
        playerRef = adapterAttacks.getPlayerRef();
        listPositions = new LinkedList<Vector3>();

        StartCoroutine(CurataLocationList());
    }

    IEnumerator InvoacaMonstri() 
    {
        yield return new WaitForSeconds(2f);

        // The next run is scheduled before this tick's work, so the 2-second cadence continues
        // even while a key branch waits 1.5 seconds.
        StartCoroutine(InvoacaMonstri());

        if (skeletoniInvocati == 1)
        {
            message.ShowMessageNr(0);
        }

        // Example: on the tick where the count reaches 30, the first key drops instead of an
        // enemy. The count stays at 30, so only the flag lets later ticks fall through to
        // spawning.
        if (skeletoniInvocati == primaCheie && !amInstantiatPrimaCheie)
        {
            message.ShowMessageNr(1);

            yield return new WaitForSeconds(1.5f);

            Instantiate(Resources.Load("Achivements/key_gold_Story5", typeof(GameObject)), GetInstantiationPoz().position, Quaternion.identity);

            amInstantiatPrimaCheie = true;
            keyTextUpdate.text = "1/3";
        }
        else
        {
            if (skeletoniInvocati == aDouaCheie && !amInstantiatAdouaCheie)
            {
                message.ShowMessageNr(2);
                amInstantiatAdouaCheie = true;

                yield return new WaitForSeconds(1.5f);

                Instantiate(Resources.Load("Achivements/key_gold_Story5", typeof(GameObject)), GetInstantiationPoz().position, Quaternion.identity);

                keyTextUpdate.text = "2/3";
            }
            else
            {
                // The end needs exactly 60 spawns and no enemy alive; spawning stops at 60, so
                // this branch then waits on deaths alone.
                if (skeletoniInvocati == mesajeEnd && !amFisatRetragereMsg && monstriInViata <= 0 )
                {
                    amFisatRetragereMsg = true;
                    message.ShowMessageNr(4);

                    StartCoroutine(AfisareWinPanel());
                }
                else
                {

                    // At most four enemies are alive at once; a tick with four alive spawns
                    // nothing.
                    if (skeletoniInvocati < mesajeEnd && monstriInViata < 4)
                    {
                        InstantiazaMonstru();
                    }
                }
            }
        }
    }

    IEnumerator AfisareWinPanel()
    {
        yield return new WaitForSeconds(4f);

        message.ShowMessageNr(5);

        yield return new WaitForSeconds(5f);

        adapterAttacks.ISWin();
    }

    private void InstantiazaMonstru()
    {
        int val = UnityEngine.Random.Range(0, monsters.Length);

        GameObject monsterInstance = Instantiate(monsters[val], GetInstantiationPoz().position, Quaternion.identity);
        InstantiazaMonstru(monsterInstance, 1,1, 1);
        skeletoniInvocati++;
        monstriInViata++;

    }

    public void AMuritMonstrul()
    {
        monstriInViata--;
    }

    private void InstantiazaMonstru(GameObject go, float multiplyLife, float multiplyAttack, int level)
    {
        SkeletonController sc = go.GetComponent<SkeletonController>();

        // Stats come from the current monster level's entry, scaled and then truncated to int;
        // with both multipliers at 1 only the truncation changes them.
        int healthValue = (int)(GameController.instance.infoLevels[GameController.instance.levelMonstri].enemyHealth * multiplyLife);
        int attackValue = (int)(GameController.instance.infoLevels[GameController.instance.levelMonstri].enemyAttack * multiplyAttack);

        int experientaLaMoarte = 10;

        if (sc != null)
        {
            sc.SetInfo(healthValue, attackValue, this, experientaLaMoarte);
        }
    }

    IEnumerator CurataLocationList()
    {
        yield return new WaitForSeconds(5.5f);

        if (listPositions.Count != 0)
            listPositions.RemoveFirst();

        StartCoroutine(CurataLocationList());
    }

    private Transform GetInstantiationPoz()
    {
        Transform target = null;
        float distance = int.MaxValue; //Init

        for (int i = 0; i < locations.Length; i++)
        {
            float tempDistance = Vector3.Distance(locations[i].transform.position, playerRef.transform.position);
            if (tempDistance < distance && !listPositions.Contains(locations[i].transform.position))
            {
                target = locations[i].transform;
                distance = tempDistance;
            }
        }

        distance = int.MaxValue;

        listPositions.AddLast(target.position);

        return target;
    }
}
