/*
 * Checks the fight loop: the chosen hero with a filled HUD, attacks and skills, damage, death and
 * revival, the potion button, levelling up, and winning with its unlocks. GameController fields
 * are set before Level.Load so the loaded level starts from them. The adapter's button methods and
 * the hero's animation-event messages are then called directly. Values that must persist are
 * checked after Scene.Restart on a fresh GameController.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class FightTests
{
    [Fact]
    public void J17_TheChosenHeroIsSpawnedAndTheHudFilled()
    {
        Scene.Fresh("Story6");
        GameController gc = Scene.NewGameController();
        // "boy" selects the Warrior hero, spawned under its own root object.
        gc.player = "boy";
        gc.currentLevel = 3;
        gc.countRedPotions = 4;
        gc.currentExperience = 45;
        Level level = Level.Load();
        Assert.Equal("Warrior", level.Hero.name);
        Assert.Equal("WarriorRoot(Clone)", level.Hero.transform.parent.name);
        Assert.Equal("3", level.Hud("LevelPlayerText").text);
        Assert.Equal("150", level.Hud("ValoareViataMaximaText").text);
        Assert.Equal("150", level.Hud("ValoareViataCurentaText").text);
        Assert.Equal("4", level.Hud("SticleViataText").text);
        // Experience bar fill is 45 over 150, the threshold expected at level 3.
        Assert.Equal(45f / 150f, GameObject.Find("experientaPlayerLevelImg").GetComponent<Image>().fillAmount, 3);
        Assert.Equal(1f, GameObject.Find("BaraViataPlayer").GetComponent<Image>().fillAmount);
        Assert.Equal(0, gc.coinsCurrentLevel);

        var labels = Build.Labels<UiPausePanel>("pause", "chooseCamera");
        Assert.Equal("Pause", labels.Label("pause"));
        Assert.Equal("Choose camera", labels.Label("chooseCamera"));
    }

    /// <summary>
    /// Fill of the monster's health bar; 1 means untouched.
    /// </summary>
    static float Health(MonoBehaviour monster) { return monster.transform.Find("EnemyCanvas/Health").GetComponent<Image>().fillAmount; }

    [Fact]
    public void J18_AttackButtonsAndAnimationEventsHurtTheEnemiesInReach()
    {
        Scene.Fresh("STORYIntro");
        Level level = Level.Load();
        Vector3 hero = level.Hero.transform.position;
        // Only near is within reach; far shows that hits are limited to range.
        var near = Enemies.Spawn<SkeletonController>(hero + new Vector3(2, 0, 0));
        var far = Enemies.Spawn<SkeletonController>(hero + new Vector3(20, 0, 0));
        EngineLoop.Step(0.02f);

        level.Adapter.MagicAttack1Play();
        Assert.True(level.Hero.GetComponent<Animator>().GetBool("MagicAttack1"));
        // The damage happens on the animation event, not on the button press.
        level.Hero.SendMessage("InstantiateMagicAttack1");
        Assert.True(Health(near) < 1f);
        Assert.Equal(1f, Health(far));
        Assert.NotNull(level.Hero.transform.Find("MagicAttack1(Clone)"));

        // Skill0 puts MagicAttack1 on cooldown, so the next press does not start it; after 1.1 s
        // the icon is full again and the press works.
        level.Hero.SendMessage("MagicAttack1Stop");
        level.Hero.SendMessage("Skill0");
        level.Adapter.MagicAttack1Play();
        Assert.False(level.Hero.GetComponent<Animator>().GetBool("MagicAttack1"));
        Scene.Frames(1.1f);
        Assert.Equal(1f, level.Skills.skills[0].skillIcon.fillAmount);
        level.Adapter.MagicAttack1Play();
        Assert.True(level.Hero.GetComponent<Animator>().GetBool("MagicAttack1"));

        level.Skills.skills[3].cooldown = 2;
        // With the cooldown and the current cooldown both at 0.5 s, a skill just used cannot run
        // again.
        foreach (int i in new[] { 4, 5 })
        {
            level.Skills.skills[i].cooldown = level.Skills.skills[i].curreentCoolDown = 0.5f;
            level.Hero.SendMessage("Skill" + i);
            Assert.False(level.Skills.skills[i].PotExecuta());
        }

        // By now near has ended up farther than 3.5 units away, so it is moved to 1 unit for the
        // dragon attack and the stun.
        Assert.True(Vector3.Distance(near.transform.position, hero) > 3.5f);
        near.transform.position = hero + new Vector3(1, 0, 0);
        float before = Health(near);
        level.Hero.SendMessage("DragonAttack");
        Assert.True(Health(near) < before);
        level.Hero.SendMessage("AmetealaPentruMonstri");
        Assert.NotNull(near.transform.Find("Stun(Clone)"));

        var dummy = UnityEngine.Object.Instantiate(EngineLoop.Prefab("Dummy"));
        dummy.tag = "Enemy";
        var canvas = Scene.Go("EnemyCanvas", dummy.transform);
        var bar = Scene.Add<Image>("Health", canvas.transform);
        // Dummy with 40 health; one fist contact leaves 30, a fill of 30/40 = 0.75.
        dummy.AddComponent<Enemy>().Set("health", 40).Set("maxHealth", 40).CBTprefab = Enemies.Cbt();
        var contact = Scene.Add<PlayerController>("Fists");
        EngineLoop.Step(0.02f);
        contact.SendMessage("OnCollisionEnter", new Collision(dummy.AddComponent<BoxCollider>()));
        Assert.Equal(0.75f, bar.fillAmount);

        // The third realistic effect is the dragon; its red material is recoloured by the hue
        // slider.
        var dragon = level.Attacks.Get("realisticEffects") is GameObject[] effects ? effects[2] : null;
        dragon.AddComponent<MeshRenderer>().material = new Material { color = Color.red };
        var gui = Scene.Add<RFX4_DemoGUI_My>("HueGui");
        gui.ad = level.Adapter;
        // A slider value of 120 degrees must give the spawned dragon a hue of 120/360 on Unity's
        // 0-1 HSV scale.
        GUI.movedSlider = 120f;
        EngineLoop.Step(0.02f);
        level.Hero.SendMessage("InvocareDragon");
        var spawned = GameObject.Find("Dragon(Clone)").GetComponent<MeshRenderer>().material.color;
        Color.RGBToHSV(spawned, out float hue, out _, out _);
        Assert.Equal(120f / 360f, hue, 3);
    }

    [Fact]
    public void J19_HitsLessDefenceHurtDeathShowsThePanelAndARevivalPotionRevives()
    {
        Scene.Fresh("Story6");
        GameController gc = Scene.NewGameController();
        // Defence 5 is subtracted from each hit: 20 costs 15 (90 down to 75) and 3 costs nothing.
        gc.increaseDefenceValue = 5;
        Level level = Level.Load("Story6");
        level.Info.PlayerLovit(20);
        Assert.Equal("75", level.Hud("ValoareViataCurentaText").text);
        level.Info.PlayerLovit(3);
        Assert.Equal("75", level.Hud("ValoareViataCurentaText").text);
        // Invincible toggles; while it is on, a 50 hit does nothing, and the second call turns it
        // off.
        level.Adapter.Invincible();
        Assert.Equal("Invincible True", ((Text)level.Adapter.Get("invincibleBtn")).text);
        level.Info.PlayerLovit(50);
        Assert.Equal("75", level.Hud("ValoareViataCurentaText").text);
        level.Adapter.Invincible();

        level.Info.PlayerLovit(500);
        Assert.True(level.Info.PlayerIsDier());
        Assert.True(level.Hero.GetComponent<Animator>().GetBool("isDied"));
        // The death animation's event opens the die panel about two seconds later and pauses time.
        level.Hero.SendMessage("AmFacutPlayLaDiedAnimation");
        Scene.Frames(2.1f);
        Assert.True(level.DiePanel.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("3 X", level.Text("realNumberCoins"));
        Assert.Matches(@"^\d\d:\d\d$", level.Text("timeDeadText"));

        // Of two calls only one may spend a potion, since the first revives the hero; the count
        // must then read 2. Revival restores 90 health and time scale 1, and the panel closes
        // within 1.6 s.
        level.Adapter.Rerive();
        level.Adapter.Rerive();
        Assert.Equal(2, gc.countRevivalPotions);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("90", level.Hud("ValoareViataCurentaText").text);
        Scene.Frames(1.6f);
        Assert.False(level.DiePanel.activeSelf);
        Assert.False(level.Info.PlayerIsDier());
        Scene.Restart();
        Assert.Equal(2, Scene.NewGameController().countRevivalPotions);

        // Checks the English labels of the die panel.
        var labels = Build.Labels<UiDeadPanel>("deadText", "youGain", "surrender", "rerive", "textHint");
        EngineLoop.Step(0.02f);
        Assert.Equal("Revive", labels.Label("rerive"));
    }

    [Fact]
    public void J19_WithNoRevivalPotionLeftOnlyContinueRemains()
    {
        Scene.Fresh("Story6");
        GameController gc = Scene.NewGameController();
        gc.countRevivalPotions = 0;
        Level level = Level.Load("Story6");
        level.Info.PlayerLovit(500);
        level.Adapter.PlayerIsDead();
        Scene.Frames(2.1f);
        // With no revival potion Rerive does nothing: the hero stays dead and time paused;
        // Continue leaves for ChoosePlayer and resets the time scale.
        level.Adapter.Rerive();
        Assert.True(level.Info.PlayerIsDier());
        Assert.Equal(0f, Time.timeScale);
        Assert.True(level.DiePanel.activeSelf);
        level.Adapter.Continue();
        EngineLoop.Step(0.02f);
        Assert.Equal("ChoosePlayer", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void J20_ThePotionButtonHealsSixtyPercentAndSpendsAPotion()
    {
        Scene.Fresh("Story6");
        GameController gc = Scene.NewGameController();
        gc.currentLevel = 4;
        Level level = Level.Load("Story6");
        Button potion = GameObject.Find("ButtonDeViata").GetComponent<Button>();
        // At full health the button spends nothing.
        potion.onClick.Invoke();
        Assert.Equal(5, gc.countRedPotions);

        // At level 4 maximum health is 180. A 150 hit leaves 30; one potion heals 60% of 180 =
        // 108, giving 138, and a second stops at 180.
        level.Info.PlayerLovit(150);
        potion.onClick.Invoke();
        Assert.Equal("138", level.Hud("ValoareViataCurentaText").text);
        Assert.Equal("4", level.Hud("SticleViataText").text);
        potion.onClick.Invoke();
        Assert.Equal("180", level.Hud("ValoareViataCurentaText").text);
        // Two potions spent, 5 down to 3, and kept after restart.
        Scene.Restart();
        Assert.Equal(3, Scene.NewGameController().countRedPotions);
    }

    [Fact]
    public void J21_KillsAddExperienceAndALevelUpRefillsLife()
    {
        Scene.Fresh("Story6");
        GameController gc = Scene.NewGameController();
        // 35 plus the skeleton's 10 is 45, past the 40 needed, leaving 5 at level 2 whose
        // threshold is 90 (fill 5/90); the level-up refills life to 120.
        gc.currentExperience = 35;
        Level level = Level.Load("Story6");
        level.Info.PlayerLovit(30);
        var monster = Enemies.Spawn<SkeletonController>(level.Hero.transform.position + new Vector3(10, 0, 0));
        Scene.Frames(0.3f);
        Enemies.Kill(monster);
        Assert.Equal(2, gc.currentLevel);
        Assert.Equal("2", level.Hud("LevelPlayerText").text);
        Assert.Equal("120", level.Hud("ValoareViataCurentaText").text);
        Assert.Equal(5f / 90f, GameObject.Find("experientaPlayerLevelImg").GetComponent<Image>().fillAmount, 3);
        Assert.NotNull(GameObject.Find("LevelUpEffect(Clone)"));
        Assert.Equal(5, gc.currentExperience);
        Assert.Equal(10, gc.currentLevelExperience);

        // 5 + 84 = 89 stays below 90; one more point gives level 3 with 0 left, which is saved.
        level.Info.AdaugaExperienta(84);
        Assert.Equal(2, gc.currentLevel);
        level.Info.AdaugaExperienta(1);
        Assert.Equal(3, gc.currentLevel);
        Scene.Restart();
        gc = Scene.NewGameController();
        Assert.Equal(3, gc.currentLevel);
        Assert.Equal(0, gc.currentExperience);
    }

    [Fact]
    public void J22_WinningShowsThePanelAndUnlocksTheNextLevels()
    {
        Scene.Fresh("STORYIntro");
        GameController gc = Scene.NewGameController();
        gc.currentLevelPlaySTORYval = 4;
        Level level = Level.Load("Story5");
        gc.coinsCurrentLevel = 12;
        // The win panel appears between 6.9 and 7.1 s after the win, pauses time and hides the
        // joystick.
        level.Adapter.PlayerIsWead();
        Scene.Frames(6.9f);
        Assert.False(level.WinPanel.activeSelf);
        Scene.Frames(0.2f);
        Assert.True(level.WinPanel.activeSelf);
        Assert.Equal("X 12", level.Text("coinsCurrentLevelWinPanel"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Null(GameObject.Find("Joystick"));

        // Winning story level 4 unlocks story level 5 and the first custom level, but not the
        // second.
        level.Adapter.ContinueWinLevel();
        Scene.Restart();
        gc = Scene.NewGameController();
        Assert.True(gc.STORYLevels[5]);
        Assert.True(gc.CUSTOMLevels[0]);
        Assert.False(gc.CUSTOMLevels[1]);

        var labels = Build.Labels<UiWinPanel>("winMsg", "continueMsg", "magnificent", "magnificentBody", "youGain");
        EngineLoop.Step(0.02f);
        Assert.Equal("Victory", labels.Label("winMsg"));
        Assert.Equal("You gain", labels.Label("youGain"));
    }

    [Fact]
    public void J22_WinningTheLastStoryOrACustomLevelUnlocksNothingNew()
    {
        Scene.Fresh("STORYIntro");
        GameController gc = Scene.NewGameController();
        Level level = Level.Load("CustomOrks");
        // A custom win unlocks no story or custom level.
        gc.currentLevelPlayCUSTOM = true;
        gc.currentLevelPlaySTORYval = 9;
        level.Adapter.ContinueWinLevel();
        Assert.False(gc.STORYLevels[10] || gc.CUSTOMLevels[1]);

        gc.currentLevelPlayCUSTOM = false;
        // Winning the last story index is expected to run to the end without raising; winning
        // story 19 then unlocks story 20 and custom 3.
        gc.currentLevelPlaySTORYval = gc.STORYLevels.Length - 1;
        level.Adapter.ContinueWinLevel();
        gc.currentLevelPlaySTORYval = 19;
        level.Adapter.ContinueWinLevel();
        Assert.True(gc.STORYLevels[20] && gc.CUSTOMLevels[3]);
    }
}
