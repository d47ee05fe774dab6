/*
 * Starts monster waves at preset locations as the player approaches them. Each physics step picks
 * the unused location nearest the player. A wave starts there only when no spawned monster is
 * alive, no wave is running and that location is within 15 units; a coroutine then spawns four
 * monsters 2 seconds apart and the location is marked used. Monster stats scale with the current
 * GameController level, and monsters receive this spawner through SetInfo so that
 * AmOmoratUnMonstru can lower the live count. SetPlayerInstance must run before the first
 * FixedUpdate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnMonster : WaveSpawn
{
    [SerializeField]
    GameObject[] locations;
    [SerializeField]
    GameObject[] lowMonster;
    [SerializeField]
    GameObject[] normalMonster;
    [SerializeField]
    GameObject[] highMonster;
    int monstriInViata;

    /// <summary>
    /// Holds one flag per location, with the same indices as locations; a used location is never
    /// picked again.
    /// </summary>
    bool[] amInvocat;
    float minDistance;
    float distance;
    int poz;
    GameObject playerInstance;
    bool potInstantia=true;
    private void Awake()
    {
        amInvocat = new bool[locations.Length];
        monstriInViata = 0;
        minDistance = int.MaxValue;
    }
    private void FixedUpdate()
    {
        // Start high each step so the nearest unused location is chosen anew.
        minDistance = int.MaxValue;
        for (int i = 0; i < locations.Length; i++)
        {
            if(!amInvocat[i])
            {
                distance = Vector3.Distance(locations[i].transform.position, playerInstance.transform.position);
                if (distance < minDistance)
                {
                    minDistance = distance;
                    poz = i;
                }
            }
        }
        // When every location is used, poz keeps an already-used index and no wave starts.
        if(!amInvocat[poz])
        {
            if (monstriInViata == 0 && potInstantia)
            {
                if (minDistance < 15f)
                {
                    // The array includes the location's own transform as well as its descendants,
                    // and the coroutine reads four entries from it.
                    Transform[] trs = locations[poz].GetComponentsInChildren<Transform>();
                    StartCoroutine(InstantiereLowMonstri(trs));
                    potInstantia = false;
                    amInvocat[poz] = true;
                }
            }
        }
        

        
    }
    public void SetPlayerInstance(GameObject player)
    {
        playerInstance = player;
    }
    IEnumerator InstantiereLowMonstri(Transform[] tr)
    {
        // Spawns three low monsters, then one normal monster with 1.5x health and 3x attack;
        // potInstantia reopens 2 seconds after the last spawn.
        int valPoz = Random.Range(0, lowMonster.Length);
        GameObject go= Instantiate(lowMonster[valPoz], tr[0].position, Quaternion.identity);
        InstantiazaMonstru(go, 1, 1);
        yield return new WaitForSeconds(2f);
        int valPoz1 = Random.Range(0, lowMonster.Length);
        GameObject go1=Instantiate(lowMonster[valPoz1], tr[1].position, Quaternion.identity);
        InstantiazaMonstru(go1,1,1);
        yield return new WaitForSeconds(2f);
        int valPoz2 = Random.Range(0, lowMonster.Length);
        GameObject go2= Instantiate(lowMonster[valPoz2], tr[2].position, Quaternion.identity);
        InstantiazaMonstru(go2,1,1);
        yield return new WaitForSeconds(2f);
        int valPoz3 = Random.Range(0, normalMonster.Length);
        GameObject go3= Instantiate(normalMonster[valPoz3], tr[3].position, Quaternion.identity);
        InstantiazaMonstru(go3, 1.5f, 3);
        yield return new WaitForSeconds(2f);
        potInstantia = true;
        
    }
    void InstantiazaMonstru(GameObject go,float multiplyLife,float multiplyAttack)
    {
        // Multiplies the base stats for the current monster level by the multipliers and truncates
        // them: health 100 at 1.5 gives 150.
        int med = (int)(GameController.instance.infoLevels[GameController.instance.levelMonstri].enemyHealth*multiplyLife);
        int att = (int)(GameController.instance.infoLevels[GameController.instance.levelMonstri].enemyAttack * multiplyAttack);
        SkeletonController sk = go.GetComponent<SkeletonController>();
        OrkController ork = go.GetComponent<OrkController>();
        GargoyleScript gargo = go.GetComponent<GargoyleScript>();
        HellHoundController hell = go.GetComponent<HellHoundController>();
        // Only the first controller found receives stats, with a reward of 10.
        if (sk != null)
        {
            sk.SetInfo(med, att, this, 10);
        }
        else if (ork != null)
        {
            ork.SetInfo(med, att, this, 10);
        }
        else if (gargo != null)
        {
            gargo.SetInfo(med, att, this, 10);
        }
        else if (hell != null)
        {
            hell.SetInfo(med, att, this, 10);
        }

        monstriInViata++;
    }
    public override void AmOmoratUnMonstru()
    {
        monstriInViata--;
    }
}
