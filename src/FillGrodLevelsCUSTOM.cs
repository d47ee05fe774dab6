/*
 * Builds the custom level-select grid at startup the same way as the story grid. One level-tile
 * template is reconfigured and cloned into the child grid layout five times in a fixed order.
 * GameController.instance.CUSTOMLevels entry i decides whether tile i is bright and selectable or
 * grey with its lock overlay. The tick child stays hidden on every custom tile. Each section
 * rewrites the sprite, label, color and enable flags before Instantiate, because the template
 * keeps the previous section's values. When re-enabled, the object's RectTransform returns to x =
 * 0.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Needs a RectTransform and a ToggleGroup here, a GridLayoutGroup here or in a child, at least
/// five sprites in levelsImg and at least five CUSTOMLevels entries; index 4 is the highest read
/// from either.
/// </summary>
public class FillGrodLevelsCUSTOM : MonoBehaviour {

    private GridLayoutGroup grid;       // Component that defines the number of columns and the resolution of this component 

    private RectTransform rect;

    [SerializeField]
    private GameObject level;           // Prefab gameObject for level that is locked or unlocked 
    [SerializeField]
    private GameObject blockLevel;      // Prefab gameObject for blocked level//

    [SerializeField]
    private Sprite[] levelsImg;               // This array contains all images/sprites for every level


    [SerializeField]
    private PlayAnimationPlayButtonSelectedLevels playBtn;

    void Start()
    {
        rect = GetComponent<RectTransform>();
        grid = gameObject.GetComponentInChildren<GridLayoutGroup>();
        
        // get the lock component of the frame

        Image[] images = level.GetComponentsInChildren<Image>();

        Image lockedImage = null;
        // As in the story grid, the last child named "LockedOverlay" is used, and lockedImage stays
        // null if there is none.
        for (int count = 0; count < images.Length; count++)
        {
            if (images[count].name.Equals("LockedOverlay"))
            {
                lockedImage = images[count];
            }
        }

        Animator anim = level.GetComponentInChildren<Animator>();

        // includeInactive is true so the tick is found even when it is already deactivated on the
        // template; with no match tick stays null and the next SetActive throws.
        Transform[] tr = level.GetComponentsInChildren<Transform>(true);
        GameObject tick = null;
        for (int count = 0; count < tr.Length; count++)
        {
            if (tr[count].name.Equals("CheckCompletedLevel"))
            {
                tick = tr[count].gameObject;
                break;
            }
        }

        // Switched off once for all custom tiles, and no section below turns it back on, so every
        // clone is made without the tick.
        tick.SetActive(false);

        level.GetComponent<SelectedEnvironment>().setAnimator(playBtn);
        // CUSTOM is true on every clone from this grid, where the story grid sets false.
        level.GetComponent<SelectedEnvironment>().CUSTOM = true;
        level.GetComponent<UILevelFrame>().group = gameObject.GetComponent<ToggleGroup>();

        #region Custom  1

        level.name = "STORYIntro";
        // Sprites are not in tile order: tile one uses levelsImg[1] and tile two levelsImg[0],
        // while tiles three to five use indexes 2 to 4; unlock flags follow tile order,
        // CUSTOMLevels[0] to [4].
        level.GetComponent<Image>().sprite = levelsImg[1];
        level.GetComponent<SelectedEnvironment>().NumeLevel = "Bran Castle";

        // Same unlock rule as the story grid: true gives a white tint, a hidden overlay and
        // UILevelFrame and Animator on; false gives a grey 124 tint, the overlay shown and both
        // off. With no tick step, an unlocked custom tile stays selectable.
        if (GameController.instance.CUSTOMLevels[0] == true)
        {
            level.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            lockedImage.enabled = false;
            level.GetComponent<UILevelFrame>().enabled = true;
            anim.enabled = true;
        }
        else
        {
            level.GetComponent<Image>().color = new Color32(124, 124, 124, 255);
            level.GetComponent<UILevelFrame>().enabled = false;
            lockedImage.enabled = true;
            anim.enabled = false;
        }

        Instantiate(level, grid.transform);
        #endregion

        #region Custom 2

        // Writes the same ToggleGroup already set before the first tile, so every clone ends up in
        // one group.
        level.GetComponent<UILevelFrame>().group = gameObject.GetComponent<ToggleGroup>();

        level.name = "Story6";
        level.GetComponent<Image>().sprite = levelsImg[0];
        level.GetComponent<SelectedEnvironment>().NumeLevel = "Greyfriars";

        if (GameController.instance.CUSTOMLevels[1] == true)
        {
            level.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            lockedImage.enabled = false;
            level.GetComponent<UILevelFrame>().enabled = true;
            anim.enabled = true;
        }
        else
        {
            level.GetComponent<Image>().color = new Color32(124, 124, 124, 255);
            level.GetComponent<UILevelFrame>().enabled = false;
            lockedImage.enabled = true;
            anim.enabled = false;
        }

        Instantiate(level, grid.transform);

        #endregion

        #region Custom  3
        level.GetComponent<UILevelFrame>().group = gameObject.GetComponent<ToggleGroup>();

        level.name = "Story11";
        level.GetComponent<Image>().sprite = levelsImg[2];
        level.GetComponent<SelectedEnvironment>().NumeLevel = "Catacomb";

        if (GameController.instance.CUSTOMLevels[2] == true)
        {
            level.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            lockedImage.enabled = false;
            level.GetComponent<UILevelFrame>().enabled = true;
            anim.enabled = true;
        }
        else
        {
            level.GetComponent<Image>().color = new Color32(124, 124, 124, 255);
            level.GetComponent<UILevelFrame>().enabled = false;
            lockedImage.enabled = true;
            anim.enabled = false;
        }

        Instantiate(level, grid.transform);
        #endregion
        #region Custom  4

        level.GetComponent<UILevelFrame>().group = gameObject.GetComponent<ToggleGroup>();

        level.name = "Story16";
        level.GetComponent<Image>().sprite = levelsImg[3];
        level.GetComponent<SelectedEnvironment>().NumeLevel = "Edinburgh";

        if (GameController.instance.CUSTOMLevels[3] == true)
        {
            level.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            lockedImage.enabled = false;
            level.GetComponent<UILevelFrame>().enabled = true;
            anim.enabled = true;
        }
        else
        {
            level.GetComponent<Image>().color = new Color32(124, 124, 124, 255);
            level.GetComponent<UILevelFrame>().enabled = false;
            lockedImage.enabled = true;
            anim.enabled = false;
        }

        Instantiate(level, grid.transform);
        #endregion
        #region Custom  5

        level.GetComponent<UILevelFrame>().group = gameObject.GetComponent<ToggleGroup>();

        level.name = "CustomOrks";
        level.GetComponent<Image>().sprite = levelsImg[4];
        level.GetComponent<SelectedEnvironment>().NumeLevel = "Ork world";

        if (GameController.instance.CUSTOMLevels[4] == true)
        {
            level.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            lockedImage.enabled = false;
            level.GetComponent<UILevelFrame>().enabled = true;
            anim.enabled = true;
        }
        else
        {
            level.GetComponent<Image>().color = new Color32(124, 124, 124, 255);
            level.GetComponent<UILevelFrame>().enabled = false;
            lockedImage.enabled = true;
            anim.enabled = false;
        }

        // Fifth and last clone; the template keeps this tile's settings afterward.
        Instantiate(level, grid.transform);
        #endregion

    }
    private void OnEnable()
    {

        // rect is null on the first OnEnable, which Unity runs before Start, so that call throws
        // and is caught; later enables move the grid back to x = 0, keeping y and z.
        try
        {
            Vector3 pos = rect.localPosition;
            pos.x = 0;
            rect.localPosition = pos;
        }
        catch (System.Exception e)
        { }
    }

}
