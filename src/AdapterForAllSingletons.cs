/*
 * Keeps one object alive across scene loads: the first instance becomes the static instance and
 * persists, while later copies destroy their own GameObject. Every Awake also looks up the
 * GameController and MusicController and, when a MusicController is found, stops its background
 * music.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AdapterForAllSingletons : MonoBehaviour
{

    public static AdapterForAllSingletons instance;

    private GameController gameControllerInstance;
    private MusicController musicControllerInstance;

    void Awake()
    {
        MakeSingleton();
        Initializare();
    }

    private void MakeSingleton()
    {
        if(instance != null)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }

    private void Initializare()
    {
        gameControllerInstance = FindObjectOfType<GameController>();
        musicControllerInstance = FindObjectOfType<MusicController>();
        if(musicControllerInstance != null)
        {
            OprireMuzicaBG();
        }
    }

    private void OprireMuzicaBG()
    {
        musicControllerInstance.StopBgMusic();
    }
    
}
