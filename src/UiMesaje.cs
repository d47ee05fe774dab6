/*
 * Sets the skip and continue labels from the UiMesaje resource for the current language.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiMesaje : MonoBehaviour
{
    [SerializeField]
    private Text skip;
    [SerializeField]
    private Text pressToContinue;

    [SerializeField]
    private ReadText readText;
    [SerializeField]
    private GameController gc;
    /// <summary>
    /// Runs in Awake, so the labels are filled before any Start method in the scene.
    /// </summary>
    public void Awake()
    {
        if (GameController.instance == null)
        {
            Instantiate(gc);
        }
        string[] mesaje = readText.GetTextSplitted("Mesaje/" + GameController.instance.language + "/UI/UiMesaje");

        skip.text = mesaje[0];
        pressToContinue.text = mesaje[1];
    }
}
