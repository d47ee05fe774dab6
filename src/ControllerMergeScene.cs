/*
 * Switches between four menu panels, keeping exactly one active. The levels and character panels
 * open only once GameController holds a non-empty player string. Otherwise those calls change
 * nothing.
 */
using UnityEngine;

public class ControllerMergeScene : MonoBehaviour
{
    [SerializeField] GameObject IntroScene;
    [SerializeField] GameObject ChoosePlayerScene;
    [SerializeField] GameObject levelsScene;
    [SerializeField] GameObject characterScene;

    public void ActivateIntroScene()
    {
        IntroScene.SetActive(true);
        ChoosePlayerScene.SetActive(false);
        levelsScene.SetActive(false);
        characterScene.SetActive(false);
    }

    public void ActivateChoosePlayerScene()
    {
        IntroScene.SetActive(false);
        ChoosePlayerScene.SetActive(true);
        levelsScene.SetActive(false);
        characterScene.SetActive(false);

        GameController.instance.amAfisatShopMenu--;
    }

    public void ActivateLevels()
    {
        // With no player chosen yet, the current panel stays as it is.
        if (GameController.instance.player.Equals(string.Empty))
        {

        }
        else
        {
            IntroScene.SetActive(false);
            ChoosePlayerScene.SetActive(false);
            levelsScene.SetActive(true);
            characterScene.SetActive(false);
        }
    }

    public void ActivateCharacter()
    {
        if (GameController.instance.player.Equals(string.Empty))
        {

        }
        else
        {
            IntroScene.SetActive(false);
            ChoosePlayerScene.SetActive(false);
            levelsScene.SetActive(false);
            characterScene.SetActive(true);
            // Runs only after the character panel has been made active.
            GameController.instance.LoadDataInToScene();
        }
    }
}
