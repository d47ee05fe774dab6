/*
 * Sets up a chapter scene when it loads, using the scene name held by the shared GameController.
 * Awake first makes sure a GameController instance exists and zeroes its gem and portal counters.
 * It then compares the scene name with the literals "Story11" to "Story20". The matching story's
 * own objects are switched on, chosen objects of the other stories in its group are destroyed, and
 * one special-magic UI element is enabled. A separate block runs for custom play: it turns on the
 * custom scene objects and clears most of the story-specific extras.
 */
using UnityEngine;

public class AdapterSceneCompressChapter2 : MonoBehaviour
{

    [SerializeField]
    private GameController gc;

    /// <summary>
    /// The story arrays are read by fixed slots. Slot 0, and in most stories slot 1, is switched on
    /// when its own story loads. Slot 1 of each other story in the same group is destroyed, along
    /// with story14[2] or story16[2].
    /// </summary>
    [SerializeField]
    private GameObject[] story11;
    [SerializeField]
    private GameObject[] story12;
    [SerializeField]
    private GameObject[] story13;
    [SerializeField]
    private GameObject[] story14;
    [SerializeField]
    private GameObject[] story15;
    [SerializeField]
    private GameObject[] story16;
    [SerializeField]
    private GameObject[] story17;
    [SerializeField]
    private GameObject[] story18;
    [SerializeField]
    private GameObject[] story19;
    [SerializeField]
    private GameObject[] story20;
    [SerializeField]
    private GameObject[] customScene;



    /// <summary>
    /// Indexed by story number minus one: "Story11" enables slot 10 and "Story20" enables slot 19.
    /// Only slots 10 to 19 are used here.
    /// </summary>
    [SerializeField]
    private GameObject[] UiSpecialMagic;

    void Awake()
    {
        // Everything below reads GameController.instance straight after this, so the spawned
        // controller must have set that instance by the time Instantiate returns.
        if (GameController.instance == null)
        {
            Instantiate(gc);
        }
        // Both counters start at zero on every load of a scene that uses this component.
        GameController.instance.nrGems = 0;
        GameController.instance.nrPortale = 0;

        // string.Equals is an exact, case-sensitive comparison. Each branch tests the same value
        // against a different literal, so at most one story branch runs. A name outside Story11 to
        // Story20 skips them all.
        if (GameController.instance.scene.Equals("Story11"))
        {
            story11[0].SetActive(true);
            story11[1].SetActive(true);

            // Destroy is deferred to the end of the frame, so these objects still exist during the
            // rest of Awake.
            Destroy(story12[1]);
            Destroy(story14[1]);
            Destroy(story14[2]);
            Destroy(story15[1]);

            /////////// magii specialle
            UiSpecialMagic[10].SetActive(true);
        }

        if (GameController.instance.scene.Equals("Story12"))
        {
            story12[0].SetActive(true);
            story12[1].SetActive(true);

            Destroy(story11[1]);
            Destroy(story14[1]);
            Destroy(story14[2]);
            Destroy(story15[1]);

            /////////// magii specialle
            UiSpecialMagic[11].SetActive(true);
        }

        if (GameController.instance.scene.Equals("Story13"))
        {
            story13[0].SetActive(true);

            Destroy(story12[1]);
            Destroy(story11[1]);
            Destroy(story14[1]);
            Destroy(story15[1]);


            /////////// magii specialle
            UiSpecialMagic[12].SetActive(true);
        }

        // Story14 keeps its own slots 0 and 1 but destroys its own slot 2.
        if (GameController.instance.scene.Equals("Story14"))
        {
            story14[0].SetActive(true);
            story14[1].SetActive(true);

            Destroy(story14[2]);
            Destroy(story12[1]);
            Destroy(story11[1]);
            Destroy(story15[1]);

            /////////// magii specialle
            UiSpecialMagic[13].SetActive(true);
        }

        if (GameController.instance.scene.Equals("Story15"))
        {
            story15[0].SetActive(true);
            story15[1].SetActive(true);

            Destroy(story14[2]);
            Destroy(story12[1]);
            Destroy(story11[1]);
            Destroy(story14[1]);

            /////////// magii specialle
            UiSpecialMagic[14].SetActive(true);
        }

        // Stories 16 to 20 form a second group that touches only the arrays story16 to story20.
        // Story16 is the one branch that enables three of its own slots.
        if (GameController.instance.scene.Equals("Story16"))
        {
            story16[0].SetActive(true);
            story16[1].SetActive(true);
            story16[2].SetActive(true);

            Destroy(story17[1]);
            Destroy(story18[1]);
            Destroy(story19[1]);
            Destroy(story20[1]);


            /////////// magii specialle
            UiSpecialMagic[15].SetActive(true);
        }

        if (GameController.instance.scene.Equals("Story17"))
        {
            story17[0].SetActive(true);
            story17[1].SetActive(true);

            Destroy(story16[1]);
            Destroy(story16[2]);
            Destroy(story18[1]);
            Destroy(story19[1]);
            Destroy(story20[1]);


            /////////// magii specialle
            UiSpecialMagic[16].SetActive(true);
        }

        if (GameController.instance.scene.Equals("Story18"))
        {
            story18[0].SetActive(true);
            story18[1].SetActive(true);

            Destroy(story17[1]);
            Destroy(story16[1]);
            Destroy(story16[2]);
            Destroy(story19[1]);
            Destroy(story20[1]);


            /////////// magii specialle
            UiSpecialMagic[17].SetActive(true);
        }

        if (GameController.instance.scene.Equals("Story19"))
        {
            story19[0].SetActive(true);
            story19[1].SetActive(true);

            Destroy(story17[1]);
            Destroy(story16[1]);
            Destroy(story16[2]);
            Destroy(story20[1]);
            Destroy(story18[1]);


            /////////// magii specialle
            UiSpecialMagic[18].SetActive(true);
        }

        if (GameController.instance.scene.Equals("Story20"))
        {
            story20[0].SetActive(true);
            story20[1].SetActive(true);

            Destroy(story17[1]);
            Destroy(story16[1]);
            Destroy(story16[2]);
            Destroy(story18[1]);
            Destroy(story19[1]);

            /////////// magii specialle
            UiSpecialMagic[19].SetActive(true);
        }


        #region compress CUSTOM
        // This block is independent of the story branches, so both can apply. For example, with
        // scene "Story12" in custom play, story12[1] is first activated above and then destroyed
        // here.
        if (GameController.instance.currentLevelPlayCUSTOM)
        {

            for (int i = 0; i < customScene.Length; i++)
            {
                customScene[i].SetActive(true);
            }

            // The checks skip arrays or slots left unassigned. The arrays story13 and story16 are
            // not touched in custom play.
            if (story11 != null && story11.Length > 0)
            {
                if (story11[1] != null)
                {
                    Destroy(story11[1]);
                }
            }


            if (story12 != null && story12.Length > 0)
            {
                if (story12[1] != null)
                {
                    Destroy(story12[1]);
                }
            }

            if (story14 != null && story14.Length > 0)
            {
                if (story14[1] != null)
                {
                    Destroy(story14[1]);
                }
                if (story14[2] != null)
                {
                    Destroy(story14[2]);
                }
            }

            if (story15 != null && story15.Length > 0)
            {
                if (story15[1] != null)
                {
                    Destroy(story15[1]);
                }
            }

            if (story17 != null && story17.Length > 0)
            {
                if (story17[1] != null)
                {
                    Destroy(story17[1]);
                }
            }
            if (story18 != null && story18.Length > 0)
            {
                if (story18[1] != null)
                {
                    Destroy(story18[1]);
                }
            }
            if (story19 != null && story19.Length > 0)
            {
                if (story19[1] != null)
                {
                    Destroy(story19[1]);
                }
            }
            if (story20 != null && story20.Length > 0)
            {
                if (story20[1] != null)
                {
                    Destroy(story20[1]);
                }
            }

        }
        #endregion

    }

}
