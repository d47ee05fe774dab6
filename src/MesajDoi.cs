/*
 * Forwards an animation trigger call to whichever message script sits on this object or a parent,
 * and calls both when both are found.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using System;

public class MesajDoi : MonoBehaviour
{
    MesajeScript mesajScript;
    MesajeScriptSTORYIntro mesajStory;
    // Start is called before the first frame update
    void Start()
    {
        mesajScript = gameObject.GetComponentInParent<MesajeScript>();
        mesajStory = gameObject.GetComponentInParent<MesajeScriptSTORYIntro>();
    }

    public void instantiazaobiectTriggerAnimation()
    {
        // A null reference thrown by the first call is swallowed and also skips the second call.
        try
        {
            if (mesajScript != null)
            {
                mesajScript.instantiazaobiectTriggerAnimation();
            }
            if (mesajStory != null)
            {
                mesajStory.instantiazaobiectTriggerAnimation();
            }
        }
        catch(NullReferenceException)
        {

        }
    }
}
