/*
 * Loads the current scene's middle messages and sets both warrior icons to the character the
 * player did not pick. ShowMessageNr puts entry nr into the middle text and runs a six-second
 * sequence: 1 s wait, show the panel and play "in", 4 s, play "out", 1 s, then hide. The message
 * path is built as "Mesaje/" + language + "/" + scene + "MiddleMessage", so language "en" and
 * scene "Story11" read "Mesaje/en/Story11MiddleMessage".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CUSTOMMessagePlayerIcon : MonoBehaviour {

    [SerializeField]
    private Sprite boy;
    [SerializeField]
    private Sprite girl;

    [SerializeField]
    private Image[] warriorIcon;

    #region CUSTOM
    [SerializeField]
    private GameObject infoPlayerSus;
    [SerializeField]
    private GameObject infoPlayerMijloc;

    [SerializeField]
    private Text txtSus;
    [SerializeField]
    private Text txtMijloc;

    [SerializeField]
    private ReadText readTxt;
    private string[] sceneMsg;
    #endregion

    void Start (){

        sceneMsg = readTxt.GetTextSplitted("Mesaje/" + GameController.instance.language + "/" + GameController.instance.scene
         + "MiddleMessage");

        if (GameController.instance.player.Equals("boy"))
        {
            warriorIcon[0].sprite = girl;
            warriorIcon[1].sprite = girl;
        }
        else
        {
            warriorIcon[0].sprite = boy;
            warriorIcon[1].sprite = boy;
        }
    }

	#region CUSTOM
    /// <summary>
    /// Start must have run first, and nr must lie within the loaded array. A second call within six
    /// seconds starts another sequence, and the first sequence still hides the panel on its own
    /// schedule.
    /// </summary>
    public void ShowMessageNr(int nr)
    {
        txtMijloc.text = sceneMsg[nr];
        StartCoroutine(FadeInFadeOut());
    }

    IEnumerator FadeInFadeOut()
    {
        yield return new WaitForSeconds(1f);
        infoPlayerMijloc.SetActive(true);
        Animator myAnim = infoPlayerMijloc.GetComponent<Animator>();
        myAnim.SetBool("out", false);
        myAnim.SetBool("in", true);
        yield return new WaitForSeconds(4f);
        myAnim.SetBool("out", true);
        myAnim.SetBool("in", false);
        yield return new WaitForSeconds(1f);
        infoPlayerMijloc.SetActive(false);
    }

	#endregion
}
