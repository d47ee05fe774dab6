/*
 * Keeps one persistent instance holding two attack values, 10 and 15, set in Start. A later copy
 * destroys itself, and the first one survives scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemys : MonoBehaviour
{
    public int Attack1;
    public int Attack2;

    public static Enemys instance;

    void Start()
    {
        Attack1 = 10;
        Attack2 = 15;
        MakeSingleton();
    }

    private void MakeSingleton()
    {
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
}
