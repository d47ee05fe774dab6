/*
 * Sets the player selection screen texts from the UiChooseYourPlayer resource for the current
 * language.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiChooseYourPlayer : MonoBehaviour
{
    [SerializeField]
    private ReadText readText;
    [SerializeField]
    private GameController gc;

    [SerializeField]
    private Text[] selects;
    [SerializeField]
    private Text choosePlayer;
    // Start is called before the first frame update
    void Start()
    {
        if (GameController.instance == null)
        {
            Instantiate(gc);
        }
        string[] mesaje = readText.GetTextSplitted("Mesaje/" + GameController.instance.language + "/UI/UiChooseYourPlayer");

        // Every select button gets entry 0 and the title gets entry 1, so the text needs at least
        // two entries.
        for (int i = 0; i < selects.Length; i++)
        {
            selects[i].text = mesaje[0];
        }

        choosePlayer.text = mesaje[1];
    }
}
