/*
 * Sets the death panel labels from the UiDeadPanel resource for the current language.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiDeadPanel : MonoBehaviour
{
    [SerializeField]
    private Text deadText;
    [SerializeField]
    private Text textHint;
    [SerializeField]
    private Text surrender;
    [SerializeField]
    private Text rerive;
    [SerializeField]
    private Text youGain;
    [SerializeField]
    private ReadText readText;
    [SerializeField]
    private GameController gc;
    // Start is called before the first frame update
    void Start()
    {
        if (GameController.instance == null)
        {
            Instantiate(gc);
        }
        // Indices follow the assignments below, not the field order: entry 1 goes to youGain and
        // entry 4 to textHint, and five entries are needed.
        string[] mesaje = readText.GetTextSplitted("Mesaje/" + GameController.instance.language + "/UI/UiDeadPanel");

        deadText.text = mesaje[0];
        youGain.text =  mesaje[1];
        surrender.text = mesaje[2];
        rerive.text = mesaje[3];
        textHint.text = mesaje[4];

        
    }
}
