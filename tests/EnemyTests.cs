/*
 * Checks monster behaviour: chasing and striking the hero, dying exactly once, stuns, archers, hit
 * numbers, crystals, and the coin and potion pickups. Monsters are placed with Enemies.Spawn
 * relative to the hero, and time advances with EngineLoop.Step or Scene.Frames. Hero health is
 * read back through the HUD text. Messages Unity would send from animation events or physics, such
 * as Trage or OnTriggerEnter, are sent by hand. Scene.Restart followed by Scene.NewGameController
 * shows which values survive a reload.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EnemyTests
{
    /// <summary>
    /// Steps the engine in 0.02 s frames for the given time and reports whether the Animator bool
    /// was true on any frame, so a briefly set flag is still caught; 3 s is 150 frames.
    /// </summary>
    static bool Seen(MonoBehaviour monster, string parameter, float seconds)
    {
        bool seen = false;
        for (float t = 0; t < seconds; t += 0.02f)
        {
            EngineLoop.Step(0.02f);
            seen |= monster.GetComponent<Animator>().GetBool(parameter);
        }
        return seen;
    }

    [Fact]
    public void J23_MonstersChaseStrikeAndDieOnceTellingTheirSpawner()
    {
        Scene.Fresh("Story6");
        Level level = Level.Load("Story6");
        Vector3 hero = level.Hero.transform.position;
        var spawner = Scene.Add<SpawnMonster>("Spawner").Set("monstriInViata", 1);
        // Disabled so the spawner adds no monsters of its own; only its monstriInViata counter is
        // used.
        spawner.enabled = false;
        var skeleton = Enemies.Spawn<SkeletonController>(hero + new Vector3(10, 0, 0), 100, 7, spawner);
        Scene.Frames(1f);
        float distance = Vector3.Distance(skeleton.transform.position, hero);
        // Starting 10 units away, one second of chasing must bring the skeleton within 8 units
        // while it stays farther than 1.9 from the hero.
        Assert.True(distance < 8f && distance > 1.9f);
        Assert.True(skeleton.GetComponent<Animator>().GetBool("Run"));
        Assert.True(Seen(skeleton, "Attack1", 3f));

        skeleton.GetComponent<Animator>().Play("Attack1");
        var sword = skeleton.transform.Find("Sword").GetComponent<SwordEnemy>();
        // The sword hit is delivered by calling its trigger directly after forcing the attack
        // state.
        sword.OnTriggerEnter(level.Hero.AddComponent<CapsuleCollider>());
        Assert.Equal("83", level.Hud("ValoareViataCurentaText").text);

        int experience = level.Gc.currentExperience;
        // Kill, then a further hit and the end-of-hit message on the dead monster: experience must
        // rise by 10 only once, and the counter must drop to 0, not below.
        Enemies.Kill(skeleton);
        skeleton.Hit(50, false);
        skeleton.SendMessage("amFostLovitFalse");
        Scene.Frames(0.5f);
        Assert.Equal(experience + 10, level.Gc.currentExperience);
        Assert.Equal(0, (int)spawner.Get("monstriInViata"));
        Assert.False(skeleton.GetComponent<CapsuleCollider>().enabled);
        // Within four seconds the body is destroyed and a Ghost is left in the scene.
        Scene.Frames(4f);
        Assert.True(skeleton == null);
        Assert.NotNull(GameObject.Find("Ghost(Clone)"));

        foreach (var monster in new MonoBehaviour[] { Enemies.Spawn<Taurean>(hero + Vector3.right * 5, 100, 9, spawner),
            Enemies.Spawn<GargoyleScript>(hero + Vector3.left * 5, 100, 9, spawner), Enemies.Spawn<HellHoundController>(hero + Vector3.back * 5, 100, 9, spawner) })
        {
            // Reset for each monster so each death can be seen lowering it from 1 to 0.
            spawner.Set("monstriInViata", 1);
            // Expected total computed before the kill: the reward is 10 times the hero's level,
            // and the second Kill must add nothing.
            experience = level.Gc.currentLevelExperience + 10 * level.Gc.currentLevel;
            Scene.Frames(0.3f);
            Enemies.Kill(monster);
            Enemies.Kill(monster);
            Assert.Equal(experience, level.Gc.currentLevelExperience);
            Assert.Equal(0, (int)spawner.Get("monstriInViata"));
        }
    }

    [Fact]
    public void J23_StunnedMonstersStandStillAndArchersShootArrows()
    {
        Scene.Fresh("Story6");
        Level level = Level.Load("Story6");
        Vector3 hero = level.Hero.transform.position;
        var ork = Enemies.Spawn<OrkController>(hero + new Vector3(8, 0, 0));
        Scene.Frames(0.3f);
        // Ametire(2) stuns for two seconds: at 1.5 s the ork has not moved and shows its Stun
        // effect, at 2.5 s the effect is off.
        ork.Ametire(2f);
        Vector3 stunnedAt = ork.transform.position;
        Scene.Frames(1.5f);
        Assert.Equal(stunnedAt, ork.transform.position);
        Assert.True(ork.transform.Find("Stun(Clone)").gameObject.activeSelf);
        Scene.Frames(1f);
        Assert.False(ork.transform.Find("Stun(Clone)").gameObject.activeSelf);

        // The archer is a skeleton prefab given an arrow emitter; Force 300 is checked as the
        // magnitude of the force put on the arrow.
        GameObject archerPrefab = Enemies.Prefab<SkeletonController>("Arcas");
        var emitter = archerPrefab.AddComponent<SageataEmitter>();
        emitter.Sageata = EngineLoop.Prefab("Arrow", typeof(Rigidbody), typeof(SageataScript));
        emitter.Emitter = Scene.Go("Bow", archerPrefab.transform);
        emitter.Force = 300;
        emitter.Set("audioSource", archerPrefab.GetComponent<AudioSource>());
        var archer = Object.Instantiate(archerPrefab, hero + new Vector3(2.5f, 0, 0), Quaternion.identity).GetComponent<SkeletonController>();
        // Placed 2.5 units from the hero, it must start its ranged Attack2 within half a second.
        archer.SetInfo(100, 11, (NorreNex.ArrowWaypointer.Waypoint)null, 10);
        Assert.True(Seen(archer, "Attack2", 0.5f));
        // Trage is the animation event that fires the arrow.
        archer.SendMessage("Trage");
        GameObject arrow = GameObject.Find("Arrow(Clone)");
        Assert.Equal(300f, arrow.GetComponent<Rigidbody>().lastForce.magnitude, 2);
        EngineLoop.Step(0.02f);
        arrow.GetComponent<SageataScript>().OnTriggerEnter(level.Hero.AddComponent<CapsuleCollider>());
        Assert.Equal("79", level.Hud("ValoareViataCurentaText").text);

        // Enemys publishes shared attack values through its static instance once it has run a
        // frame.
        var values = Scene.Add<Enemys>("Enemys");
        EngineLoop.Step(0.02f);
        Assert.Equal(15, Enemys.instance.Attack2);
    }

    [Fact]
    public void J23_AHitShowsOneNumberZeroHealthIsDeathAndTheLevelSetsTheAttackPace()
    {
        Scene.Fresh("Story6");
        // levelMonstri picks the difficulty row; each monster must copy
        // infoLevels[10].nivelDificultateLevel into dificultateTimpValoare.
        Scene.NewGameController().levelMonstri = 10;
        Level level = Level.Load("Story6");
        Vector3 hero = level.Hero.transform.position;
        foreach (var monster in new MonoBehaviour[] { Enemies.Spawn<SkeletonController>(hero + Vector3.right * 8),
            Enemies.Spawn<OrkController>(hero + Vector3.left * 8), Enemies.Spawn<GargoyleScript>(hero + Vector3.back * 8),
            Enemies.Spawn<HellHoundController>(hero + Vector3.forward * 8) })
        {
            EngineLoop.Step(0.02f);
            Assert.Equal(level.Gc.infoLevels[10].nivelDificultateLevel, (float)monster.Get("dificultateTimpValoare"));
            // Hit is called by reflection because the four monster types are held only as
            // MonoBehaviour. Each hit adds one floating number, and 40 plus 60 damage leaves the
            // monster dead.
            monster.GetType().GetMethod("Hit").Invoke(monster, new object[] { 40, false });
            Assert.Single(monster.GetComponentsInChildren<Text>());
            monster.GetType().GetMethod("Hit").Invoke(monster, new object[] { 60, true });
            Assert.Equal(2, monster.GetComponentsInChildren<Text>().Length);
            Assert.True((bool)monster.GetType().GetMethod("isDiedMonster").Invoke(monster, null));
        }

        var enemy = Scene.Go("Target");
        Scene.Go("Health", Scene.Go("EnemyCanvas", enemy.transform, typeof(Canvas)).transform, typeof(Image));
        // Plain Enemy at 100 of 100 health: a 30 hit leaves 70, so the bar fill is 70/100 = 0.7.
        enemy.AddComponent<Enemy>().Set("health", 100).Set("maxHealth", 100).CBTprefab = Enemies.Cbt();
        EngineLoop.Step(0.02f);
        enemy.GetComponent<Enemy>().Hit(30, false);
        Assert.Single(enemy.GetComponentsInChildren<Text>());
        Assert.Equal(0.7f, enemy.GetComponentInChildren<Image>().fillAmount, 3);
    }

    [Fact]
    public void J23_AMonsterWhoseCrystalIsDestroyedTurnsOnTheHero()
    {
        Scene.Fresh("Story6");
        Level level = Level.Load("Story6");
        Vector3 hero = level.Hero.transform.position;
        // The monster starts 20 units from the hero with a crystal 2 units farther out; once the
        // crystal is gone it must come within 18 units in a second.
        foreach (Vector3 side in new[] { Vector3.right, Vector3.left })
        {
            var crystal = Scene.Go("Crystal");
            crystal.tag = "Crystal";
            crystal.transform.position = hero + side * 22;
            MonoBehaviour monster = side == Vector3.right ? Enemies.Spawn<GargoyleScript>(hero + side * 20) : Enemies.Spawn<HellHoundController>(hero + side * 20);
            Scene.Frames(0.5f);
            Object.Destroy(crystal);
            Scene.Frames(1f);
            Assert.True(Vector3.Distance(monster.transform.position, hero) < 18f);
        }
    }

    [Fact]
    public void J24_CoinsPayTheLevelsCoinsOnceAndPotionsStopAtFive()
    {
        Scene.Fresh("Story6");
        Level level = Level.Load("Story6");
        // Two trigger entries by the same collider pay once: 7 coins on level 3, added to the
        // saved total and to this level's count.
        level.Gc.currentLevel = 3;
        int coins = level.Gc.coins;
        var coin = Scene.Add<Coin>("Coin");
        coin.Set("distrugeObiect", coin.gameObject);
        var heroCollider = level.Hero.AddComponent<CapsuleCollider>();
        coin.SendMessage("OnTriggerEnter", heroCollider);
        coin.SendMessage("OnTriggerEnter", heroCollider);
        Assert.Equal(coins + 7, level.Gc.coins);
        Assert.Equal(7, level.Gc.coinsCurrentLevel);
        Scene.Frames(0.3f);
        // The coin object is destroyed soon after the pickup.
        Assert.True(coin == null);

        // With 4 potions the first pickup reaches the cap of 5; the second is refused and stays,
        // while the picked one is gone within 1.5 s.
        level.Gc.countRedPotions = 4;
        var potions = Enumerable.Range(0, 2).Select(i => Scene.Go("Potion" + i, null, typeof(AudioSource)).AddComponent<Potion>()).ToArray();
        foreach (Potion p in potions)
        {
            p.Set("source", p.GetComponent<AudioSource>());
            p.SendMessage("OnTriggerEnter", heroCollider);
        }
        Assert.Equal(5, level.Gc.countRedPotions);
        Assert.Equal("5", level.Hud("SticleViataText").text);
        EngineLoop.Step(0.02f);
        Assert.False(potions[0] == null);
        Scene.Frames(1.5f);
        Assert.True(potions[0] == null);
        Assert.False(potions[1] == null);
        // Potion and coin totals are kept across a restart.
        Scene.Restart();
        GameController gc = Scene.NewGameController();
        Assert.Equal(5, gc.countRedPotions);
        Assert.Equal(coins + 7, gc.coins);

        // With no red potions and these drop settings, killing a skeleton must leave a
        // BottleOfLife.
        gc.SetRatBottleOfLife(100);
        gc.countRedPotions = 0;
        gc.licoriInstantiate = 6;
        level = Level.Load("Story6");
        Enemies.Kill(Enemies.Spawn<SkeletonController>(level.Hero.transform.position + Vector3.right * 10));
        Assert.NotNull(GameObject.Find("BottleOfLife(Clone)"));
    }
}
