/*
 * Shows the chosen character on the selection screen. It makes sure a GameController exists, then
 * picks the sprite and name from GameController.instance.player, and any value other than "boy"
 * shows the girl.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AdapterCharacterScene : MonoBehaviour
{
    [SerializeField]
    private GameObject gc;

    [SerializeField]
    private Text warriorName;
    [SerializeField]
    private Image warriorIcon;
    [SerializeField]
    private Sprite boy;
    [SerializeField]
    private Sprite girl;

    public void Awake ()
    {
        if (GameController.instance == null)
        {
            Instantiate(gc);
        }

        if(GameController.instance.player.Equals("boy"))
        {
            warriorIcon.sprite = boy;
            warriorName.text = "BARAN";
        }
        else
        {
            warriorIcon.sprite = girl;
            warriorName.text = "VESTA";
        }
    }
}
