/*
 * Fades the settings and shop panels in and out. Opening activates a panel and plays FadeIn on an
 * animator switched to unscaled time. Closing plays FadeOut and hides the panel one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SettingsAnimation : MonoBehaviour {

    [SerializeField]
    Animator anim;
    [SerializeField]
    Animator animShop;
    [SerializeField]
    GameObject panel;
    [SerializeField]
    GameObject panelShop;


    public void SettingsButtonActivate()
    {
        panel.SetActive(true);
        // Unscaled time lets the fade play even while Time.timeScale is zero.
        anim.updateMode = AnimatorUpdateMode.UnscaledTime;
        anim.Play("FadeIn");
    }

    public void SettingsButtonDeActivated()
    {
        // timeScale goes back to 1 before the wait, because WaitForSeconds counts scaled time and
        // would not finish while the game is paused.
        Time.timeScale = 1;
        anim.Play("FadeOut");
        StartCoroutine(WaitAndPrint(1.0f));
    }

    public void ShopsButtonActivate()
    {
        panelShop.SetActive(true);
        animShop.updateMode = AnimatorUpdateMode.UnscaledTime;
        animShop.Play("FadeIn");
    }

    public void ShopButtonDeActivated()
    {
        Time.timeScale = 1;
        animShop.Play("FadeOut");
        StartCoroutine(WaitAndPrintShop(1.0f));
    }

    IEnumerator WaitAndPrint(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // A panel opened again meanwhile plays FadeIn and stays shown.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("FadeOut"))
            panel.SetActive(false);
    }

    IEnumerator WaitAndPrintShop(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if (animShop.GetCurrentAnimatorStateInfo(0).IsName("FadeOut"))
            panelShop.SetActive(false);
    }
}
