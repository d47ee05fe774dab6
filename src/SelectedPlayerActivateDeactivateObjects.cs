/*
 * Starts the camera animation and toggles two Inspector lists of objects, turning the deActivat
 * list on and then the deDezactivat list off.
 */
using UnityEngine;

public class SelectedPlayerActivateDeactivateObjects : MonoBehaviour
{

    [SerializeField]
    GameObject[] deDezactivat;
    [SerializeField]
    GameObject[] deActivat;
    private Animator anim;

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
    }
    void ActiveazaObiecte()
    {
        foreach (GameObject item in deActivat)
        {
            item.SetActive(true);
        }
    }
    void DezactiveazaObiecte()
    {
        foreach (GameObject item in deDezactivat)
        {
            item.SetActive(false);
        }
    }

    public void PlayAnimatieCamera()
    {
        anim.SetBool("anim", true);
        ActiveazaObiecte();
        // Deactivation runs last, so an object placed in both lists ends up inactive.
        DezactiveazaObiecte();
    }
}
