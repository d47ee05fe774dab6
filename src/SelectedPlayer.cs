/*
 * Lets the player pick the girl or boy character once. A pick stores the choice in GameController,
 * saves, tints the chosen button, shows the next button and plays a sound. Further picks stay
 * locked until PotSelectaTrue reopens them half a second later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SelectedPlayer : MonoBehaviour
{
    [SerializeField]
    Image girlImgBtn;
    [SerializeField]
    Image boyImgBtn;
    [SerializeField]
    Image nxtBtn;
    [SerializeField]
    Animator oposition;
    [SerializeField]
    AudioClip audio;
    private Animator anim;
    private AudioSource audioSource;
    /// <summary>
    /// Selection gate. Each pick and PotSelectaFalse clear it, and only CallRutine sets it back.
    /// </summary>
    private bool potSelecta = true;

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Both animator bools are cleared on every physics step, so the true values set by a pick last
    /// at most until the next FixedUpdate and act as one-shot signals.
    /// </summary>
    void FixedUpdate()
    {
        anim.SetBool("selectedPlayer", false);
        oposition.SetBool("defeat", false);
    }

    public void SelectGirl()
    {
        if (potSelecta)
        {
            GameController.instance.player = "girl";
            GameController.instance.Save();
            anim.SetBool("selectedPlayer", true);
            // The chosen button gets the pink tint and the other goes back to white, so only one
            // button looks selected.
            girlImgBtn.color = new Color32(196, 133, 167, 255); ;
            boyImgBtn.color = new Color32(255, 255, 255, 255);
            nxtBtn.gameObject.SetActive(true);
            oposition.SetBool("defeat", true);
            audioSource.PlayOneShot(audio);
            potSelecta = false;
        }

    }

    public void SelectBoy()
    {
        if (potSelecta)
        {
            GameController.instance.player = "boy";
            GameController.instance.Save();
            anim.SetBool("selectedPlayer", true);
            boyImgBtn.color = new Color32(196, 133, 167, 255);
            girlImgBtn.color = new Color32(255, 255, 255, 255);
            nxtBtn.gameObject.SetActive(true);
            oposition.SetBool("defeat", true);
            audioSource.PlayOneShot(audio);
            potSelecta = false;
        }
    }

    public void PotSelectaTrue()
    {
        StartCoroutine(CallRutine());
    }
    public void PotSelectaFalse()
    {
        potSelecta = false;
    }
    IEnumerator CallRutine()
    {
        yield return new WaitForSeconds(0.5f);
        potSelecta = true;
    }
}
