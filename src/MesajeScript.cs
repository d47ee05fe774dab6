/*
 * Runs a scripted two-character chat at the start of a scene. Start loads the scene's message list
 * through ReadText, hides the gameplay objects and shows the first bubble. Each press then moves
 * every bubble one step along the Animator integer "Pozitie" and spawns the next message. Bubbles
 * are clones of two template prefabs whose cached Text and Image are rewritten just before each
 * clone, and contor is the shared cursor into the queue. When a press finds no bubble at step 1,
 * or Next/Skip is pressed, the gameplay objects return, scene-specific panels appear, the chat
 * panel closes and this object is destroyed.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MesajeScript : MonoBehaviour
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
    /// <summary>
    /// Avatar of the player's chosen character; personaj1 holds the other one, and both stay null
    /// if the player is neither "boy" nor "girl".
    /// </summary>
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
    [SerializeField]
    private GameObject wave2;
    [SerializeField]
    private AdapterAttacks adapterAttacks;
    [SerializeField]
    private GameObject panel3Key;
    [SerializeField]
    private GameObject panel7gems;
    [SerializeField]
    private GameObject nrPortale;
    /// <summary>
    /// Parsed message lines in file order, or null when any line failed to parse.
    /// </summary>
    private StructMesaje[] queue;
    /// <summary>
    /// Index of the next message to show; it grows on every spawn attempt, even past the end of the
    /// queue.
    /// </summary>
    private int contor;
    /// <summary>
    /// Live bubble clones on the panel, in the order they were added.
    /// </summary>
    private ArrayList mesajeInstantiate;
    /// <summary>
    /// These four point into the template prefabs, not into clones, so writing them changes what
    /// the next Instantiate copies.
    /// </summary>
    private Text textMesajStanga;
    private Image imagineMesajStanga;
    private Text textMesajDreapta;
    private Image imagineMesajDreapta;

    private void Start()
    {
        // The arrow is shown only when one of the two waypoint controllers exists in the scene.
        GameObject wa = GameObject.Find("Waypoint Arrow");
        GameObject wayPointController = GameObject.Find("Waypoint Controller");
        if (wayPointController == null)
        {
            wayPointController = GameObject.Find("Waypoint ControllerCustomer");
        }
        if (wayPointController != null)
        {
            wa.SetActive(true);
        }
        else
        {
            wa.SetActive(false);
        }
        if (GameController.instance.player.Equals("boy"))
        {
            personaj1 = girl;
            personaj0 = boy;
        }
        else
        if (GameController.instance.player.Equals("girl"))
        {
            personaj1 = boy;
            personaj0 = girl;
        }
        mesajeInstantiate = new ArrayList();
        textMesajStanga = mesajStanga.GetComponentInChildren<Text>();
        textMesajDreapta = mesajDreapta.GetComponentInChildren<Text>();
        // Looked up by name because a bubble can hold more than one Image.
        imagineMesajDreapta = getChildGameObject(mesajDreapta, "ImageAvatar").GetComponent<Image>();
        imagineMesajStanga = getChildGameObject(mesajStanga, "ImageAvatar").GetComponent<Image>();
        Init();
        // Gameplay objects stay hidden until the conversation ends or is skipped.
        for (int i = 0; i < ObjectsToDeActivated.Length; i++)
        {
            ObjectsToDeActivated[i].SetActive(false);
        }
        // Only the first message is shown here; the second is added by
        // instantiazaobiectTriggerAnimation.
        if (queue != null)
        {
            for (int j = 0; j < 1; j++)
            {
                instantiazaObiectI(j, mesajeInstantiate);
            }
        }
    }
    /// <summary>
    /// Closes the chat and calls adapterAttacks.ActiveazaCamera; Story5 also opens panel3Key.
    /// </summary>
    public void DeactivatePanel()
    {
        panel.SetActive(false);
        secondCam.SetActive(false);
        adapterAttacks.ActiveazaCamera();
        if (GameController.instance.scene.Equals("Story5"))
        {
            panel3Key.SetActive(true);
        }
    }
    public void ActivatePanel()
    {
        panel.SetActive(true);
    }
    /// <summary>
    /// Returns the first object with an Image whose name matches exactly, searching the object
    /// itself and its active children, or null if none matches.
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
        // Each line is expected as position|speaker|text, e.g. "0|1|Hi" gives a left bubble with
        // the other character's avatar; text after a further '|' is dropped.
        string[] t = readText.GetTextSplitted("Mesaje/"+GameController.instance.language+"/" + GameController.instance.scene);// It's better not to repeat reading the file only at the start
        queue = new StructMesaje[t.Length];
        for (int i = 0; i < queue.Length; i++)
        {
            queue[i] = new StructMesaje();
            string[] rString = t[i].Split('|');

            // A line with a non-number or fewer than three fields throws, and the whole queue is
            // then set to null so Start shows nothing.
            try
            {
                queue[i].pozitie = int.Parse(rString[0]);
                queue[i].personaj = int.Parse(rString[1]);
                queue[i].mesaj = rString[2];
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
        // New bubbles and removals are collected separately because an ArrayList cannot be changed
        // while foreach walks it.
        ArrayList helper = new ArrayList();
        ArrayList delete = new ArrayList();
        int acum_printed = 0;

        foreach (GameObject gm in mesajeInstantiate)
        {
            Animator ani = gm.GetComponent<Animator>();
            int poz = ani.GetInteger("Pozitie");
            // Each press moves every bubble one step: a bubble found at step 3 is removed this
            // press, and a bubble found at step 1 spawns message contor.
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
        // acum_printed counts spawn calls, not bubbles, so the chat ends only on a press where no
        // bubble sits at step 1, whether or not messages remain.
        if (acum_printed == 0)
        {
            for (int i = 0; i < ObjectsToDeActivated.Length; i++)
            {
                // In Story6 to Story10 and custom levels the last object stays hidden; Story8
                // turns it back on below, so only the other listed scenes keep it off.
                if (GameController.instance.scene.Equals("Story6") || GameController.instance.scene.Equals("Story7") || GameController.instance.scene.Equals("Story8") || 
                    GameController.instance.scene.Equals("Story9") || GameController.instance.scene.Equals("Story10") || GameController.instance.currentLevelPlayCUSTOM)
                {
                    if (i == (ObjectsToDeActivated.Length - 1))
                        continue;
                    ObjectsToDeActivated[i].SetActive(true);
                    continue;
                }
                ObjectsToDeActivated[i].SetActive(true);
            }
            if (GameController.instance.scene.Equals("Story8"))
            {
                ObjectsToDeActivated[ObjectsToDeActivated.Length - 1].SetActive(true);
            }
            if (wave != null)
                wave.SetActive(true);
            if (wave2 != null)
                wave2.SetActive(true);
            if(GameController.instance.scene.Equals("Story14") || GameController.instance.scene.Equals("Story17"))
            {
                    if(panel7gems !=null)
                    panel7gems.SetActive(true);
            }
            if(GameController.instance.scene.Equals("Story12") || GameController.instance.scene.Equals("Story18") || GameController.instance.scene.Equals("Story4"))
            {
                
                nrPortale.SetActive(true);
                
            }

            // Destroy takes effect at the end of the frame, so the removal loop below still runs.
            DeactivatePanel();
            Destroy(gameObject);
        }
        foreach (GameObject gm in delete)
        {
            mesajeInstantiate.Remove(gm);
            Destroy(gm);
        }
        // Added after the loop so the new bubbles only start advancing on the next press.
        mesajeInstantiate.AddRange(helper);
    }
    //Action on button Next and Skip
    public void ButtonNext()
    {
        // Skips the rest of the chat with the same end steps as ButtonPressToContinue, leaving the
        // bubbles untouched.
        for (int i = 0; i < ObjectsToDeActivated.Length; i++)
        {
            if (GameController.instance.scene.Equals("Story6") || GameController.instance.scene.Equals("Story7") || GameController.instance.scene.Equals("Story8") ||
                    GameController.instance.scene.Equals("Story9") || GameController.instance.scene.Equals("Story10") || GameController.instance.currentLevelPlayCUSTOM)
            {
                if (i == (ObjectsToDeActivated.Length - 1))
                    continue;
                ObjectsToDeActivated[i].SetActive(true);
                continue;
            }
            ObjectsToDeActivated[i].SetActive(true);
        }
        
        if (GameController.instance.scene.Equals("Story8"))
        {
            ObjectsToDeActivated[ObjectsToDeActivated.Length-1].SetActive(true);
        }
        if (wave != null)
            wave.SetActive(true);
        if (wave2 != null)
            wave2.SetActive(true);
        if (GameController.instance.scene.Equals("Story14") || GameController.instance.scene.Equals("Story17"))
        {
            if (panel7gems != null)
                panel7gems.SetActive(true);
        }
        if(GameController.instance.scene.Equals("Story12") || GameController.instance.scene.Equals("Story18") || GameController.instance.scene.Equals("Story4"))
        {
                nrPortale.SetActive(true); 
        }

        DeactivatePanel();
        Destroy(gameObject);
    }
    /// <summary>
    /// Instantiate the message on the left if its position is 0 and on the right otherwise
    /// </summary>
    private void instantiazaObiectI(int i, ArrayList list)
    {
        // Template text and avatar are set before Instantiate so the clone copies them; an index
        // past the end adds nothing.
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
        // Advanced even when nothing was added, keeping contor equal to the number of spawn
        // requests.
        contor++;
    }
    public void instantiazaobiectTriggerAnimation()
    {
        // Runs only while just the first message is shown (contor is 1 after Start): it advances
        // the existing bubbles and adds the next message half a second later.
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
        // contor is read after the wait, so it reflects any spawns made during it.
        instantiazaObiectI(this.contor, mesajeInstantiate);

    }

}
/// <summary>
/// One parsed message line: pozitie 0 puts it on the left and any other value on the right, and
/// personaj 0 picks the player's avatar while any other value picks the other one.
/// </summary>
class StructMesaje
{
    public int pozitie;
    public string mesaj;
    public int personaj;
    public StructMesaje()
    {

    }
}
