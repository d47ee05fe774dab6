/*
 * Menu actions that switch scenes, quit, open a store page and periodically open the shop menu.
 * Awake makes sure a GameController exists, and most methods read or write its shared instance for
 * the chosen player, saving and the shop counter.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class LoadScenes : MonoBehaviour
{
    [SerializeField]
    private GameObject gc;

    [SerializeField]
    private GameObject exitPanel;
    [SerializeField]
    private SettingsAnimation sgc;

    private string characterScene = "Character";
    private string introScene = "Intro";
    private string levelsScene = "NewLevels";
    private string chooseSwords = "ChoosePlayer";

    public static LoadScenes instance = null;

    /// <summary>
    /// OnEnable runs after Awake and reads GameController.instance, so the prefab is cloned here
    /// when no instance exists.
    /// </summary>
    public void Awake()
    {
        if (GameController.instance == null)
        {
            Instantiate(gc);
        }
    }

    public void OnEnable()
    {
        GameController.instance.amAfisatShopMenu++;

        // Counting from zero, the shop opens on the 3rd, 7th, 11th enabling and so on, one second
        // after enabling.
        if (GameController.instance.amAfisatShopMenu % 4 ==3)
        {
            StartCoroutine(ShowShopMenu());
        }
    }

    IEnumerator ShowShopMenu()
    {
        yield return new WaitForSeconds(1f);

        sgc.ShopsButtonActivate();
    }

    public void LoadChooseSwords()
    {
        SceneManager.LoadScene(chooseSwords);
    }

    public void LoadCharacter()
    {
        // The scene changes only once a player has been chosen; otherwise the call does nothing.
        if (!GameController.instance.player.Equals(string.Empty))
        {
            SceneManager.LoadScene(characterScene);
        }

    }

    public void LoadIntroScene()
    {
        SceneManager.LoadScene(introScene);
    }

    public void SaveDataCharacter()
    {
        GameController.instance.Save();
        SceneManager.LoadScene(introScene);
    }

    public void LoadLevels()
    {
        if (!GameController.instance.player.Equals(string.Empty))
        {
            SceneManager.LoadScene(levelsScene);
        }
    }

    public void ExitApplication()
    {
        Application.Quit();
    }

    public void PlayGame()
    {
        GameObject[] buttons = GameObject.FindGameObjectsWithTag("Level");

        for (int i = 0; i < buttons.Length; i++)
        {
            try
            {
                bool on = buttons[i].GetComponent<UILevelFrame>().isOn;
                if (on)
                {
                    // The scene name is the object name minus its last 7 characters, so a
                    // 12-character name yields its first 5. A shorter name or a missing
                    // UILevelFrame throws, and the empty catch moves on to the next object.
                    string mytext = buttons[i].name.Substring(0, buttons[i].name.Length - 7);
                    Debug.Log(mytext);
                    Application.LoadLevel(mytext);
                    break;
                }
            }
            catch(System.Exception){

            }
        }
    }

    public void RateApplication()
    {
        // Opens the page for the detected store, if any, and quits in every case.
        if (StandardPurchasingModule.Instance().appStore == AppStore.GooglePlay)
        {
            Application.OpenURL("market://details?id=" + Application.identifier);
        }
        if (StandardPurchasingModule.Instance().appStore == AppStore.AmazonAppStore)
        {
            Application.OpenURL("https://www.amazon.com/TheGreenSouls/dp/B000000000/");
        }
        Application.Quit();
    }

    public void ActivateExitPanel()
    {
        exitPanel.SetActive(true);
    }

}
