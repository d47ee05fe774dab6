/*
 * Runs the story-intro chat using the same flow as MesajeScript: messages for the current language
 * and scene become left or right bubble clones that step along the Animator integer "Pozitie". The
 * end of the chat or a skip restores gameplay objects and closes the panel. It differs in several
 * ways: "###" in each message becomes a name chosen from the player's character, the waypoint
 * arrow is always hidden, and only the first four gameplay objects are restored. It also tells
 * STORYIntroAdapter to continue and does not destroy itself. StructMesaje is the record type
 * declared alongside MesajeScript.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MesajeScriptSTORYIntro : MonoBehaviour
{
    [SerializeField]
    private GameObject[] ObjectsToDeActivated;
    [SerializeField]
    private GameObject panel;
    [SerializeField]
    private GameObject mesajStanga;
    [SerializeField]
    private GameObject mesajDreapta;
    [SerializeField]
    private Sprite boy;
    [SerializeField]
    private Sprite girl;
    private Sprite personaj0;
    private Sprite personaj1;
    [SerializeField]
    private GameObject secondCam;
    [SerializeField]
    private GameObject spawnMonster;
    [SerializeField]
    private ReadText readText;
    [SerializeField]
    private GameObject wave;
    private StructMesaje[] queue;
    private int contor;
    private ArrayList mesajeInstantiate;
    /// <summary>
    /// Name substituted for "###", chosen by the player's character; it stays null if the player is
    /// neither "boy" nor "girl".
    /// </summary>
    private string stringNumeHelper;
    private Text textMesajStanga;
    private Image imagineMesajStanga;
    private Text textMesajDreapta;
    private Image imagineMesajDreapta;
    [SerializeField]
    private STORYIntroAdapter storyInfoAdapter;
    [SerializeField]
    private AdapterAttacks adapterAttacks;


    private void Start()
    {
        GameObject wa = GameObject.Find("Waypoint Arrow");
        // The arrow is hidden unconditionally during the intro.
        wa.SetActive(false);
        if (GameController.instance.player.Equals("boy"))
        {
            personaj1 = girl;
            personaj0 = boy;
            stringNumeHelper = "VESTA";
        }
        else
        if (GameController.instance.player.Equals("girl"))
        {
            personaj1 = boy;
            personaj0 = girl;
            stringNumeHelper = "BARAN";
        }

        mesajeInstantiate = new ArrayList();
        textMesajStanga = mesajStanga.GetComponentInChildren<Text>();
        textMesajDreapta = mesajDreapta.GetComponentInChildren<Text>();
        imagineMesajDreapta = getChildGameObject(mesajDreapta, "ImageAvatar").GetComponent<Image>();
        imagineMesajStanga = getChildGameObject(mesajStanga, "ImageAvatar").GetComponent<Image>();
        Init();

        // Hidden here; ButtonPressToContinue and ButtonNext re-enable only indexes 0 to 3.
        for (int i = 0; i < ObjectsToDeActivated.Length; i++)
        {
            ObjectsToDeActivated[i].SetActive(false);
        }
        if (queue != null)
        {
            for (int j = 0; j < 1; j++)
            {
                instantiazaObiectI(j, mesajeInstantiate);
            }
        }
    }
    public void DeactivatePanel()
    {
        panel.SetActive(false);
        secondCam.SetActive(false);
        adapterAttacks.ActiveazaCamera();
    }
    public void ActivatePanel()
    {
        panel.SetActive(true);
    }
    /// <summary>
    /// Returns the first Image-bearing object, this one or an active child, with the exact name, or
    /// null.
    /// </summary>
    public GameObject getChildGameObject(GameObject fromGameObject, string withName)
    {
        Image[] ts = fromGameObject.transform.GetComponentsInChildren<Image>();
        foreach (Image t in ts)
        {
            if (t.gameObject.name == withName)
            {
                return t.gameObject;
            }
        }
        return null;
    }
    // Init object and configuration. Creat array queue of object.
    private void Init()
    {
        // Line format is position|speaker|text, e.g. "1|0|### wins" shows a right bubble with the
        // player's avatar and the chosen name in place of ###.
        string[] t = readText.GetTextSplitted("Mesaje/"+GameController.instance.language+"/" + GameController.instance.scene);// It's better not to repeat reading the file only at the start
        queue = new StructMesaje[t.Length];
        for (int i = 0; i < queue.Length; i++)
        {
            queue[i] = new StructMesaje();
            string[] rString = t[i].Split('|');

            // Any bad line nulls the whole queue, so Start shows no message.
            try
            {
                queue[i].pozitie = int.Parse(rString[0]);
                queue[i].personaj = int.Parse(rString[1]);
                queue[i].mesaj = rString[2].Replace("###", stringNumeHelper);
            }
            catch (System.Exception)
            {
                queue = null;
                break;
            }
        }
    }
    // Action which we add to the button
    public void ButtonPressToContinue()
    {
        ArrayList helper = new ArrayList();
        ArrayList delete = new ArrayList();
        int acum_printed = 0;

        // Same stepping rule as MesajeScript: bubbles at step 3 are removed, a bubble at step 1
        // spawns message contor, and list changes wait until after the loop.
        foreach (GameObject gm in mesajeInstantiate)
        {
            Animator ani = gm.GetComponent<Animator>();
            int poz = ani.GetInteger("Pozitie");
            Debug.Log(poz);
            if (poz == 3)
            {
                delete.Add(gm);
            }
            if (poz == 1)
            {
                instantiazaObiectI(this.contor, helper);
                acum_printed++;
            }
            ani.SetInteger("Pozitie", poz + 1);
        }
        // Ending here leaves this component alive, so further presses still step and remove the
        // remaining bubbles.
        if (acum_printed == 0)
        {
            // Requires at least four entries in ObjectsToDeActivated; any extra entries stay
            // hidden.
            for (int i = 0; i < 4; i++)
            {
                ObjectsToDeActivated[i].SetActive(true);
            }
            if (wave != null)
                wave.SetActive(true);
            storyInfoAdapter.ContinueSkipButton();
            DeactivatePanel();
        }

        foreach (GameObject gm in delete)
        {
            mesajeInstantiate.Remove(gm);
            Destroy(gm);
        }
        mesajeInstantiate.AddRange(helper);
    }
    //Action on button Next and Skip
    public void ButtonNext()
    {
        // Unlike ButtonPressToContinue, the adapter is told before the objects are restored.
        storyInfoAdapter.ContinueSkipButton();
        for (int i = 0; i < 4; i++)
        {
            ObjectsToDeActivated[i].SetActive(true);
        }
        if (wave != null)
            wave.SetActive(true);
        DeactivatePanel();
    }
    /// <summary>
    /// Instantiate the message on the left if its position is 0 and on the right otherwise
    /// </summary>
    private void instantiazaObiectI(int i, ArrayList list)
    {
        // Templates are edited before cloning so each clone keeps its own text and avatar; an
        // index past the end adds nothing.
        if (i < queue.Length)
        {
            if (queue[i].pozitie == 0)
            {
                textMesajStanga.text = queue[i].mesaj;
                if (queue[i].personaj == 0)
                {
                    imagineMesajStanga.sprite = personaj0;
                }
                else
                {
                    imagineMesajStanga.sprite = personaj1;
                }
                list.Add(Instantiate(mesajStanga, panel.transform));
            }
            else
            {
                textMesajDreapta.text = queue[i].mesaj;
                if (queue[i].personaj == 0)
                {
                    imagineMesajDreapta.sprite = personaj0;
                }
                else
                {
                    imagineMesajDreapta.sprite = personaj1;
                }
                list.Add(Instantiate(mesajDreapta, panel.transform));
            }
        }
        // Counts requests, so it also moves past the end of the queue.
        contor++;
    }
    public void instantiazaobiectTriggerAnimation()
    {
        // Only after the first message (contor 1) does this advance the bubbles and add the second
        // message half a second later.
        if (contor < 2)
        {
            foreach (GameObject gm in mesajeInstantiate)
            {
                Animator ani = gm.GetComponent<Animator>();
                int poz = ani.GetInteger("Pozitie");
                ani.SetInteger("Pozitie", poz + 1);

            }
            StartCoroutine(WaitSeconds());
        }
    }

    IEnumerator WaitSeconds()
    {

        yield return new WaitForSeconds(0.5f);
        instantiazaObiectI(this.contor, mesajeInstantiate);

    }
}
