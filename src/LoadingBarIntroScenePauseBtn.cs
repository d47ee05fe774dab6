/*
 * Shows a lose or victory image, then loads the ChoosePlayer scene in the background behind a
 * progress slider. Both public methods set their sprite and panel first and then share one loading
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingBarIntroScenePauseBtn : MonoBehaviour
{

    AsyncOperation ao;
    public GameObject loadingScreenBG;

    public Slider slider;
    public GameObject sliderGo;
    public GameObject Win;
    public GameObject Lose;

    public Sprite sLose;
    public Sprite sVictory;
    public Image img;

    private string levelSelectat= "ChoosePlayer";

    public void LoadLevel01()
    {
        img.sprite = sLose;
        Lose.SetActive(true);
        StartCoroutine(LoadLevelReadProgress());
    }

    public void Victory()
    {
        img.sprite = sVictory;
        Win.SetActive(true);
        StartCoroutine(LoadLevelReadProgress());
    }

    IEnumerator LoadLevelReadProgress()
    {
        ao = SceneManager.LoadSceneAsync(levelSelectat);
        loadingScreenBG.SetActive(true);
        sliderGo.SetActive(true);
        ao.priority = 0;
        // With activation held, Unity reports progress only up to 0.9, which is the cue below to
        // fill the bar and release activation.
        ao.allowSceneActivation = false;

        while (!ao.isDone)
        {
            if (slider.value <= ao.progress)
            {
                slider.value = ao.progress;
            }
            if (ao.progress == 0.9f)
            {
                slider.value = 1f;
                // Realtime waits keep working when Time.timeScale is 0; the scale is set back to 1
                // before the new scene activates.
                yield return new WaitForSecondsRealtime(1);
                Time.timeScale = 1f;
                ao.allowSceneActivation = true;

                Debug.Log("S-a executat!!!");
            }
            yield return new WaitForSecondsRealtime(0.05f);
        }

        Debug.Log("S-a executat final");
    }

}
