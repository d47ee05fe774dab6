/*
 * Sets the win panel labels from the UiWinPanel resource for the current language.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiWinPanel : MonoBehaviour
{
    [SerializeField]
    private Text youGain;
    [SerializeField]
    private Text magnificent;
    [SerializeField]
    private Text magnificentBody;
    [SerializeField]
    private Text winMsg;
    [SerializeField]
    private Text continueMsg;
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
        // Entry 0 is the win message and entry 4 the gain label; the mapping follows these
        // assignments, not the field order, and needs five entries.
        string[] mesaje = readText.GetTextSplitted("Mesaje/" + GameController.instance.language + "/UI/UiWinPanel");

        winMsg.text = mesaje[0];
        continueMsg.text = mesaje[1];
        magnificent.text = mesaje[2];
        magnificentBody.text = mesaje[3];
        youGain.text = mesaje[4];
    }
}
