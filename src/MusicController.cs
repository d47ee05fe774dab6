using UnityEngine;

/// <summary>
/// The menus' background music. Kept through scene loads like the GameController; it plays at
/// the saved volume, so a change of the volume slider is heard at once.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class MusicController : MonoBehaviour
{
    public static MusicController instance;

    private AudioSource bgMusic;

    private void Awake()
    {
        MakeSingleton();
        bgMusic = GetComponent<AudioSource>();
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

    private void Update()
    {
        if (GameController.instance != null)
        {
            bgMusic.volume = GameController.instance.volumeValue;
        }
    }

    public void PlayBgMusic()
    {
        bgMusic.volume = GameController.instance.volumeValue;
        if (!bgMusic.isPlaying)
        {
            bgMusic.Play();
        }
    }

    public void StopBgMusic()
    {
        bgMusic.Stop();
    }
}
