/*
 * Every 4 seconds spawns a random monster at a random location, skipping the spawn while 6 or more
 * are alive, until 35 have been spawned. Once all 35 exist and every one has died, it reports the
 * win to adapterAttacks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnMonsterCristallevel : MonoBehaviour
{
    [SerializeField]
    GameObject[] monsters;
    [SerializeField]
    Transform[] locations;
    [SerializeField]
    AdapterAttacks adapterAttacks;
    int skeletoniInvocati=0;
    int monstriInViata=0;
    int mesajeEnd;
    private void Awake()
    {
        mesajeEnd = 35;
        StartCoroutine(InstantiazaMonstriCallRutine());
    }
    IEnumerator InstantiazaMonstriCallRutine()
    {
        yield return new WaitForSeconds(4);
        // Any exception from spawning is swallowed, so the coroutine still reschedules itself.
        try
        {
            if(monstriInViata<6)
            {
                InstantiazaMonstru();
            }
            
        }
        catch(System.Exception)
        {

        }
        if (skeletoniInvocati < mesajeEnd)
        {
            StartCoroutine(InstantiazaMonstriCallRutine());
        }
    }
    void InstantiazaMonstru()
    {
        int valMonster = Random.Range(0, monsters.Length);
        int valLocation = Random.Range(0, locations.Length);
        GameObject go = Instantiate(monsters[valMonster], locations[valLocation].transform.position, Quaternion.identity);
        InstantiazaMonstru(go, 1f, 1f,1);
        skeletoniInvocati++;
        monstriInViata++;
    }
    public void AMuritMonstrul()
    {
        monstriInViata--;
        // Both counts are needed, because zero alive also happens between spawns early in the
        // level.
        if(skeletoniInvocati==mesajeEnd && monstriInViata ==0)
        {
            adapterAttacks.ISWin();
        }
    }
    void InstantiazaMonstru(GameObject go, float multiplyLife, float multiplyAttack,int level)
    {
        // Only a SkeletonController receives stats and this spawner; other monsters are counted
        // but get neither.
        SkeletonController skelet = go.GetComponent<SkeletonController>();
        int med = (int)(GameController.instance.infoLevels[GameController.instance.levelMonstri].enemyHealth * multiplyLife);
        int att = (int)(GameController.instance.infoLevels[GameController.instance.levelMonstri].enemyAttack * multiplyAttack);
        int reward = 10;
        if (skelet != null)
        {
            skelet.SetInfo(med, att, this,reward);
        }
    }
}
