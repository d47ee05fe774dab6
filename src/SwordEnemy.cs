/*
 * Deals an enemy's attack to the player when its weapon trigger touches the player during an
 * Attack1 or Attack2 animation state, or touches a CrystalHit collider in any state, before 85% of
 * the current loop. Damage always goes to the player found by tag at Start, whatever collider was
 * hit. The attack value comes from whichever enemy controller is assigned. A random hit effect is
 * spawned at most once per 3.5 seconds, with lookMagic as the gate and a coroutine clearing it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SwordEnemy : MonoBehaviour
{

    private PlayerInfomationLevel Player;
    private Transform target;
    [SerializeField]
    Animator anim;
    [SerializeField]
    SkeletonController sk;
    [SerializeField]
    OrkController ok;
    [SerializeField]
    GargoyleScript gs;
    [SerializeField]
    HellHoundController hh;
    [SerializeField]
    Taurean tt;
    bool lookMagic;
    private void Start()
    {
        target = GameObject.FindWithTag("Player").transform;
        if (target != null)
        {
            // Cached once; all damage calls go through this reference.
            Player = target.GetComponent<PlayerInfomationLevel>();
        }
    }
    public void OnTriggerEnter(Collider other)
    {
        if ((other.tag == "Player" && anim.GetCurrentAnimatorStateInfo(0).IsName("Attack1")) ||
            (other.tag == "Player" && anim.GetCurrentAnimatorStateInfo(0).IsName("Attack2")) ||
            other.tag == "CrystalHit")
        {
            // normalizedTime counts loops, so the remainder is progress within the current one:
            // 2.3 gives 0.3 and hits, 1.9 gives 0.9 and misses.
            if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime % 1 < 0.85f)
            {
                // Later checks overwrite earlier ones, so with several controllers assigned the
                // last non-null one wins; with none, damage is 0.
                int attack=0;
                if (sk != null)
                {
                    attack = sk.GetAttackValue();
                }
                if (ok != null)
                {
                    attack = ok.GetAttackValue();
                }
                if(gs!=null)
                {
                    attack = gs.GetAttackValue();
                }
                if(hh!=null)
                {
                    attack = hh.GetAttackValue();
                }
                if(tt!=null)
                {
                    attack = tt.GetAttackValue();
                }
                Player.PlayerLovit(attack);
                Vector3 pozitieNoua = this.transform.position;
                // Damage is dealt on every qualifying contact; only the effect is throttled.
                if (!lookMagic)
                {
                    lookMagic = true;
                    StartCoroutine(LookMagicCallRutine());
                    // Integer Random.Range excludes its upper bound, so the index is 0, 1 or 2.
                    switch (Random.Range(0,3))
                    {
                        case 0:
                            Instantiate(GameController.instance.effectAttack[0], pozitieNoua, Quaternion.identity);
                            break;
                        case 1:
                            Instantiate(GameController.instance.effectAttack[1], pozitieNoua, Quaternion.identity);
                            break;
                        case 2:
                            Instantiate(GameController.instance.effectAttack[2], pozitieNoua, Quaternion.identity);
                            break;
                        case 3:
                            pozitieNoua.y = 0.2f;
                            Instantiate(GameController.instance.effectAttack[3], pozitieNoua, Quaternion.identity);
                            break;
                        case 4:
                            Instantiate(GameController.instance.effectAttack[4], pozitieNoua, Quaternion.identity);
                            break;
                        case 5:
                            Instantiate(GameController.instance.effectAttack[5], pozitieNoua, Quaternion.identity);
                            break;
                        case 6:
                            pozitieNoua = other.transform.position;
                            Instantiate(GameController.instance.effectAttack[6], pozitieNoua, Quaternion.identity);
                            break;
                    }

                }

            }
        }
    }
    IEnumerator LookMagicCallRutine()
    {
        yield return new WaitForSeconds(3.5f);
        lookMagic = false;
    }
}
