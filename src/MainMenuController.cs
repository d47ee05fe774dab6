/*
 * Starts or stops background music when the menu loads, based on the saved setting, and lets a
 * button flip and save that setting.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        if (GameController.instance.isMusicOn)
        {
            MusicController.instance.PlayBgMusic();
        }
        else
        {
            MusicController.instance.StopBgMusic();
        }
    }

    public void MusicButton()
    {
        // Only the flag and the save change here; playback follows the new value the next time
        // Start reads it.
        if (GameController.instance.isMusicOn)
        {
            GameController.instance.isMusicOn = false;
            GameController.instance.Save();
        }
        else
        {
            GameController.instance.isMusicOn = true;
            GameController.instance.Save();
        }
    }


}
