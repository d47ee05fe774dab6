/*
 * Play sets the "isSelected" animator bool and tints every icon green; Stop clears the bool and
 * sets the icons back to white.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayAnimationPlayButtonSelectedLevels : MonoBehaviour
{
    [SerializeField]
    private Animator anim;
    [SerializeField]
    Image[] icons;

    public void Play()
    {
        anim.SetBool("isSelected", true);
        for (int i = 0;i < icons.Length;i++)
        {
            icons[i].color = new Color32(0, 238, 1, 255);
        }
    }

    public void Stop()
    {
        anim.SetBool("isSelected", false);
        for (int i = 0; i < icons.Length; i++)
        {
            icons[i].color = new Color32(255, 255, 255, 255);
        }
    }
}
