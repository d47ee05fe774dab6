/*
 * Sets the sword shop labels from the UiChooseYourPlayerChooseSword resource for the current
 * language, first creating a GameController from its prefab when none exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiChooseYourPlayerChooseSword : MonoBehaviour
{
    [SerializeField]
    private ReadText readText;
    [SerializeField]
    private GameController gc;

    [SerializeField]
    private Text coins;
    [SerializeField]
    private Text currentLevel;
    [SerializeField]
    private Text pret;
    [SerializeField]
    private Text weaponDamage;
    [SerializeField]
    private Text magicDamage;
    [SerializeField]
    private Text speed;
    [SerializeField]
    private Text next;
    [SerializeField]
    private Text equip;
    [SerializeField]
    private Text buy;
    // Start is called before the first frame update
    void Start()
    {
        if (GameController.instance == null)
        {
            Instantiate(gc);
        }
        // Entries 0 to 8 map by position onto the labels from coins through buy, so the text needs
        // at least nine entries; reordering the resource changes which label gets which text.
        string[] mesaje = readText.GetTextSplitted("Mesaje/" + GameController.instance.language + "/UI/UiChooseYourPlayerChooseSword");

        coins.text = mesaje[0];
        currentLevel.text = mesaje[1];
        pret.text = mesaje[2];
        weaponDamage.text = mesaje[3];
        magicDamage.text = mesaje[4];
        speed.text = mesaje[5];
        next.text = mesaje[6];
        equip.text = mesaje[7];
        buy.text = mesaje[8];
    }
}
