/*
 * Loads the level chosen in the level menu in the background, shows an ad, and activates the scene
 * only when the player presses continue. LoadLevel01 starts the coroutine, which first calls
 * ChooseLevel to set levelSelectat and show the loading UI, then starts the load and stores it in
 * ao. PressToContinue works on ao, so it has to run after LoadLevel01.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingBarScript : MonoBehaviour
{

    AsyncOperation ao;
    public GameObject loadingScreenBG;

    public Image progBar;
    public Text loadingText;
    public GameObject loadingBar;

    public GameObject sceneMenu;
    public GameObject btnPressToContinue;
    string levelSelectat=string.Empty;

    public void LoadLevel01()
    {
        StartCoroutine(LoadLevelReadProgress());
    }

    private void ChooseLevel()
    {
        GameObject[] buttons = GameObject.FindGameObjectsWithTag("Level");

        for (int i = 0; i < buttons.Length; i++)
        {
            try
            {
                bool on = buttons[i].GetComponent<UILevelFrame>().isOn;
                if (on)
                {
                    loadingBar.SetActive(true);
                    sceneMenu.SetActive(true);
                    loadingScreenBG.SetActive(true);
                    loadingText.text = ("0%");
                    progBar.fillAmount = 0;
                    // Same naming rule as the level menu: drop the last 7 characters of the
                    // selected object's name; any exception skips that object.
                    levelSelectat = buttons[i].name.Substring(0, buttons[i].name.Length - 7);
                    break;
                }
            }
            catch (System.Exception)
            {

            }
        }
    }

    IEnumerator LoadLevelReadProgress()
    {
        ChooseLevel();
        ao = SceneManager.LoadSceneAsync(levelSelectat);
        ao.priority = 0;
        ao.allowSceneActivation = false;
        // Cleared right after use, so a later call starts with no selection.
        levelSelectat = string.Empty;

        // The upper bound is exclusive, so each ad type is picked about half the time.
        switch (Random.Range(0, 2))
        {
            case 0:
                AdMob.instance.ShowInterstitialAds();
                break;
            case 1:
                AdMob.instance.ShowRewardAds();
                break;
        }

        while (!ao.isDone)
        {
            
            if (progBar.fillAmount <= ao.progress )
            {
                progBar.fillAmount = ao.progress;
            }

            // Example: progress 0.45 shows "45%". At 0.9 this writes "90%", and the check below
            // replaces it with "100 %" in the same pass.
            loadingText.text = Mathf.Round(ao.progress * 100)+"%";

            if (ao.progress == 0.9f)
            {
                progBar.fillAmount = 1;
                btnPressToContinue.SetActive(true);
                loadingText.text = ("100 %");
            }
             yield return new WaitForSeconds(0.05f);
        }

    }
    public void PressToContinue()
    {
        ao.allowSceneActivation = true;
    }

}
