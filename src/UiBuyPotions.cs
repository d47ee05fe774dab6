/*
 * Fills the potion shop labels with text for the current language, read from the UiBuyPotions
 * resource through ReadText.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiBuyPotions : MonoBehaviour
{
    [SerializeField]
    private ReadText readText;
    [SerializeField]
    private GameController gc;

    [SerializeField]
    private Text coins;
    [SerializeField]
    private Text[] potions;
    [SerializeField]
    private Text treiLaPretDe2;

    [SerializeField]
    private Text hint;
    // Start is called before the first frame update
    void Start()
    {
        // Clones the GameController prefab's whole GameObject when no instance exists, since the
        // path below reads its language.
        if (GameController.instance == null)
        {
            Instantiate(gc);
        }
        string[] mesaje = readText.GetTextSplitted("Mesaje/" + GameController.instance.language + "/UI/UiBuyPotions");

        coins.text = mesaje[0];
        // Every potion label shares entry 1, and the text needs at least four entries.
        for (int i = 0; i < potions.Length; i++)
        {
            potions[i].text = mesaje[1];
        }

        treiLaPretDe2.text = mesaje[2];
        hint.text = mesaje[3];
    }
}
