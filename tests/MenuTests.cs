using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static AudioSource Playing(MusicController m) { return m.GetComponent<AudioSource>(); }

    [Fact]
    public void J2_MenuMusicFollowsTheSavedSettingAndLevelsStopIt()
    {
        Scene.Fresh();
        Scene.NewGameController();
        MusicController music = Build.Music();
        var menu = Scene.Add<MainMenuController>("Menu");
        EngineLoop.Step(0.02f);
        Assert.True(Playing(music).isPlaying);

        // MusicButton turns music off, and the setting must persist, so the menu built after
        // Restart starts silent.
        menu.MusicButton();
        Scene.Restart();
        Scene.NewGameController();
        music = Build.Music();
        Scene.Add<MainMenuController>("Menu");
        EngineLoop.Step(0.02f);
        Assert.False(GameController.instance.isMusicOn);
        Assert.False(Playing(music).isPlaying);

        // Even after PlayBgMusic, adding AdapterForAllSingletons is expected to stop the music
        // again.
        music.PlayBgMusic();
        Scene.Add<AdapterForAllSingletons>("Singletons");
        Assert.False(Playing(music).isPlaying);
    }

    [Fact]
    public void J3_SettingsPanelsOpenAndCloseAndTheSliderAndToggleSetTheMusic()
    {
        Scene.Fresh();
        GameController gc = Scene.NewGameController();
        MusicController music = Build.Music();
        music.PlayBgMusic();
        var (settings, panel, shop) = SettingsScene();
        settings.SettingsButtonActivate();
        settings.ShopsButtonActivate();
        Assert.True(panel.activeSelf && shop.activeSelf);
        // Closing is delayed. Both panels stay active at 0.9 s and are gone by 1.1 s, so changing
        // that delay breaks the two asserts below.
        settings.SettingsButtonDeActivated();
        settings.ShopButtonDeActivated();
        Scene.Frames(0.9f);
        Assert.True(panel.activeSelf && shop.activeSelf);
        Scene.Frames(0.2f);
        Assert.False(panel.activeSelf || shop.activeSelf);

        var controls = Build.Scene(() => Scene.Add<SettingsGameController>("Settings")
            .Set("slider", Scene.Add<Slider>("Volume")).Set("toggle", Scene.Add<Toggle>("Music")));
        var slider = (Slider)controls.Get("slider");
        var toggle = (Toggle)controls.Get("toggle");
        // A fresh GameController starts the slider at 0.5 with the music toggle on.
        Assert.Equal(0.5f, slider.value);
        Assert.True(toggle.isOn);
        slider.value = 0.2f;
        // The new volume reaches the AudioSource only after a frame, hence the Step before the
        // check.
        controls.ChangeVolume();
        EngineLoop.Step(0.02f);
        Assert.Equal(0.2f, Playing(music).volume);
        toggle.isOn = false;
        controls.OnOffMusic();
        Assert.False(Playing(music).isPlaying);

        Scene.Restart();
        gc = Scene.NewGameController();
        // Volume 0.2 and music off must survive a restart.
        Assert.Equal(0.2f, gc.volumeValue);
        Assert.False(gc.isMusicOn);
    }

    /// <summary>
    /// Both panels start inactive so the activate and deactivate calls have a visible effect.
    /// </summary>
    static (SettingsAnimation, GameObject, GameObject) SettingsScene()
    {
        var settings = Scene.Add<SettingsAnimation>("Settings");
        var panel = Scene.Go("SettingsPanel", null, typeof(Animator));
        var shop = Scene.Go("ShopPanel", null, typeof(Animator));
        panel.SetActive(false);
        shop.SetActive(false);
        settings.Set("anim", panel.GetComponent<Animator>()).Set("animShop", shop.GetComponent<Animator>())
            .Set("panel", panel).Set("panelShop", shop);
        return (settings, panel, shop);
    }

    [Fact]
    public void J4_TheShopOpensOnEveryFourthMenuOpeningAndPurchasesAreSaved()
    {
        Scene.Fresh();
        var (settings, _, shop) = SettingsScene();
        var load = Build.Scene(() => Scene.Add<LoadScenes>("LoadScenes")
            .Set("gc", EngineLoop.Prefab("GameController", typeof(AudioSource), typeof(GameController))).Set("sgc", settings));
        // Each disable/enable pair counts as a new menu opening. The shop is expected open after
        // these two and still closed after the next three.
        for (int i = 0; i < 2; i++) { load.gameObject.SetActive(false); load.gameObject.SetActive(true); }
        Scene.Frames(1.1f);
        Assert.True(shop.activeSelf);

        shop.SetActive(false);
        for (int i = 0; i < 3; i++) { load.gameObject.SetActive(false); load.gameObject.SetActive(true); }
        Scene.Frames(1.1f);
        Assert.False(shop.activeSelf);

        // ShopAnimation drives the same shop panel through a new Animator. It opens at once and
        // closes only after the delay.
        var shopAnim = Scene.Add<ShopAnimation>("Shop").Set("anim", shop.AddComponent<Animator>()).Set("panel", shop);
        shopAnim.ShopButtonActivate();
        Assert.True(shop.activeSelf);
        shopAnim.ShopButtonDeActivated();
        Scene.Frames(1.1f);
        Assert.False(shop.activeSelf);

        var skills = Build.Scene(() => Scene.Add<SpecialSkills>("Skills")
            .Set("dragonSkill", Scene.Go("Dragon")).Set("asteroidSkill", Scene.Go("Asteroid")));
        Assert.False(((GameObject)skills.Get("dragonSkill")).activeSelf);
        var functions = Scene.Add<ShopFunctions>("ShopFunctions");
        // These purchases are checked after Restart: noAds, coin rate 70, bottle rate 20, 100000
        // coins and specialSkills[0].
        functions.NoAdsDoubleCoins();
        functions.Gold3();
        functions.BuyDragonSkill();
        // Re-enabling SpecialSkills makes it re-read the purchases, so only the dragon skill
        // shows.
        skills.gameObject.SetActive(false);
        skills.gameObject.SetActive(true);
        Assert.True(((GameObject)skills.Get("dragonSkill")).activeSelf);
        Assert.False(((GameObject)skills.Get("asteroidSkill")).activeSelf);

        Scene.Restart();
        GameController gc = Scene.NewGameController();
        Assert.True(gc.noAds);
        Assert.Equal(70, gc.GetRateCoins());
        Assert.Equal(20, gc.GetRatBottleOfLife());
        Assert.Equal(100000, gc.coins);
        Assert.True(gc.specialSkills[0]);
    }

    /// <summary>
    /// PlayGame is expected to load the scene named after the "Level"-tagged tile whose toggle is
    /// on, with "(Clone)" dropped.
    /// </summary>
    static GameObject LevelTile(string name, bool on)
    {
        var tile = Scene.Go(name);
        tile.tag = "Level";
        tile.AddComponent<UILevelFrame>().isOn = on;
        return tile;
    }

    [Fact]
    public void J5_NavigationButtonsLoadTheirScenesAndRefuseWithoutAHero()
    {
        Scene.Fresh();
        GameController gc = Scene.NewGameController();
        var load = Scene.Add<LoadScenes>("LoadScenes").Set("exitPanel", Scene.Go("Exit"));
        ((GameObject)load.Get("exitPanel")).SetActive(false);
        // With no player set, LoadLevels is refused, so the ChoosePlayer load from the line above
        // is the one that takes effect.
        load.LoadCharacter();
        load.LoadLevels();
        EngineLoop.Step(0.02f);
        Assert.Equal("ChoosePlayer", SceneManager.GetActiveScene().name);

        gc.player = "boy";
        load.LoadLevels();
        EngineLoop.Step(0.02f);
        Assert.Equal("NewLevels", SceneManager.GetActiveScene().name);

        LevelTile("Story4(Clone)", false);
        LevelTile("Story3(Clone)", true);
        Scene.Add<LoadScenes>("LoadScenes").PlayGame();
        EngineLoop.Step(0.02f);
        Assert.Equal("Story3", SceneManager.GetActiveScene().name);

        Scene.Add<ButtonLoadScene2>("B").LoadScene2();
        EngineLoop.Step(0.02f);
        Assert.Equal("Intro", SceneManager.GetActiveScene().name);
        Scene.Add<ButtonReload>("B").ReloadGame();
        EngineLoop.Step(0.02f);
        Assert.Equal("Intro", SceneManager.GetActiveScene().name);

        var panels = new[] { "Intro", "Choose", "Levels", "Character" };
        var merge = Scene.Add<ControllerMergeScene>("Merge").Set("IntroScene", Scene.Go(panels[0]))
            .Set("ChoosePlayerScene", Scene.Go(panels[1])).Set("levelsScene", Scene.Go(panels[2])).Set("characterScene", Scene.Go(panels[3]));
        // GameObject.Find skips inactive objects, so a null result means the panel is hidden. Only
        // the levels panel should remain.
        merge.ActivateLevels();
        Assert.Equal(new[] { false, false, true, false }, System.Array.ConvertAll(panels, p => GameObject.Find(p) != null));

        var buttons = new GameObject[4];
        var intro = Build.Scene(() =>
        {
            for (int i = 0; i < 4; i++) buttons[i] = Scene.Go("b" + i, null, typeof(Animator));
            return Scene.Add<IntroSceneFirstTime>("Intro").Set("b1", buttons[0]).Set("b2", buttons[1]).Set("b3", buttons[2]).Set("b4", buttons[3]);
        });
        // On a first run, only the third intro button gets the Activate flag.
        Assert.True(buttons[2].GetComponent<Animator>().GetBool("Activate"));
        Assert.False(buttons[0].GetComponent<Animator>().GetBool("Activate"));

        var exit = Scene.Add<LoadScenes>("LoadScenes").Set("exitPanel", Scene.Go("Exit"));
        ((GameObject)exit.Get("exitPanel")).SetActive(false);
        exit.ActivateExitPanel();
        Assert.True(((GameObject)exit.Get("exitPanel")).activeSelf);
        Scene.Add<ExitApplication>("Quit").funExitApplication();
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void J6_RatingOpensTheStorePageOfTheStoreInUseThenQuits()
    {
        Scene.Fresh();
        Scene.NewGameController();
        var load = Scene.Add<LoadScenes>("LoadScenes");
        load.RateApplication();
        // The default store opens the market page for Application.identifier, and rating also
        // quits the app.
        Assert.Equal("market://details?id=" + Application.identifier, Application.lastOpenedURL);
        Assert.True(Application.isQuitting);

        Scene.Fresh();
        Scene.NewGameController();
        StandardPurchasingModule.Instance().appStore = AppStore.AmazonAppStore;
        // appStore is shared across tests, so the finally block restores GooglePlay even when the
        // assert fails.
        try
        {
            Scene.Add<LoadScenes>("LoadScenes").RateApplication();
            Assert.StartsWith("https://www.amazon.com/", Application.lastOpenedURL);
        }
        finally { StandardPurchasingModule.Instance().appStore = AppStore.GooglePlay; }
    }

    [Fact]
    public void J7_ChoosingAHeroSavesItOncePerPickWindow()
    {
        Scene.Fresh();
        Scene.NewGameController();
        var next = Scene.Go("Next", null, typeof(Image));
        next.SetActive(false);
        var picker = Build.Scene(() => Scene.Go("Hero", null, typeof(Animator), typeof(AudioSource)).AddComponent<SelectedPlayer>()
            .Set("girlImgBtn", Scene.Add<Image>("Girl")).Set("boyImgBtn", Scene.Add<Image>("Boy")).Set("nxtBtn", next.GetComponent<Image>())
            .Set("oposition", Scene.Add<Animator>("Other")));
        EngineLoop.Step(0.02f);
        // The first pick within a window wins. SelectBoy right after SelectGirl is ignored, the
        // player stays "girl" and the girl button takes the tint (196, 133, 167).
        picker.SelectGirl();
        picker.SelectBoy();
        Assert.Equal("girl", GameController.instance.player);
        Assert.True(next.activeSelf);
        Assert.Equal((Color)new Color32(196, 133, 167, 255), ((Image)picker.Get("girlImgBtn")).color);

        // PotSelectaTrue reopens the pick window. After 0.6 s a new pick is accepted and saved, as
        // the check after Restart shows.
        picker.PotSelectaTrue();
        Scene.Frames(0.6f);
        picker.SelectBoy();
        Scene.Restart();
        Assert.Equal("boy", Scene.NewGameController().player);

        var hide = Scene.Go("Hide");
        var show = Scene.Go("Show");
        show.SetActive(false);
        var camera = Scene.Go("Cam", null, typeof(Animator)).AddComponent<SelectedPlayerActivateDeactivateObjects>()
            .Set("deDezactivat", new[] { hide }).Set("deActivat", new[] { show });
        EngineLoop.Step(0.02f);
        // The camera animation turns the deActivat objects on and the deDezactivat objects off.
        camera.PlayAnimatieCamera();
        Assert.True(show.activeSelf);
        Assert.False(hide.activeSelf);

        var labels = Build.Labels<UiChooseYourPlayer>("choosePlayer");
        labels.Set("selects", new[] { Scene.Add<Text>("Select1"), Scene.Add<Text>("Select2") });
        EngineLoop.Step(0.02f);
        Assert.Equal("Choose your player", labels.Label("choosePlayer"));
        // Every text in selects gets the same "Select" label.
        Assert.Equal("Select", ((Text[])labels.Get("selects"))[1].text);
    }

    [Fact]
    public void J8_TheCharacterScreenShowsTheHeroAndItsStats()
    {
        Scene.Fresh();
        GameController gc = Scene.NewGameController();
        var character = Scene.Go("Character");
        character.SetActive(false);
        foreach (string n in new[] { "ValueTextStrenght", "ValueTextAgillity", "ValueTextAttack", "ValueTextSpeed", "ValoriText", "LevelTextCharacterScene", "PuncteLevelFinish" })
            Scene.Add<Text>(n, character.transform);
        var merge = Scene.Add<ControllerMergeScene>("Merge").Set("IntroScene", Scene.Go("I")).Set("ChoosePlayerScene", Scene.Go("C"))
            .Set("levelsScene", Scene.Go("L")).Set("characterScene", character);
        // With no player chosen, the character panel stays hidden.
        merge.ActivateCharacter();
        Assert.False(character.activeSelf);

        gc.player = "boy";
        gc.currentLevel = 2;
        gc.selectedWeapon = 1;
        merge.ActivateCharacter();
        Assert.True(character.activeSelf);
        Assert.Equal("2", GameObject.Find("LevelTextCharacterScene").GetComponent<Text>().text);
        string[] stats = GameObject.Find("ValoriText").GetComponent<Text>().text.Split('\n');
        Assert.Equal("120", stats[1]);
        Assert.Equal(gc.swordsGroup[1].weaponDamage.ToString(), stats[6]);

        var adapter = Build.Scene(() => Scene.Add<AdapterCharacterScene>("Adapter").Set("warriorName", Scene.Add<Text>("Name"))
            .Set("warriorIcon", Scene.Add<Image>("Icon")).Set("boy", new Sprite { name = "boy" }).Set("girl", new Sprite { name = "girl" }));
        Assert.Equal("BARAN", adapter.Label("warriorName"));
        Assert.Equal("boy", ((Image)adapter.Get("warriorIcon")).sprite.name);

        var frame = Scene.Go("LevelFrameCharacterIntro");
        var points = Scene.Add<Text>("LevelTextCharacterIntroText", frame.transform);
        // On a fresh controller PunctePlayer hides the frame. With puncteLevelStanga at 3 it shows
        // the frame and the count.
        Scene.Add<PunctePlayer>("Points");
        EngineLoop.Step(0.02f);
        Assert.False(frame.activeSelf);
        frame.SetActive(true);
        gc.puncteLevelStanga = 3;
        Scene.Add<PunctePlayer>("Points");
        EngineLoop.Step(0.02f);
        Assert.True(frame.activeSelf);
        Assert.Equal("3", points.text);
    }
}

public class ShopTests
{
    /// <summary>
    /// Builds a shop over count sword prefabs. The hand objects receive a clone of the sword being
    /// shown.
    /// </summary>
    static ChooseSword SwordShop(GameController gc, int count = 3)
    {
        return Build.Scene(() =>
        {
            var swords = new GameObject[count];
            for (int i = 0; i < count; i++) swords[i] = EngineLoop.Prefab("Sword" + i);
            var c = Scene.Add<ChooseSword>("Swords").Set("swords", swords).Set("PlayerBoy", Scene.Go("Boy")).Set("PlayerGirl", Scene.Go("Girl"))
                .Set("instantiateSwordGirl", Scene.Go("GirlHand")).Set("instantiateSwordBoy", Scene.Go("BoyHand"))
                .Set("btnNext", Scene.Go("Next")).Set("btnPrev", Scene.Go("Prev")).Set("equipImg", Scene.Add<Image>("Equip"))
                .Set("btnBuy", Scene.Go("Buy", null, typeof(Button))).Set("btnEquip", Scene.Go("EquipBtn"))
                .Set("unlockObject", Scene.Go("Unlock")).Set("unlockObjectText", Scene.Add<Text>("UnlockText"))
                .Set("selectedPlayer", new GameObject[0]).Set("selectedWeapon", new GameObject[0]);
            foreach (string f in new[] { "swordName", "weaponDamage", "magicDamade", "speed", "valuePrice", "coinsValue", "currentLevelText" })
                c.Set(f, Scene.Add<Text>(f));
            return c;
        });
    }

    [Fact]
    public void J9_TheSwordShopBuysWithCoinsAndEquipsOwnedSwords()
    {
        Scene.Fresh();
        GameController gc = Scene.NewGameController();
        gc.player = "girl";
        gc.coins = 150;
        ChooseSword shop = SwordShop(gc);
        EngineLoop.Step(0.02f);
        Assert.Equal("Spada", shop.Label("swordName"));
        Assert.False(((GameObject)shop.Get("btnPrev")).activeSelf);
        Assert.Single(GameObject.Find("GirlHand").transform.Cast<Transform>());

        shop.Next();
        Assert.Equal("Fate", shop.Label("swordName"));
        EngineLoop.Step(0.02f);
        // After Next and a frame, the hand holds only the new sword's clone, so the previous one
        // has been removed.
        Assert.Equal("Sword1(Clone)", GameObject.Find("GirlHand").transform.Cast<Transform>().Single().name);
        Assert.True(((GameObject)shop.Get("btnBuy")).activeSelf);
        // The test does not assume the price of sword 1. Buying with 150 coins must succeed
        // exactly when the Buy button was interactable, and both must follow price <= 150.
        bool canBuy = ((GameObject)shop.Get("btnBuy")).GetComponent<Button>().interactable;
        int price = gc.swordsGroup[1].price;
        shop.Buy();
        Assert.Equal(price <= 150, gc.swordsGroup[1].oAmInInventar);
        Assert.Equal(price <= 150, canBuy);

        // With coins exactly equal to the price, Buy must leave 0 coins and show Equip.
        gc.coins = price;
        shop.Buy();
        Assert.Equal(0, gc.coins);
        Assert.True(((GameObject)shop.Get("btnEquip")).activeSelf);
        // The equipped sword and its ownership must survive a restart.
        shop.Equip();
        Scene.Restart();
        gc = Scene.NewGameController();
        Assert.Equal(1, gc.selectedWeapon);
        Assert.True(gc.swordsGroup[1].oAmInInventar);

        var labels = Build.Labels<UiChooseYourPlayerChooseSword>("coins", "currentLevel", "pret", "weaponDamage", "magicDamage", "speed", "next", "equip", "buy");
        EngineLoop.Step(0.02f);
        Assert.Equal("Price", labels.Label("pret"));
        Assert.Equal("Buy", labels.Label("buy"));
    }

    [Fact]
    public void J9_ASwordUnlockedByLevelNeedsNoPurchase()
    {
        Scene.Fresh();
        GameController gc = Scene.NewGameController();
        gc.player = "boy";
        gc.coins = 0;
        // Clearing levelUnlock on every sword and then setting 3 on the last one isolates the
        // level lock. On that sword the unlock notice shows, Buy is visible but disabled, and Next
        // is hidden at the end of the list.
        for (int i = 0; i < 3; i++) gc.swordsGroup[i].levelUnlock = 0;
        gc.swordsGroup[2].levelUnlock = 3;
        ChooseSword shop = SwordShop(gc);
        EngineLoop.Step(0.02f);
        shop.Next();
        shop.Next();
        Assert.True(((GameObject)shop.Get("unlockObject")).activeSelf);
        Assert.True(((GameObject)shop.Get("btnBuy")).activeSelf);
        Assert.False(((GameObject)shop.Get("btnBuy")).GetComponent<Button>().interactable);
        Assert.False(((GameObject)shop.Get("btnNext")).activeSelf);

        // Reaching level 3 unlocks the sword without coins. Moving away and back makes the shop
        // redraw that sword.
        gc.currentLevel = 3;
        shop.Prev();
        shop.Next();
        Assert.True(((GameObject)shop.Get("btnEquip")).activeSelf);
        Assert.False(((GameObject)shop.Get("unlockObject")).activeSelf);

        Scene.Fresh();
        gc = Scene.NewGameController();
        gc.player = "boy";
        // With two swords, Next hides on the last sword and Prev hides on the first.
        shop = SwordShop(gc, 2);
        EngineLoop.Step(0.02f);
        shop.Next();
        Assert.False(((GameObject)shop.Get("btnNext")).activeSelf);
        Assert.True(((GameObject)shop.Get("btnPrev")).activeSelf);
        shop.Prev();
        Assert.False(((GameObject)shop.Get("btnPrev")).activeSelf);
        Assert.True(((GameObject)shop.Get("btnNext")).activeSelf);
    }

    [Fact]
    public void J10_ThePotionShopSwitchesPanelsAndShowsItsLabels()
    {
        Scene.Fresh();
        Scene.NewGameController();
        var potions = Scene.Go("Potions", null, typeof(Animator)).AddComponent<BuyPotions>();
        var list = Scene.Go("List");
        var details = Scene.Go("Details");
        details.SetActive(false);
        var revival = Scene.Go("Revival");
        revival.SetActive(false);
        potions.Set("deDezactivat", new[] { list }).Set("deActivat", new[] { details })
            .Set("revivalDeActivat", revival).Set("revivalDeDezactivat", details);
        // PlayAnim2 swaps the list for the details and sets the anim2 flag. RevivalNextBtn then
        // swaps the details for the revival panel.
        potions.PlayAnim2();
        Assert.False(list.activeSelf);
        Assert.True(details.activeSelf);
        Assert.True(potions.GetComponent<Animator>().GetBool("anim2"));
        potions.RevivalNextBtn();
        Assert.True(revival.activeSelf);
        Assert.False(details.activeSelf);

        var labels = Build.Labels<UiBuyPotions>("coins", "treiLaPretDe2", "hint");
        labels.Set("potions", new[] { Scene.Add<Text>("Red"), Scene.Add<Text>("Revival") });
        EngineLoop.Step(0.02f);
        Assert.Equal("Coins", labels.Label("coins"));
        Assert.Equal("3 for the price of 2", labels.Label("treiLaPretDe2"));
        Assert.Equal("Potions", ((Text[])labels.Get("potions"))[1].text);
    }
}
