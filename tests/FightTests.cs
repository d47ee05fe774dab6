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
        Assert.Equal(45f / 150f, GameObject.Find("experientaPlayerLevelImg").GetComponent<Image>().fillAmount, 3);
        Assert.Equal(1f, GameObject.Find("BaraViataPlayer").GetComponent<Image>().fillAmount);
        Assert.Equal(0, gc.coinsCurrentLevel);

        var labels = Build.Labels<UiPausePanel>("pause", "chooseCamera");
        Assert.Equal("Pause", labels.Label("pause"));
        Assert.Equal("Choose camera", labels.Label("chooseCamera"));
    }

    static float Health(MonoBehaviour monster) { return monster.transform.Find("EnemyCanvas/Health").GetComponent<Image>().fillAmount; }

    [Fact]
    public void J18_AttackButtonsAndAnimationEventsHurtTheEnemiesInReach()
    {
        Scene.Fresh("STORYIntro");
        Level level = Level.Load();
        Vector3 hero = level.Hero.transform.position;
        var near = Enemies.Spawn<SkeletonController>(hero + new Vector3(2, 0, 0));
        var far = Enemies.Spawn<SkeletonController>(hero + new Vector3(20, 0, 0));
        EngineLoop.Step(0.02f);

        level.Adapter.MagicAttack1Play();
        Assert.True(level.Hero.GetComponent<Animator>().GetBool("MagicAttack1"));
        level.Hero.SendMessage("InstantiateMagicAttack1");
        Assert.True(Health(near) < 1f);
        Assert.Equal(1f, Health(far));
        Assert.NotNull(level.Hero.transform.Find("MagicAttack1(Clone)"));

        level.Hero.SendMessage("MagicAttack1Stop");
        level.Hero.SendMessage("Skill0");
        level.Adapter.MagicAttack1Play();
        Assert.False(level.Hero.GetComponent<Animator>().GetBool("MagicAttack1"));
        Scene.Frames(1.1f);
        Assert.Equal(1f, level.Skills.skills[0].skillIcon.fillAmount);
        level.Adapter.MagicAttack1Play();
        Assert.True(level.Hero.GetComponent<Animator>().GetBool("MagicAttack1"));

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
        dummy.AddComponent<Enemy>().Set("health", 40).Set("maxHealth", 40).CBTprefab = Enemies.Cbt();
        var contact = Scene.Add<PlayerController>("Fists");
        EngineLoop.Step(0.02f);
        contact.SendMessage("OnCollisionEnter", new Collision(dummy.AddComponent<BoxCollider>()));
        Assert.Equal(0.75f, bar.fillAmount);

        var dragon = level.Attacks.Get("realisticEffects") is GameObject[] effects ? effects[2] : null;
        dragon.AddComponent<MeshRenderer>().material = new Material { color = Color.red };
        var gui = Scene.Add<RFX4_DemoGUI_My>("HueGui");
        gui.ad = level.Adapter;
        GUI.movedSlider = 120f;
        EngineLoop.Step(0.02f);
        level.Hero.SendMessage("InvocareDragon");
        var spawned = GameObject.Find("Dragon(Clone)").GetComponent<MeshRenderer>().material.color;
        Color.RGBToHSV(spawned, out float hue, out _, out _);
        Assert.Equal(120f / 360f, hue, 3);
    }
}
