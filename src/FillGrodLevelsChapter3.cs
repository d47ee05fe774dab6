/*
 * Fills a grid with ten story-level tiles, Story21 to Story30, by reconfiguring one template tile
 * and cloning it into a GridLayoutGroup. Each tile is set up the same way. It gets a name, a
 * sprite and a NumeLevel. The previous level's flag in GameController.instance.STORYLevels decides
 * whether the tile is unlocked or greyed and locked, and the tile's own flag decides whether its
 * completion marker shows. The template itself is changed before every Instantiate, so each clone
 * captures the template's state at that moment. OnEnable separately snaps the panel back to x = 0.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the chapter's level grid once in Start and recentres the panel on each enable.
/// </summary>
public class FillGrodLevelsChapter3 : MonoBehaviour
{
    /// <summary>
    /// Found among this object's children in Start. Clones are parented to its transform so the
    /// layout arranges them in creation order.
    /// </summary>
    private GridLayoutGroup grid;
    /// <summary>
    /// Assigned in Start and only read in OnEnable.
    /// </summary>
    private RectTransform rect;
    [SerializeField]
    private GameObject level;
    [SerializeField]
    private GameObject blockLevel;
    [SerializeField]
    private Sprite[] levelsImg;
    [SerializeField]
    private PlayAnimationPlayButtonSelectedLevels playBtn;


    // Start is called before the first frame update
    void Start()
    {
        rect = GetComponent<RectTransform>();

        grid = gameObject.GetComponentInChildren<GridLayoutGroup>();

        // Without the includeInactive flag, this search skips inactive objects, so the overlay
        // must be active on the template to be found.
        Image[] blockImages = level.GetComponentsInChildren<Image>();
        Image blockImage = null;
        // There is no break, so if several children are named LockedOverlay the last one wins. If
        // none match, blockImage stays null and the first enabled assignment below throws.
        for(int i = 0; i< blockImages.Length; i++)
        {
            if (blockImages[i].name.Equals("LockedOverlay"))
            {
                blockImage = blockImages[i];
            }
        }

        // Takes the first Animator found on the template or its children. Clones get their own
        // copy with whatever enabled state it had when cloned.
        Animator animator = level.GetComponentInChildren<Animator>();

        // Passing true includes inactive children, so the completion marker is found even when it
        // is hidden in the template.
        Transform[] completedLevels = level.GetComponentsInChildren<Transform>(true);
        GameObject completedLevel = null;
        for (int i = 0; i < completedLevels.Length; i++)
        {
            if (completedLevels[i].name.Equals("CheckCompletedLevel"))
            {
                completedLevel = completedLevels[i].gameObject;
                break;
            }
        }

        // This wiring is done once on the template and is carried into every clone. The
        // ToggleGroup and play button live outside the template, so each clone keeps referring to
        // these same objects.
        level.GetComponent<SelectedEnvironment>().setAnimator(playBtn);
        level.GetComponent<SelectedEnvironment>().CUSTOM = false;
        level.GetComponent<UILevelFrame>().group = gameObject.GetComponent<ToggleGroup>();

        // The object name and NumeLevel are set to the same string for each tile.
        level.name = "Story21";
        level.GetComponent<Image>().sprite = levelsImg[0];
        level.GetComponent<SelectedEnvironment>().NumeLevel = "Story21";
        // Like every tile, Story21 reads the previous level's flag (index 20) to unlock and its own
        // flag (index 21) to mark completion.
        if (GameController.instance.STORYLevels[20])
        {
            // Full white tint shows the sprite unmodified for an unlocked tile.
            level.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            blockImage.enabled = false;
            level.GetComponent<UILevelFrame>().enabled = true;
            animator.enabled = true;
        }
        else
        {
            // Locked tiles get a grey tint (124 of 255 per channel), the overlay shown, and both
            // the frame and the animator disabled.
            level.GetComponent<Image>().color = new Color32(124, 124, 124, 255);
            level.GetComponent<UILevelFrame>().enabled = false;
            blockImage.enabled = true;
            animator.enabled = false;
        }
        // This check runs after the unlock branch and overrides it: a completed tile keeps its
        // bright colour but shows the marker and turns off the animator and frame. For example,
        // with flags 20 and 21 both true, Story21 is bright, marked complete, and not animated.
        if (GameController.instance.STORYLevels[21])
        {
            completedLevel.SetActive(true);
            animator.enabled = false;
            level.GetComponent<UILevelFrame>().enabled = false;
        }
        else
        {
            // The marker must be hidden explicitly here, because the template may still carry the
            // active state left by an earlier tile.
            completedLevel.SetActive(false);
        }
        // The clone copies the template exactly as configured at this moment, so this line must
        // come after all of this tile's settings.
        Instantiate(level, grid.transform);


        level.name = "Story22";
        level.GetComponent<Image>().sprite = levelsImg[1];
        level.GetComponent<SelectedEnvironment>().NumeLevel = "Story22";
        // Story22 unlocks on flag 21, the same flag that marks Story21 complete, so finishing a
        // level both marks it and opens the next one.
        if (GameController.instance.STORYLevels[21])
        {
            level.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            blockImage.enabled = false;
            level.GetComponent<UILevelFrame>().enabled = true;
            animator.enabled = true;
        }
        else
        {
            level.GetComponent<Image>().color = new Color32(124, 124, 124, 255);
            level.GetComponent<UILevelFrame>().enabled = false;
            blockImage.enabled = true;
            animator.enabled = false;
        }
        if (GameController.instance.STORYLevels[22])
        {
            completedLevel.SetActive(true);
            animator.enabled = false;
            level.GetComponent<UILevelFrame>().enabled = false;
        }
        else
        {
            completedLevel.SetActive(false);
        }
        Instantiate(level, grid.transform);

        // The same pattern repeats for each following tile. Sprite index = level number − 21,
        // unlock flag = level number − 1, and completion flag = level number.
        level.name = "Story23";
        level.GetComponent<Image>().sprite = levelsImg[2];
        level.GetComponent<SelectedEnvironment>().NumeLevel = "Story23";
        if (GameController.instance.STORYLevels[22])
        {
            level.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            blockImage.enabled = false;
            level.GetComponent<UILevelFrame>().enabled = true;
            animator.enabled = true;
        }
        else
        {
            level.GetComponent<Image>().color = new Color32(124, 124, 124, 255);
            level.GetComponent<UILevelFrame>().enabled = false;
            blockImage.enabled = true;
            animator.enabled = false;
        }
        if (GameController.instance.STORYLevels[23])
        {
            completedLevel.SetActive(true);
            animator.enabled = false;
            level.GetComponent<UILevelFrame>().enabled = false;
        }
        else
        {
            completedLevel.SetActive(false);
        }
        Instantiate(level, grid.transform);

        level.name = "Story24";
        level.GetComponent<Image>().sprite = levelsImg[3];
        level.GetComponent<SelectedEnvironment>().NumeLevel = "Story24";
        if (GameController.instance.STORYLevels[23])
        {
            level.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            blockImage.enabled = false;
            level.GetComponent<UILevelFrame>().enabled = true;
            animator.enabled = true;
        }
        else
        {
            level.GetComponent<Image>().color = new Color32(124, 124, 124, 255);
            level.GetComponent<UILevelFrame>().enabled = false;
            blockImage.enabled = true;
            animator.enabled = false;
        }
        if (GameController.instance.STORYLevels[24])
        {
            completedLevel.SetActive(true);
            animator.enabled = false;
            level.GetComponent<UILevelFrame>().enabled = false;
        }
        else
        {
            completedLevel.SetActive(false);
        }
        Instantiate(level, grid.transform);

        level.name = "Story25";
        level.GetComponent<Image>().sprite = levelsImg[4];
        level.GetComponent<SelectedEnvironment>().NumeLevel = "Story25";
        // Trace: if flag 24 is true and flag 25 is false, Story25 is bright, its frame and
        // animator are on, and its marker is hidden. Story26, reading flag 25, is then grey and
        // locked.
        if (GameController.instance.STORYLevels[24])
        {
            level.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            blockImage.enabled = false;
            level.GetComponent<UILevelFrame>().enabled = true;
            animator.enabled = true;
        }
        else
        {
            level.GetComponent<Image>().color = new Color32(124, 124, 124, 255);
            level.GetComponent<UILevelFrame>().enabled = false;
            blockImage.enabled = true;
            animator.enabled = false;
        }
        if (GameController.instance.STORYLevels[25])
        {
            completedLevel.SetActive(true);
            animator.enabled = false;
            level.GetComponent<UILevelFrame>().enabled = false;
        }
        else
        {
            completedLevel.SetActive(false);
        }
        Instantiate(level, grid.transform);

        level.name = "Story26";
        level.GetComponent<Image>().sprite = levelsImg[5];
        level.GetComponent<SelectedEnvironment>().NumeLevel = "Story26";
        if (GameController.instance.STORYLevels[25])
        {
            level.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            blockImage.enabled = false;
            level.GetComponent<UILevelFrame>().enabled = true;
            animator.enabled = true;
        }
        else
        {
            level.GetComponent<Image>().color = new Color32(124, 124, 124, 255);
            level.GetComponent<UILevelFrame>().enabled = false;
            blockImage.enabled = true;
            animator.enabled = false;
        }
        if (GameController.instance.STORYLevels[26])
        {
            completedLevel.SetActive(true);
            animator.enabled = false;
            level.GetComponent<UILevelFrame>().enabled = false;
        }
        else
        {
            completedLevel.SetActive(false);
        }
        Instantiate(level, grid.transform);

        level.name = "Story27";
        level.GetComponent<Image>().sprite = levelsImg[6];
        level.GetComponent<SelectedEnvironment>().NumeLevel = "Story27";
        if (GameController.instance.STORYLevels[26])
        {
            level.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            blockImage.enabled = false;
            level.GetComponent<UILevelFrame>().enabled = true;
            animator.enabled = true;
        }
        else
        {
            level.GetComponent<Image>().color = new Color32(124, 124, 124, 255);
            level.GetComponent<UILevelFrame>().enabled = false;
            blockImage.enabled = true;
            animator.enabled = false;
        }
        if (GameController.instance.STORYLevels[27])
        {
            completedLevel.SetActive(true);
            animator.enabled = false;
            level.GetComponent<UILevelFrame>().enabled = false;
        }
        else
        {
            completedLevel.SetActive(false);
        }
        Instantiate(level, grid.transform);

        level.name = "Story28";
        level.GetComponent<Image>().sprite = levelsImg[7];
        level.GetComponent<SelectedEnvironment>().NumeLevel = "Story28";
        if (GameController.instance.STORYLevels[27])
        {
            level.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            blockImage.enabled = false;
            level.GetComponent<UILevelFrame>().enabled = true;
            animator.enabled = true;
        }
        else
        {
            level.GetComponent<Image>().color = new Color32(124, 124, 124, 255);
            level.GetComponent<UILevelFrame>().enabled = false;
            blockImage.enabled = true;
            animator.enabled = false;
        }
        if (GameController.instance.STORYLevels[28])
        {
            completedLevel.SetActive(true);
            animator.enabled = false;
            level.GetComponent<UILevelFrame>().enabled = false;
        }
        else
        {
            completedLevel.SetActive(false);
        }
        Instantiate(level, grid.transform);

        level.name = "Story29";
        level.GetComponent<Image>().sprite = levelsImg[8];
        level.GetComponent<SelectedEnvironment>().NumeLevel = "Story29";
        if (GameController.instance.STORYLevels[28])
        {
            level.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            blockImage.enabled = false;
            level.GetComponent<UILevelFrame>().enabled = true;
            animator.enabled = true;
        }
        else
        {
            level.GetComponent<Image>().color = new Color32(124, 124, 124, 255);
            level.GetComponent<UILevelFrame>().enabled = false;
            blockImage.enabled = true;
            animator.enabled = false;
        }
        if (GameController.instance.STORYLevels[29])
        {
            completedLevel.SetActive(true);
            animator.enabled = false;
            level.GetComponent<UILevelFrame>().enabled = false;
        }
        else
        {
            completedLevel.SetActive(false);
        }
        Instantiate(level, grid.transform);

        // Last tile: it uses sprite index 9 and flags 29 and 30, the highest indices read, so
        // STORYLevels needs at least 31 entries.
        level.name = "Story30";
        level.GetComponent<Image>().sprite = levelsImg[9];
        level.GetComponent<SelectedEnvironment>().NumeLevel = "Story30";
        if (GameController.instance.STORYLevels[29])
        {
            level.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            blockImage.enabled = false;
            level.GetComponent<UILevelFrame>().enabled = true;
            animator.enabled = true;
        }
        else
        {
            level.GetComponent<Image>().color = new Color32(124, 124, 124, 255);
            level.GetComponent<UILevelFrame>().enabled = false;
            blockImage.enabled = true;
            animator.enabled = false;
        }
        if (GameController.instance.STORYLevels[30])
        {
            completedLevel.SetActive(true);
            animator.enabled = false;
            level.GetComponent<UILevelFrame>().enabled = false;
        }
        else
        {
            completedLevel.SetActive(false);
        }
        // No clone is made after this one, so the template stays in the Story30 state.
        Instantiate(level, grid.transform);
    }


    /// <summary>
    /// Unity calls OnEnable before Start on first activation, so rect is still null the first time.
    /// The exception that follows is swallowed, and the reset only takes effect on later enables.
    /// </summary>
    private void OnEnable()
    {
        try
        {
            Vector3 position = rect.localPosition;
            // Only x is reset. The y and z values of the local position are kept as they were.
            position.x = 0;
            rect.localPosition = position;
        }
        catch (System.Exception)
        {
        }
    }
}
