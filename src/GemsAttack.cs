/*
 * Every 3 seconds finds all objects tagged Enemy, takes the nearest and, if it is within 12 units,
 * spawns a copy of effect placed here and turned toward that enemy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GemsAttack : MonoBehaviour
{
    [SerializeField]
    private GameObject effect;
    private GameObject[] enemys;
    private PlayerInfomationLevel player;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Ataca());
    }

    private IEnumerator Ataca()
    {
        yield return new WaitForSeconds(3);

        enemys = GameObject.FindGameObjectsWithTag("Enemy");
        if (enemys != null && enemys.Length != 0)
        {
            try
            {
                int iter = GetSmallDistance(enemys);
                // Position and rotation are set on effect itself before Instantiate, so the copy
                // inherits them.
                effect.transform.position = this.transform.position;
                effect.transform.LookAt(enemys[iter].transform);
                float distance = Vector3.Distance(enemys[iter].transform.position, this.transform.position);
                if(distance<=12)
                    Instantiate(effect);
            }
            catch(Exception e)
            {
                Debug.LogError(e);
            }

                
        }
        // A fresh coroutine is chained each round, so the loop lasts as long as the object runs
        // it.
        StartCoroutine(Ataca());
    }


    private int GetSmallDistance(GameObject[] objects)
    {
        // Returns -1 for an empty array, which the caller rules out by checking length first; ties
        // keep the first.
        int nr = -1;
        float minDistance = float.MaxValue;
        float dist = float.MaxValue;
        for (int j = 0; j < objects.Length; j++)
        {
            dist = Vector3.Distance(this.transform.position, objects[j].transform.position);
            if (minDistance > dist)
            {
                minDistance = dist;
                nr = j;
            }
        }
        return nr;
    }
}
