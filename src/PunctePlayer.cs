/*
 * Shows the unspent level points in the character intro. The frame is hidden when there are none.
 */
using UnityEngine.UI;
using UnityEngine;

public class PunctePlayer : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Text levelPlayerIntroText = GameObject.Find("LevelTextCharacterIntroText").GetComponent<Text>();
        GameObject levelFrameCharacterIntro = GameObject.Find("LevelFrameCharacterIntro");
        if(GameController.instance.puncteLevelStanga == 0)
        {
			levelFrameCharacterIntro.active = false;
        }
        else
        {
			levelPlayerIntroText.text = GameController.instance.puncteLevelStanga.ToString();
        }
	}
}
