/*
 * Sets the level menu labels from the UiLevels resource for the current language, first creating a
 * GameController from its prefab when none exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiLevels : MonoBehaviour
{
    [SerializeField]
    private ReadText readText;
    [SerializeField]
    private GameController gc;

    [SerializeField]
    private Text play;
    [SerializeField]
    private Text youSelected;
    [SerializeField]
    private Text hintStory;
    [SerializeField]
    private Text c2hintStory;
    [SerializeField]
    private Text hintCustom;
    [SerializeField]
    private Text pressToContinue;
    // Start is called before the first frame update
    void Start()
    {
        if (GameController.instance == null)
        {
            Instantiate(gc);
        }
        string[] mesaje = readText.GetTextSplitted("Mesaje/" + GameController.instance.language + "/UI/UiLevels");

        play.text = mesaje[0];
        youSelected.text = mesaje[1];
        // Both story hints show entry 2, so six labels need only five entries.
        hintStory.text = mesaje[2];
        c2hintStory.text = mesaje[2];
        hintCustom.text = mesaje[3];
        pressToContinue.text = mesaje[4];

    }
}
