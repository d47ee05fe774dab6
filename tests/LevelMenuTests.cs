/*
 * Exercises the level-selection menus and the loaders that follow them. Each grid test builds a
 * menu through Grid<T> and reads tile state from the overlay, the check mark and the toggle. The
 * tile state comes from the controller's STORYLevels and CUSTOMLevels flags. Picking a tile writes
 * the scene name, level index and monster count into the game controller. LevelLoadTests checks
 * the loading bar, the pause loader and the scene adapters that keep only the chosen story's
 * objects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelMenuTests
{
    /// <summary>
    /// A tile is read through three parts: its LockedOverlay image, its CheckCompletedLevel child
    /// and its UILevelFrame toggle.
    /// </summary>
    static GameObject TilePrefab()
    {
        GameObject p = EngineLoop.Prefab("level", typeof(Image), typeof(AudioSource), typeof(Animator), typeof(UILevelFrame), typeof(SelectedEnvironment));
        p.tag = "Level";
        Scene.Go("LockedOverlay", p.transform, typeof(Image));
        Scene.Go("CheckCompletedLevel", p.transform);
        return p;
    }

    /// <summary>
    /// Builds one grid menu with a Grid child for the tiles, ten sprites and a play button whose
    /// animator shows selection.
    /// </summary>
    static T Grid<T>(string name) where T : MonoBehaviour
    {
        return Build.Scene(() =>
        {
            var grid = Scene.Go(name, null, typeof(ToggleGroup));
            Scene.Go("Grid", grid.transform, typeof(GridLayoutGroup));
            var sprites = Enumerable.Range(0, 10).Select(i => new Sprite { name = "img" + i }).ToArray();
            var play = Scene.Add<PlayAnimationPlayButtonSelectedLevels>("Play").Set("anim", Scene.Add<Animator>("PlayAnim")).Set("icons", new[] { Scene.Add<Image>("Icon") });
            return grid.AddComponent<T>().Set("level", TilePrefab()).Set("levelsImg", sprites).Set("playBtn", play);
        });
    }

    /// <summary>
    /// Tiles are read in child order under Grid, so index i is the i-th level of that menu.
    /// </summary>
    static GameObject[] Tiles(MonoBehaviour grid) { return grid.transform.Find("Grid").Cast<Transform>().Select(t => t.gameObject).ToArray(); }
    static bool Locked(GameObject tile) { return tile.transform.Find("LockedOverlay").GetComponent<Image>().enabled; }
    static bool Ticked(GameObject tile) { return tile.transform.Find("CheckCompletedLevel").gameObject.activeSelf; }

    [Fact]
    public void J11_LevelGridsShowTilesLockedUnlockedOrTickedFromProgress()
    {
        // Flags 1, 10 and 20 of STORYLevels and flag 0 of CUSTOMLevels decide which tiles in the
        // four grids below are open.
        Scene.Fresh();
        GameController gc = Scene.NewGameController();
        Scene.Add<Text>("LevelSelectat");
        gc.STORYLevels[1] = true;
        gc.STORYLevels[10] = true;
        gc.STORYLevels[20] = true;
        gc.CUSTOMLevels[0] = true;
        var story = Grid<FillGrodLevels>("Story");
        var chapter2 = Grid<FillGrodLevelsChapter2>("Chapter2");
        var chapter3 = Grid<FillGrodLevelsChapter3>("Chapter3");
        var custom = Grid<FillGrodLevelsCUSTOM>("Custom");
        // One step lets every grid fill its tiles before they are read.
        EngineLoop.Step(0.02f);

        GameObject[] tiles = Tiles(story);
        Assert.Equal(10, tiles.Length);
        Assert.Equal("STORYIntro(Clone)", tiles[0].name);
        // With flag 1 set, the first story tile is ticked and its toggle is disabled. The second
        // is open and selectable, and the third is locked and greyed to 124 in every channel.
        Assert.True(Ticked(tiles[0]) && !tiles[0].GetComponent<UILevelFrame>().enabled);
        Assert.True(!Ticked(tiles[1]) && !Locked(tiles[1]) && tiles[1].GetComponent<UILevelFrame>().enabled);
        Assert.True(Locked(tiles[2]) && !tiles[2].GetComponent<UILevelFrame>().enabled);
        Assert.Equal((Color)new Color32(124, 124, 124, 255), tiles[2].GetComponent<Image>().color);
        Assert.Equal("Meet Gargoyle", tiles[2].GetComponent<SelectedEnvironment>().NumeLevel);

        // Flag 10 opens only the first tile of chapter 2, and flag 20 only the first of chapter 3.
        Assert.False(Locked(Tiles(chapter2)[0]));
        Assert.True(Locked(Tiles(chapter2)[1]));
        Assert.True(!Locked(Tiles(chapter3)[0]) && Tiles(chapter3)[0].GetComponent<UILevelFrame>().enabled);
        Assert.True(Tiles(chapter3).Skip(1).All(Locked));
        tiles = Tiles(custom);
        Assert.Equal(5, tiles.Length);
        // The custom grid has five tiles; flag 0 opens the first without ticking it.
        Assert.True(!Locked(tiles[0]) && Locked(tiles[1]) && !Ticked(tiles[0]));
        Assert.True(tiles[0].GetComponent<SelectedEnvironment>().CUSTOM);

        var chapters = Enumerable.Range(0, 3).Select(i => new GameObject("C" + i, typeof(RectTransform)).GetComponent<RectTransform>()).ToArray();
        var next = Build.Scene(() => Scene.Go("Next", null, typeof(ScrollRect)).AddComponent<NextChapterBtn_Newlevels>()
            .Set("chapters", chapters).Set("chapterGo", chapters.Select(c => c.gameObject).ToArray())
            .Set("anim", Scene.Add<Animator>("A")).Set("txtChapter", Scene.Add<Text>("Chapter")));
        Assert.Equal("CHAPTER 1", next.Label("txtChapter"));
        // Two presses from chapter 1 reach chapter 3, swap the scroll content to that chapter and
        // hide the first.
        next.NextChapterBtn();
        next.NextChapterBtn();
        Assert.Equal("CHAPTER 3", next.Label("txtChapter"));
        Assert.Same(chapters[2], next.GetComponent<ScrollRect>().content);
        Assert.False(chapters[0].gameObject.activeSelf);
        next.NextChapterBtn();
        // A third press from the last chapter leaves the controller's currentChapter at 0.
        Assert.Equal(0, gc.currentChapter);
        gc.currentChapter = 2;
        gc.Save();
        Scene.Restart();
        // The saved chapter survives Scene.Restart and is read back by a new controller.
        Assert.Equal(2, Scene.NewGameController().currentChapter);

        var places = Build.Scene(() =>
        {
            var c = Scene.Add<PlacesGameController>("Places");
            for (int i = 1; i <= 6; i++)
            {
                var r = new GameObject("r" + i, typeof(RectTransform), typeof(Toggle));
                // Each of the six region toggles starts disabled with its lock image, so the
                // checks below show what the component changed.
                r.GetComponent<Toggle>().enabled = false;
                Scene.Go("Lock", r.transform, typeof(Image));
                c.Set("r" + i, r.GetComponent<RectTransform>());
            }
            return c;
        });
        Assert.True(GameObject.Find("r6").GetComponent<Toggle>().enabled);
        Assert.False(GameObject.Find("r6").transform.Find("Lock").GetComponent<Image>().enabled);

        var labels = Build.Labels<UiLevels>("play", "youSelected", "hintStory", "c2hintStory", "hintCustom", "pressToContinue");
        EngineLoop.Step(0.02f);
        // Both chapters share the same story hint text.
        Assert.Equal(labels.Label("hintStory"), labels.Label("c2hintStory"));
        Assert.Equal("Press to continue", labels.Label("pressToContinue"));
    }

    [Fact]
    public void J12_PickingATileNamesTheLevelAndSetsItsSceneAndLightsThePlayButton()
    {
        Scene.Fresh();
        GameController gc = Scene.NewGameController();
        Text selected = Scene.Add<Text>("LevelSelectat");
        gc.STORYLevels[2] = true;
        gc.CUSTOMLevels[1] = true;
        var story = Grid<FillGrodLevels>("Story");
        var custom = Grid<FillGrodLevelsCUSTOM>("Custom");
        EngineLoop.Step(0.02f);
        GameObject tile = Tiles(story)[2];
        // The play button is read back from the story grid to check its animator's isSelected
        // flag.
        var play = (PlayAnimationPlayButtonSelectedLevels)story.Get("playBtn");

        tile.GetComponent<UILevelFrame>().isOn = true;
        tile.GetComponent<SelectedEnvironment>().PlayMusic();
        Assert.Equal("Meet Gargoyle", selected.text);
        // Tile 2 of the story grid maps to scene Story3, story index 2 and two monsters, and
        // clears custom play.
        Assert.Equal("Story3", gc.scene);
        Assert.Equal(2, gc.currentLevelPlaySTORYval);
        Assert.Equal(2, gc.levelMonstri);
        Assert.False(gc.currentLevelPlayCUSTOM);
        Assert.True(((Animator)play.Get("anim")).GetBool("isSelected"));

        GameObject other = Tiles(custom)[1];
        other.GetComponent<UILevelFrame>().isOn = true;
        other.GetComponent<SelectedEnvironment>().PlayMusic();
        // Custom tile 1 maps to CustomGreyfriars, custom index 1 and fifteen monsters, and sets
        // custom play.
        Assert.Equal("CustomGreyfriars", gc.scene);
        Assert.Equal(1, gc.currentLelvelPlayCUSTOMval);
        Assert.Equal(15, gc.levelMonstri);
        Assert.True(gc.currentLevelPlayCUSTOM);

        tile.GetComponent<UILevelFrame>().isOn = false;
        tile.GetComponent<SelectedEnvironment>().PlayMusic();
        // Switching the tile off and calling PlayMusic again leaves the label and the play
        // button's selection as they were.
        Assert.Equal("Meet Gargoyle", selected.text);
        Assert.True(((Animator)play.Get("anim")).GetBool("isSelected"));
    }
}

/// <summary>
/// Loading screens and per-level scene adapters.
/// </summary>
public class LevelLoadTests
{
    [Fact]
    public void J13_TheLoadingBarHoldsAtNinetyPercentUntilContinueIsPressed()
    {
        Scene.Fresh("NewLevels");
        GameController gc = Scene.NewGameController();
        Scene.Add<AdMob>("AdMob");
        // The bar finds the chosen level through a Level-tagged tile, so the tile's name must be
        // the target scene plus (Clone).
        var tile = Scene.Go("STORYIntro(Clone)");
        tile.tag = "Level";
        var toggle = tile.AddComponent<UILevelFrame>();
        var bar = Scene.Add<LoadingBarScript>("LoadingBar");
        bar.progBar = Scene.Add<Image>("Progress");
        bar.loadingText = Scene.Add<Text>("Percent");
        bar.loadingBar = Scene.Hidden("Bar");
        bar.sceneMenu = Scene.Hidden("Menu");
        bar.loadingScreenBG = Scene.Hidden("Background");
        bar.btnPressToContinue = Scene.Hidden("Continue");
        EngineLoop.Step(0.02f);
        // Counts interstitial and rewarded-video shows together so the test can see exactly one ad
        // during a load.
        int adsBefore = GoogleMobileAds.Api.InterstitialAd.shown + GoogleMobileAds.Api.RewardBasedVideoAd.Instance.shown;

        bar.LoadLevel01();
        Scene.Frames(1f);
        // With no tile selected, LoadLevel01 shows no continue button and no ad.
        Assert.False(bar.btnPressToContinue.activeSelf);
        Assert.Equal(adsBefore, GoogleMobileAds.Api.InterstitialAd.shown + GoogleMobileAds.Api.RewardBasedVideoAd.Instance.shown);

        toggle.isOn = true;
        bar.LoadLevel01();
        Assert.True(bar.loadingBar.activeSelf && bar.loadingScreenBG.activeSelf);
        Scene.Frames(2f);
        // After two seconds the bar reads 100 % and offers continue, but the menu scene is still
        // active.
        Assert.Equal("NewLevels", SceneManager.GetActiveScene().name);
        Assert.True(bar.btnPressToContinue.activeSelf);
        Assert.Equal("100 %", bar.loadingText.text);
        Assert.Equal(1f, bar.progBar.fillAmount);
        Assert.Equal(adsBefore + 1, GoogleMobileAds.Api.InterstitialAd.shown + GoogleMobileAds.Api.RewardBasedVideoAd.Instance.shown);

        bar.PressToContinue();
        Scene.Frames(0.1f);
        // Only PressToContinue switches to the level, and the controller carries over.
        Assert.Equal("STORYIntro", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameController.instance);
    }

    [Fact]
    public void J13_AfterALevelThePauseLoaderShowsVictoryAndGoesBackEvenWhilePaused()
    {
        Scene.Fresh("STORYIntro");
        Scene.NewGameController();
        var back = Scene.Add<LoadingBarIntroScenePauseBtn>("Back");
        back.loadingScreenBG = Scene.Hidden("Background");
        back.sliderGo = Scene.Hidden("SliderGo");
        back.slider = Scene.Add<Slider>("Slider");
        back.Win = Scene.Hidden("Win");
        back.Lose = Scene.Hidden("Lose");
        back.img = Scene.Add<Image>("Art");
        back.sVictory = new Sprite { name = "victory" };
        // Time scale 0 stands in for a paused game, and Victory must still run and move on.
        Time.timeScale = 0;
        back.Victory();
        Assert.True(back.Win.activeSelf);
        Assert.Equal("victory", back.img.sprite.name);
        Scene.Frames(0.5f);
        Assert.Equal("STORYIntro", SceneManager.GetActiveScene().name);
        // After half a second the slider is full but the scene has not yet changed.
        Assert.Equal(1f, back.slider.value);
        Scene.Frames(1f);
        Assert.Equal("ChoosePlayer", SceneManager.GetActiveScene().name);
        // After the switch the time scale is back at 1.
        Assert.Equal(1f, Time.timeScale);
    }

    /// <summary>
    /// n hidden objects named name0 to name(n-1).
    /// </summary>
    static GameObject[] Objects(string name, int n)
    {
        return Enumerable.Range(0, n).Select(i => Scene.Hidden(name + i)).ToArray();
    }

    [Fact]
    public void J14_LevelSetUpShowsTheChosenStoryAndRemovesTheOthers()
    {
        Scene.Fresh("STORYIntro");
        GameController gc = Scene.NewGameController();
        gc.scene = "Story4";
        var magic = Objects("Magic", 20);
        var adapter = Build.Scene(() =>
        {
            var a = Scene.Add<AdapterSceneCompress>("Adapter").Set("UiSpecialMagic", magic);
            foreach (string f in new[] { "storyIntro", "story3", "story4", "story5", "story6", "story7", "story8", "story9", "story10" })
                a.Set(f, Objects(f, 3));
            return a.Set("custom", Scene.Hidden("custom")).Set("customTestEnvironment", Scene.Hidden("customTest"));
        });
        EngineLoop.Step(0.02f);
        // For Story4 the story4 objects are shown and UiSpecialMagic index 3 is active while index
        // 2 is not. In the other chapter, Story12 lights index 11.
        Assert.True(((GameObject[])adapter.Get("story4")).All(g => g.activeSelf));
        Assert.True(magic[3].activeSelf);
        Assert.False(magic[2].activeSelf);
        // Other stories' objects are destroyed, not hidden: they compare equal to null and
        // GameObject.Find no longer finds them.
        Assert.True(((GameObject[])adapter.Get("storyIntro")).All(g => g == null));
        Assert.Null(GameObject.Find("story31"));

        gc.scene = "Story12";
        var magic2 = Objects("Magic2", 20);
        var adapter2 = Build.Scene(() =>
        {
            var a = Scene.Add<AdapterSceneCompressChapter2>("Adapter2").Set("UiSpecialMagic", magic2).Set("customScene", Objects("customScene", 2));
            for (int s = 11; s <= 20; s++) a.Set("story" + s, Objects("s" + s + "_", 3));
            return a;
        });
        EngineLoop.Step(0.02f);
        Assert.True(((GameObject[])adapter2.Get("story12"))[1].activeSelf);
        Assert.True(magic2[11].activeSelf);
        Assert.True(((GameObject[])adapter2.Get("story11"))[1] == null);

        // With custom play set, the chapter 3 adapter shows its test environment.
        gc.currentLevelPlayCUSTOM = true;
        var environment = Scene.Hidden("Environments");
        Build.Scene(() => Scene.Add<AdapterSceneCompressChapter3>("Adapter3").Set("customTestEnvironment", environment));
        Assert.True(environment.activeSelf);
    }
}
