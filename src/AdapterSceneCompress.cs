/*
 * Sets up a shared level scene for the story or custom level named by
 * GameController.instance.scene. Awake makes sure a GameController exists, then activates the
 * object group for that level and its UiSpecialMagic entry. It also destroys chosen elements of
 * other groups so they cannot appear. Custom levels get the story3 base object, the custom roots
 * and the same cleanup, all null-checked, while story levels destroy the custom root. The
 * unchecked indexing expects, from the scene setup, at least three elements in story7 and story8,
 * two in story3, story4 and story10, and ten in UiSpecialMagic.
 */
using UnityEngine;

public class AdapterSceneCompress : MonoBehaviour
{
    [SerializeField]
    private GameObject[] storyIntro;

    [SerializeField]
    private GameObject[] story3;
    
    [SerializeField]
    private GameObject[] story4;

    [SerializeField]
    private GameObject[] story5;

    [SerializeField]
    private GameObject[] story6;
    [SerializeField]
    private GameObject[] story7;
    [SerializeField]
    private GameObject[] story8;
    [SerializeField]
    private GameObject[] story9;
    [SerializeField]
    private GameObject[] story10;

    [SerializeField]
    private GameObject custom;
    [SerializeField]
    private GameObject customTestEnvironment;
    [SerializeField]
    private GameController gc;

    [SerializeField]
    private GameObject[] UiSpecialMagic;
    private void Awake()
    {
        if (GameController.instance == null)
        {
            Instantiate(gc);
        }
        // The intro scenes keep the intro objects; every other scene destroys them outright.
        if (GameController.instance.scene.Equals("STORYIntro") || GameController.instance.scene.Equals("STORYIntro2"))
        {
            for(int i = 0; i < storyIntro.Length; i ++)
            {
                storyIntro[i].SetActive(true);
            }
            Destroy(story3[1]);
            Destroy(story3[0]);
            Destroy(story4[1]);
        }
        else
        {
            for(int i = 0; i < storyIntro.Length; i ++)
            {
                Destroy(storyIntro[i]);
            }
        }
        // The story checks are independent, but at most one matches because scene holds a single
        // name.
        if (GameController.instance.scene.Equals("Story3"))
        {
            for (int i = 0; i < story3.Length; i++)
            {
                story3[i].SetActive(true);
            }
            // UiSpecialMagic is indexed by story number minus one, so Story3 uses 2 and Story10
            // uses 9.
            UiSpecialMagic[2].SetActive(true);
            Destroy(story4[1]);
        }
        if (GameController.instance.scene.Equals("Story4"))
        {
            for (int i = 0; i < story4.Length; i++)
            {
                story4[i].SetActive(true);
            }
            UiSpecialMagic[3].SetActive(true);
            Destroy(story3[1]);
        }
        if (GameController.instance.scene.Equals("Story5"))
        {
            for (int i = 0; i < story5.Length; i++)
            {
                story5[i].SetActive(true);
            }
            UiSpecialMagic[4].SetActive(true);
            Destroy(story3[1]);
        }
        if (GameController.instance.scene.Equals("Story6"))
        {
            for (int i = 0; i < story6.Length; i++)
            {
                story6[i].SetActive(true);
            }
            UiSpecialMagic[5].SetActive(true);
            Destroy(story10[1]);
            Destroy(story8[1]);
            Destroy(story7[2]);
            Destroy(story7[1]);
        }
        if (GameController.instance.scene.Equals("Story7"))
        {
            // The loop stops one short of the end, so the last story7 element is not activated.
            // With three elements that is index 2, which is destroyed below.
            for (int i = 0; i < story7.Length - 1; i++)
            {
                story7[i].SetActive(true);
            }
            UiSpecialMagic[6].SetActive(true);
            Destroy(story7[2]);
            Destroy(story8[2]);
            Destroy(story8[1]);
            Destroy(story10[1]);
        }
        if (GameController.instance.scene.Equals("Story8"))
        {
            // As with story7, the last story8 element is skipped; with three elements that is
            // index 2, destroyed just below.
            for (int i = 0; i < story8.Length - 1; i++)
            {
                story8[i].SetActive(true);
            }
            Destroy(story8[2]);
            Destroy(story10[1]);
            Destroy(story7[2]);
            Destroy(story7[1]);
            UiSpecialMagic[7].SetActive(true);
        }
        if (GameController.instance.scene.Equals("Story9"))
        {
            for (int i = 0; i < story9.Length; i++)
            {
                story9[i].SetActive(true);
            }
            UiSpecialMagic[8].SetActive(true);
            Destroy(story7[2]);
            Destroy(story8[2]);
            Destroy(story7[1]);
            Destroy(story8[1]);
        }
        if (GameController.instance.scene.Equals("Story10"))
        {
            for (int i = 0; i < story10.Length; i++)
            {
                story10[i].SetActive(true);
            }
            UiSpecialMagic[9].SetActive(true);
            Destroy(story8[1]);
            Destroy(story8[2]);
            Destroy(story10[1]);
            Destroy(story7[1]);
        }


        // Custom levels null-check every array and element before using it, so the story arrays
        // may be empty in a custom scene.
        if (GameController.instance.currentLevelPlayCUSTOM)
        {
            if (story4 != null && story4.Length != 0 && story4[1]  != null)
            { 
                Destroy(story4[1]);
            }
            //story3
            if (story3 != null && story3.Length != 0)
            {
                if (story3[1] != null)
                {
                    Destroy(story3[1]);
                }
                // story3[0] is kept and activated as part of the custom setup instead of being
                // destroyed.
                if(story3[0] != null)
                {
                    story3[0].SetActive(true);
                }
            }
            if (story8 != null && story8.Length != 0 && story8[1] != null)
            {
                Destroy(story8[1]);
            }
            if (story10 != null && story10.Length != 0 && story10[1] != null)
            {
                Destroy(story10[1]);
            }

            if (story7 != null && story7.Length != 0)
            {
                if (story7[1] != null)
                {
                    Destroy(story7[1]);
                }
                if (story7[2] != null)
                {
                    Destroy(story7[2]);
                }
            }

            if (customTestEnvironment != null)
            {
                customTestEnvironment.SetActive(true);
            }
            if (custom != null)
            {
                custom.SetActive(true);
            }
        }
        else
        {
            // Story levels remove the custom root instead.
            if (custom != null)
            {
                Destroy(custom);
            }
        }
    }
}
