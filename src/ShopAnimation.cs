/*
 * Shows the shop panel with a FadeIn on an unscaled-time animator. On close it restores normal
 * time, plays FadeOut and deactivates the panel after one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopAnimation : MonoBehaviour
{

    [SerializeField]
    Animator anim;
    [SerializeField]
    GameObject panel;

    public void ShopButtonActivate()
    {
        panel.SetActive(true);
        anim.updateMode = AnimatorUpdateMode.UnscaledTime;
        anim.Play("FadeIn");
    }

    public void ShopButtonDeActivated()
    {
        Time.timeScale = 1;
        anim.Play("FadeOut");
        StartCoroutine(WaitAndPrint(1.0f));
    }

    IEnumerator WaitAndPrint(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // The panel is turned off here without checking the animator state.
        panel.SetActive(false);

    }
}
