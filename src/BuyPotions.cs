/*
 * Switches UI panels for a potion purchase screen. PlayAnim2 sets the Animator's "anim2" bool,
 * hides every object in deDezactivat, then shows every object in deActivat. Because hiding comes
 * first, an object listed in both arrays ends up active. RevivalNextBtn swaps one further pair of
 * objects used only for revival, showing one and hiding the other.
 */
using UnityEngine;

public class BuyPotions : MonoBehaviour
{
    Animator anim;

    [SerializeField]
    private GameObject[] deDezactivat;
    [SerializeField]
    private GameObject[] deActivat;


    #region Below two are additional only to revival
    [SerializeField]
    private GameObject revivalDeDezactivat;
    [SerializeField]
    private GameObject revivalDeActivat;
    #endregion

    private void Awake()
    {
        anim = GetComponent<Animator>();
      
    }

    #region Additional only to revival Main actions

    public void RevivalNextBtn()
    {
        revivalDeActivat.SetActive(true);
        revivalDeDezactivat.SetActive(false);
    }

    #endregion

    public void PlayAnim2()
    {
        // A missing Animator or a null array entry stops the switch partway, and the error is
        // reported.
        try
        {
            anim.SetBool("anim2", true);
            foreach(GameObject go in deDezactivat)
            {
                go.SetActive(false);
            }
            foreach(GameObject go in deActivat)
            {
                go.SetActive(true);
            }
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }
    }
}
