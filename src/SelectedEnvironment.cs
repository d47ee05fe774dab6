/*
 * Handles a click on one level tile in the level selection menu. It plays a click sound, then
 * checks the tile's UILevelFrame: when the frame is on, it shows the level name and starts the
 * play button animation; when it is off, it clears the name and stops the animation. It then
 * writes the chosen level into the shared GameController instance. NumeLevel is matched as an
 * exact string against a fixed table, and CUSTOM chooses between the custom table and the story
 * table. Each match stores an index, a scene name and levelMonstri, which SkeletonController later
 * uses as an index into GameController.instance.infoLevels to read its attack delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectedEnvironment : MonoBehaviour
{

    [SerializeField]
    AudioClip clip;
    /// <summary>
    /// Drives the play button animation. It can be assigned in the Inspector or later through
    /// setAnimator, and it must be set before PlayMusic runs.
    /// </summary>
    public PlayAnimationPlayButtonSelectedLevels playBtn;
    /// <summary>
    /// Display name of the level. It is written to the label and is also the exact, case-sensitive
    /// key of the switch tables below.
    /// </summary>
    public string NumeLevel;
    private AudioSource source;
    private Text LevelSelectat;
    /// <summary>
    /// Selects which table PlayMusic uses: true for the custom levels, false for the story levels.
    /// </summary>
    public bool CUSTOM;

    public void Awake()
    {
        source = this.GetComponent<AudioSource>();
        // Finds the label by object name once, so when this tile wakes the scene needs an active
        // object named LevelSelectat that carries a Text component.
        LevelSelectat = GameObject.Find("LevelSelectat").GetComponent<Text>();
    }
    public void setAnimator(PlayAnimationPlayButtonSelectedLevels anim)
    {
        playBtn = anim;
    }

    public void PlayMusic()
    {
        source.PlayOneShot(clip);
        // The frame's isOn state is read after the click, so the label and button follow the
        // tile's current toggle state: on shows the level name and plays the button animation, off
        // shows an ellipsis and stops it.
        if (gameObject.GetComponent<UILevelFrame>().isOn == true)
        {
            LevelSelectat.text = NumeLevel;
            playBtn.Play();
        }
        else
        {
            LevelSelectat.text = "...";
            playBtn.Stop();
        }
        if (CUSTOM == true)
        {
            // The mode flag is set before the switch. A name with no matching case therefore still
            // switches the mode, but leaves the previous index, scene and levelMonstri in place.
            GameController.instance.currentLevelPlayCUSTOM = true;
            switch (NumeLevel)
            {
                // Custom levels take indices 0 to 4 in currentLelvelPlayCUSTOMval and levelMonstri
                // values 10, 15, 20, 25 and 30. For example, Catacomb stores 2, scene
                // CustomCatacomb and 20.
                case "Bran Castle":
                    GameController.instance.currentLelvelPlayCUSTOMval = 0;
                    GameController.instance.scene = "CustomBranCastle";
                    GameController.instance.levelMonstri = 10;
                    break;
                // Greyfriars also appears in the story table, and only CUSTOM decides which entry
                // applies: the same name loads CustomGreyfriars here and Story6 there.
                case "Greyfriars":
                    GameController.instance.currentLelvelPlayCUSTOMval = 1;
                    GameController.instance.scene = "CustomGreyfriars";
                    GameController.instance.levelMonstri = 15;
                    break;
                case "Catacomb":
                    GameController.instance.currentLelvelPlayCUSTOMval = 2;
                    GameController.instance.scene = "CustomCatacomb";
                    GameController.instance.levelMonstri = 20;
                    break;
                case "Edinburgh":
                    GameController.instance.currentLelvelPlayCUSTOMval = 3;
                    GameController.instance.scene = "CustomEdinburgh";
                    GameController.instance.levelMonstri = 25;
                    break;
                case "Ork world":
                    GameController.instance.currentLelvelPlayCUSTOMval = 4;
                    GameController.instance.scene = "CustomOrks";
                    GameController.instance.levelMonstri = 30;
                    break;
            }
        }
        else
        {
            // Story levels write currentLevelPlaySTORYval instead, so the custom index keeps
            // whatever value it held before.
            GameController.instance.currentLevelPlayCUSTOM = false;
            switch (NumeLevel)
            {
                // Story indices run from 0 to 19 in case order, and levelMonstri never decreases
                // along that order, from 1 for Intro up to 15 for Gates of Hell. Intro and Second
                // Training load their own named scenes; after them the scene is Story followed by
                // the index plus one, so Meet Gargoyle with index 2 loads Story3.
                case "Intro":
                    GameController.instance.currentLevelPlaySTORYval = 0;
                    GameController.instance.scene = "STORYIntro"; 
                    GameController.instance.levelMonstri = 1;
                    break;
                case "Second Training":
                    GameController.instance.currentLevelPlaySTORYval = 1;
                    GameController.instance.scene = "STORYIntro2";
                    GameController.instance.levelMonstri = 1;
                    break;
                case "Meet Gargoyle":
                    GameController.instance.currentLevelPlaySTORYval = 2;
                    GameController.instance.scene = "Story3";
                    GameController.instance.levelMonstri = 2;
                    break;
                case "Portal":
                    GameController.instance.currentLevelPlaySTORYval = 3;
                    GameController.instance.scene = "Story4";
                    GameController.instance.levelMonstri = 2;
                    break;
                case "3 Keys":
                    GameController.instance.currentLevelPlaySTORYval = 4;
                    GameController.instance.scene = "Story5";
                    GameController.instance.levelMonstri = 3;
                    break;
                case "Greyfriars":
                    GameController.instance.currentLevelPlaySTORYval = 5;
                    GameController.instance.scene = "Story6";
                    GameController.instance.levelMonstri = 3;
                    break;
                case "Red Gargoyle":
                    GameController.instance.currentLevelPlaySTORYval = 6;
                    GameController.instance.scene = "Story7";
                    GameController.instance.levelMonstri = 4;
                    break;
                case "Green Crystal":
                    GameController.instance.currentLevelPlaySTORYval = 7;
                    GameController.instance.scene = "Story8";
                    GameController.instance.levelMonstri = 4;
                    break;
                case "New Portal":
                    GameController.instance.currentLevelPlaySTORYval = 8;
                    GameController.instance.scene = "Story9";
                    GameController.instance.levelMonstri = 5;
                    break;
                case "Aliance":
                    GameController.instance.currentLevelPlaySTORYval = 9;
                    GameController.instance.scene = "Story10";
                    GameController.instance.levelMonstri = 6;
                    break;
                case "Dark Caves":
                    GameController.instance.currentLevelPlaySTORYval = 10;
                    GameController.instance.scene = "Story11";
                    GameController.instance.levelMonstri = 7;
                    break;
                case "3X Portals":
                    GameController.instance.currentLevelPlaySTORYval = 11;
                    GameController.instance.scene = "Story12";
                    GameController.instance.levelMonstri = 7;
                    break;
                case "Tauren Family":
                    GameController.instance.currentLevelPlaySTORYval = 12;
                    GameController.instance.scene = "Story13";
                    GameController.instance.levelMonstri = 8;
                    break;
                case "Red Crystals":
                    GameController.instance.currentLevelPlaySTORYval = 13;
                    GameController.instance.scene = "Story14";
                    GameController.instance.levelMonstri = 9;
                    break;
                case "Hell Gates":
                    GameController.instance.currentLevelPlaySTORYval = 14;
                    GameController.instance.scene = "Story15";
                    GameController.instance.levelMonstri = 9;
                    break;
                case "Edinburgh Castle":
                    GameController.instance.currentLevelPlaySTORYval = 15;
                    GameController.instance.scene = "Story16";
                    GameController.instance.levelMonstri = 10;
                    break;
                case "8X Red Crystal":
                    GameController.instance.currentLevelPlaySTORYval = 16;
                    GameController.instance.scene = "Story17";
                    GameController.instance.levelMonstri = 11;
                    break;
                case "6X Portals":
                    GameController.instance.currentLevelPlaySTORYval = 17;
                    GameController.instance.scene = "Story18";
                    GameController.instance.levelMonstri = 12;
                    break;
                case "Green Crystals":
                    GameController.instance.currentLevelPlaySTORYval = 18;
                    GameController.instance.scene = "Story19";
                    GameController.instance.levelMonstri = 13;
                    break;
                case "Gates of Hell":
                    GameController.instance.currentLevelPlaySTORYval = 19;
                    GameController.instance.scene = "Story20";
                    GameController.instance.levelMonstri = 15;
                    break;
            }
        }
    }
}
