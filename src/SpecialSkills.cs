/*
 * Shows or hides the dragon and asteroid skill objects according to
 * GameController.instance.specialSkills flags 0 and 1, on Awake and again each time the object is
 * enabled.
 */
using UnityEngine;

public class SpecialSkills : MonoBehaviour
{
    [SerializeField]
    GameObject dragonSkill;
    [SerializeField]
    GameObject asteroidSkill;

    [SerializeField]
    GameObject gc;

    private void Awake()
    {
        // Spawns the GameController prefab when none exists, since actualizate reads the instance
        // right away.
        if(GameController.instance==null)
        {
            Instantiate(gc);
        }
        actualizate();
    }
    private void OnEnable()
    {
        actualizate();
    }
    void actualizate()
    {
        if (GameController.instance.specialSkills[0])
        {
            dragonSkill.SetActive(true);
        }
        else
        {
            dragonSkill.SetActive(false);
        }
        if (GameController.instance.specialSkills[1])
        {
            asteroidSkill.SetActive(true);
        }
        else
        {
            asteroidSkill.SetActive(false);
        }

    }
}
