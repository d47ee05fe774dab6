/*
 * Binds the settings slider and toggle to the volume and music flags held by GameController,
 * loading them in Awake and saving after each change.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsGameController : MonoBehaviour
{

    int isMusicOn;
    float volume;
    [SerializeField]
    GameObject gc;
    [SerializeField]
    Slider slider;
    [SerializeField]
    Toggle toggle;

    // Use this for initialization
    private void Awake()
    {
        // If no GameController exists yet, the gc prefab is spawned. The next check reads instance
        // again, so the controls are filled only if it is set by then.
        if (GameController.instance == null)
        {
            Instantiate(gc);
        }
        if (GameController.instance != null)
        {
            float volumeValue = GameController.instance.volumeValue;
            slider.value = volumeValue;
            this.volume = volumeValue;
            toggle.isOn = GameController.instance.isMusicOn;
        }
    }

    public void ChangeVolume()
    {
        GameController.instance.volumeValue = slider.value;
        GameController.instance.Save();
    }

    public void OnOffMusic()
    {
        // Without a MusicController the music flag stays unchanged, but Save still runs below.
        if (MusicController.instance != null)
        {
            if (toggle.isOn)
            {
                MusicController.instance.PlayBgMusic();
                GameController.instance.isMusicOn = true;
            }
            else
            {
                MusicController.instance.StopBgMusic();
                GameController.instance.isMusicOn = false;
            }
        }
        GameController.instance.Save();
    }

}
