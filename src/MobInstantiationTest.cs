/*
 * Spawns the prefabs in monsterList one per button press, in order, wrapping back to the first
 * after the last.
 */
using UnityEngine;

public class MobInstantiationTest : MonoBehaviour
{
    [SerializeField]
    private GameObject[] monsterList;
    private int contor;
    public void PressButton()
    {
        Instantiate(monsterList[contor]);
        contor++;
        if (contor == monsterList.Length)
        {
            contor = 0;
        }
    }
}
