/*
 * Sets the pause panel texts from the UiPausePanel resource for the current language: entry 0 for
 * the title and entry 1 for the camera choice.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiPausePanel : MonoBehaviour
{
    [SerializeField]
    private Text pause;
    [SerializeField]
    private Text chooseCamera;

    [SerializeField]
    private ReadText readText;
    [SerializeField]
    private GameController gc;

    /// <summary>
    /// Runs in Awake, so the texts are in place before the first Start.
    /// </summary>
    public void Awake()
    {
        if (GameController.instance == null)
        {
            Instantiate(gc);
        }
        string[] mesaje = readText.GetTextSplitted("Mesaje/" + GameController.instance.language + "/UI/UiPausePanel");

        pause.text = mesaje[0];
        chooseCamera.text = mesaje[1];
    }
}
