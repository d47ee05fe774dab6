/*
 * Unlocks entries on the level-select screen in Awake. For each of six RectTransforms whose flag
 * is set, it enables the Toggle and hides any descendant Image named "Lock". The flags are a local
 * array whose first six entries are set true, so all six entries unlock on every load.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlacesGameController : MonoBehaviour
{
    [SerializeField]
    private RectTransform r1;
    [SerializeField]
    private RectTransform r2;
    [SerializeField]
    private RectTransform r3;
    [SerializeField]
    private RectTransform r4;
    [SerializeField]
    private RectTransform r5;
    [SerializeField]
    private RectTransform r6;
    private void Awake()
    {
        // Ten flags exist, but only indexes 0–5 are read, one for each of r1 to r6.
        bool[] levels = new bool[10];
        levels[0] = true;
        levels[1] = true;
        levels[2] = true;
        levels[3] = true;
        levels[4] = true;
        levels[5] = true;
        if (levels[0])
        {
            // Enabling the Toggle lets the entry respond to input.
            r1.GetComponent<Toggle>().enabled = true;
            // By default GetComponentsInChildren includes this object and skips inactive children,
            // so an inactive Lock image is left as it is.
            Image[] images = r1.GetComponentsInChildren<Image>();
            foreach (Image item in images)
            {
                if (item.name == "Lock")
                {
                    item.enabled = false;
                }
            }
        }

        // The same unlock step repeats for r2 to r6, each with its own flag index.
        if (levels[1])
        {
            r2.GetComponent<Toggle>().enabled = true;
            Image[] images = r2.GetComponentsInChildren<Image>();
            foreach (Image item in images)
            {
                if (item.name == "Lock")
                {
                    item.enabled = false;
                }
            }
        }

        if (levels[2])
        {
            r3.GetComponent<Toggle>().enabled = true;
            Image[] images = r3.GetComponentsInChildren<Image>();
            foreach (Image item in images)
            {
                if (item.name == "Lock")
                {
                    item.enabled = false;
                }
            }
        }

        if (levels[3])
        {
            r4.GetComponent<Toggle>().enabled = true;
            Image[] images = r4.GetComponentsInChildren<Image>();
            foreach (Image item in images)
            {
                if (item.name == "Lock")
                {
                    item.enabled = false;
                }
            }
        }

        if (levels[4])
        {
            r5.GetComponent<Toggle>().enabled = true;
            Image[] images = r5.GetComponentsInChildren<Image>();
            foreach (Image item in images)
            {
                if (item.name == "Lock")
                {
                    item.enabled = false;
                }
            }
        }

        if (levels[5])
        {
            r6.GetComponent<Toggle>().enabled = true;
            Image[] images = r6.GetComponentsInChildren<Image>();
            foreach (Image item in images)
            {
                if (item.name == "Lock")
                {
                    item.enabled = false;
                }
            }
        }


    }
}
