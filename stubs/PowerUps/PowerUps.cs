// Stand-in for the power-up asset package: the manager singleton that keeps the power-ups taken,
// and the customizable power-up with its pick-up sound.
using System.Collections.Generic;
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;
    public static T Instance
    {
        get
        {
            if (instance == null) instance = FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
            return instance;
        }
    }
}

public class PowerUpManager : Singleton<PowerUpManager>
{
    public readonly List<CustomizablePowerUp> taken = new List<CustomizablePowerUp>();
    public void Add(CustomizablePowerUp powerUp) { taken.Add(powerUp); }
}

public class CustomizablePowerUp : MonoBehaviour
{
    public AudioClip pickUpSound;
}
