/*
 * Builds the story level-select grid once at startup by reconfiguring one level-tile template ten
 * times and cloning it into the child grid layout after each change.
 * GameController.instance.STORYLevels drives every tile. Entry i decides whether tile i is bright
 * and selectable, or grey with its lock overlay. For the first two tiles, entry i+1 also shows a
 * tick and makes the tile unselectable. The template keeps whatever the previous section set, so
 * every section rewrites the sprite, label, color and enable flags before calling Instantiate.
 * Each time the object is re-enabled, its RectTransform moves back to x = 0.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Needs a RectTransform and a ToggleGroup on this object and a GridLayoutGroup on it or a child;
/// levelsImg must hold at least ten sprites and STORYLevels at least ten entries, or Start throws
/// IndexOutOfRangeException.
/// </summary>
public class FillGrodLevels : MonoBehaviour
{
    private GridLayoutGroup grid;       // Component that defines the number of columns and the resolution of this component 
    /// <summary>
    /// Cached in Start and read in OnEnable to reset the horizontal position.
    /// </summary>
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
        // GetComponentInChildren also checks this object itself, so the grid may sit here or on a
        // descendant; clones are parented to its transform, so the layout orders tiles by the
        // order of the Instantiate calls below.
        grid = gameObject.GetComponentInChildren<GridLayoutGroup>();
      
        // The lookups below read the prefab asset itself, not an instance, so every change made
        // through lockedImage, anim and tick also changes the asset that later tiles are cloned
        // from.
        Image[] images = level.GetComponentsInChildren<Image>();

        Image lockedImage = null;
        // No break here, so if several children are named "LockedOverlay" the last one found wins;
        // if none exists lockedImage stays null and the first enable call throws.
        for(int count = 0; count < images.Length; count++)
        {
            if(images[count].name.Equals("LockedOverlay"))
            {
                lockedImage = images[count];
            }
        }      

        // The first Animator on the template or its children; it ends up enabled only for tiles
        // that are unlocked and not ticked.
        Animator anim = level.GetComponentInChildren<Animator>();

        // includeInactive is true because the tick is switched off with SetActive on the template,
        // and without it an already deactivated tick would be skipped, tick would stay null and
        // the first SetActive call would throw.
        Transform[] tr = level.GetComponentsInChildren<Transform>(true);
        GameObject tick = null;
        for(int count=0;count<tr.Length;count++)
        {
            if(tr[count].name.Equals("CheckCompletedLevel"))
            {
                tick = tr[count].gameObject;
                break;
            }
        }


        #region Story

        // Settings shared by every story tile: CUSTOM stays false here, while the custom grid sets
        // it true, and each tile's UILevelFrame is pointed at this object's ToggleGroup.
        level.GetComponent<SelectedEnvironment>().setAnimator(playBtn);
        level.GetComponent<SelectedEnvironment>().CUSTOM = false;
        level.GetComponent<UILevelFrame>().group = gameObject.GetComponent<ToggleGroup>();

        #region STORY 1

        // Names repeat across tiles and Instantiate appends "(Clone)", so a tile's name does not
        // identify its level; NumeLevel holds the per-tile text.
        level.name = "STORYIntro";
        // Sprite and unlock indexes are the section number minus one throughout, so tile n uses
        // levelsImg[n-1] and STORYLevels[n-1].
        level.GetComponent<Image>().sprite = levelsImg[0];
        level.GetComponent<SelectedEnvironment>().NumeLevel = "Intro";

        // Unlock rule, repeated in every section: a true entry gives a white tint, a hidden lock
        // overlay and an enabled UILevelFrame and Animator; false gives a grey (124,124,124) tint,
        // a visible overlay and both disabled. Example: STORYLevels = {true,false,...} leaves only
        // this first tile bright.
        if (GameController.instance.STORYLevels[0] == true)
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

        // Tick rule for the first two tiles: when the next entry is true the tick shows and the
        // frame and animator are switched off again, overriding the unlock branch. Example:
        // STORYLevels[0] and [1] both true make this tile ticked but not selectable, while tile
        // two is bright and selectable.
        if (GameController.instance.STORYLevels[1] == true)
        {
            tick.SetActive(true);
            anim.enabled = false;
            level.GetComponent<UILevelFrame>().enabled = false;
        }
        else
            tick.SetActive(false);

        // The clone copies the template as it is at this moment, so each section must finish its
        // changes before this call; later edits to the template do not reach clones already made.
        Instantiate(level, grid.transform);
        #endregion

        #region STORY 2

        level.name = "STORYIntro";
        level.GetComponent<Image>().sprite = levelsImg[1];
        level.GetComponent<SelectedEnvironment>().NumeLevel = "Second Training";

        // Same rule shifted by one: STORYLevels[1] unlocks this tile and STORYLevels[2] ticks it.
        if (GameController.instance.STORYLevels[1] == true)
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

        if (GameController.instance.STORYLevels[2] == true)
        {
            tick.SetActive(true);
            anim.enabled = false;
            level.GetComponent<UILevelFrame>().enabled = false;
        }
        else
            tick.SetActive(false);

        Instantiate(level, grid.transform);
        #endregion

        #region STORY 3
        level.name = "STORYIntro";
        level.GetComponent<Image>().sprite = levelsImg[2];
        level.GetComponent<SelectedEnvironment>().NumeLevel = "Meet Gargoyle";

        if (GameController.instance.STORYLevels[2] == true)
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

        // From the third tile on no tick is shown, whatever STORYLevels holds; this call is still
        // needed because the second section may have left the tick active on the template.
        tick.SetActive(false);

        Instantiate(level, grid.transform);
        #endregion

        #region STORY 4
        level.name = "STORYIntro";
        level.GetComponent<Image>().sprite = levelsImg[3];
        level.GetComponent<SelectedEnvironment>().NumeLevel = "Portal";

        if (GameController.instance.STORYLevels[3] == true)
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

        tick.SetActive(false);

        Instantiate(level, grid.transform);
        #endregion

        #region STORY 5

        level.name = "STORYIntro";
        level.GetComponent<Image>().sprite = levelsImg[4];
        level.GetComponent<SelectedEnvironment>().NumeLevel = "3 Keys";

        if (GameController.instance.STORYLevels[4] == true)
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

        tick.SetActive(false);

        Instantiate(level, grid.transform);

        #endregion
        #region STORY 6

        level.name = "Story6";
        level.GetComponent<Image>().sprite = levelsImg[5];
        level.GetComponent<SelectedEnvironment>().NumeLevel = "Greyfriars";

        if (GameController.instance.STORYLevels[5] == true)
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

        tick.SetActive(false);
        Instantiate(level, grid.transform);

        #endregion
        #region STORY 7
        level.name = "Story6";
        level.GetComponent<Image>().sprite = levelsImg[6];
        level.GetComponent<SelectedEnvironment>().NumeLevel = "Red Gargoyle";

        if (GameController.instance.STORYLevels[6] == true)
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

        tick.SetActive(false);
        Instantiate(level, grid.transform);
        #endregion
        #region STORY 8
        level.name = "Story6";
        level.GetComponent<Image>().sprite = levelsImg[7];
        level.GetComponent<SelectedEnvironment>().NumeLevel = "Green Crystal";

        if (GameController.instance.STORYLevels[7] == true)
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

        tick.SetActive(false);
        Instantiate(level, grid.transform);
        #endregion
        #region STORY 9
        level.name = "Story6";
        level.GetComponent<Image>().sprite = levelsImg[8];
        level.GetComponent<SelectedEnvironment>().NumeLevel = "New Portal";

        if (GameController.instance.STORYLevels[8] == true)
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

        tick.SetActive(false);
        Instantiate(level, grid.transform);
        #endregion
        #region STORY 10
        level.name = "Story6";
        level.GetComponent<Image>().sprite = levelsImg[9];
        // Last tile reads STORYLevels[9], the highest index this method uses.
        level.GetComponent<SelectedEnvironment>().NumeLevel = "Aliance";

        if (GameController.instance.STORYLevels[9] == true)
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
        
        tick.SetActive(false);
        // After this clone the template is left in the tenth tile's state, with the tick off.
        Instantiate(level, grid.transform);
        #endregion

        #endregion

    }

    private void OnEnable()
    {

        // On the first activation OnEnable runs before Start, so rect is still null and the
        // exception is swallowed; on later re-enables the cached rect moves to x = 0 with y and z
        // kept.
        try
        {
            Vector3 pos = rect.localPosition;
            pos.x = 0;
            rect.localPosition = pos;
        }
        catch(System.Exception e)
        { }
    }
}
