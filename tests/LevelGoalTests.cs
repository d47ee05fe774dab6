/*
 * Plays each kind of level goal through simulated time and checks monster counts, messages and the
 * win panel. Each test resets the scene, loads a level with Level.Load and adds its goal component
 * through Build.Scene or the load's wire callback. It then alternates Scene.Frames with Goals
 * kills. Later assertions depend on the exact seconds played before them, so changing one wait
 * shifts every check after it.
 */
using System.Linq;
using NorreNex.ArrowWaypointer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelGoalTests
{
    /// <summary>
    /// Counts only living skeletons. Dead bodies still in the scene are excluded, unlike the raw
    /// FindObjectsOfType lengths used elsewhere.
    /// </summary>
    static int Alive() { return Object.FindObjectsOfType<SkeletonController>().Count(s => !s.isDiedMonster()); }

    [Fact]
    public void J25_WavesSpawnNearTheHeroAndTheNextComesWhenTheLastIsDead()
    {
        Scene.Fresh("Story6");
        GameController gc = Scene.NewGameController();
        gc.levelMonstri = 2;
        SpawnMonster spawner = null;
        // The spawner is created inside wire so it exists before the level finishes loading and is
        // stored in the adapter's spawnMonster field.
        Level level = Level.Load("Story6", adapter =>
        {
            var locations = new[] { new Vector3(5, 0, 0), new Vector3(40, 0, 0) }.Select((p, i) =>
            {
                var l = Scene.Go("Location" + i);
                l.transform.position = p;
                // Each location gets three child points one unit ahead of it, offset 0, 1 and 2
                // along x.
                for (int c = 0; c < 3; c++) Scene.Go("Point", l.transform).transform.localPosition = new Vector3(c, 0, 1);
                return l;
            }).ToArray();
            spawner = Scene.Add<SpawnMonster>("Spawner").Set("locations", locations)
                .Set("lowMonster", new[] { Enemies.Prefab<SkeletonController>() }).Set("normalMonster", new[] { Enemies.Prefab<SkeletonController>() });
            adapter.Set("spawnMonster", spawner);
        });
        Scene.Frames(7f);
        var wave = Object.FindObjectsOfType<SkeletonController>();
        Assert.Equal(4, wave.Length);
        Assert.True(wave.All(s => !s.isDiedMonster()));
        Scene.Frames(2f);
        // After two more seconds the count is still four, so no further wave appears while the
        // first one is alive.
        Assert.Equal(4, Object.FindObjectsOfType<SkeletonController>().Length);

        Goals.KillAll();
        Scene.Frames(10f);
        // After ten seconds every killed skeleton object is gone, not just dead.
        Assert.Equal(0, Object.FindObjectsOfType<SkeletonController>().Length);
        // x = 28 puts the hero 12 units from the location at 40 and 23 from the one at 5. A wave
        // of four living skeletons is then expected again.
        level.Hero.transform.position = new Vector3(28, 0, 0);
        Scene.Frames(7f);
        Assert.Equal(4, Alive());
    }

    [Fact]
    public void J25_TheCrystalLevelIsWonAfterThirtyFiveMonsters()
    {
        Scene.Fresh("Story6");
        Level level = Level.Load("Story6");
        Build.Scene(() => Scene.Add<SpawnMonsterCristallevel>("Crystal").Set("monsters", new[] { Enemies.Prefab<SkeletonController>() })
            .Set("locations", Goals.Points("Spawn", Vector3.zero, 3).Select(g => g.transform).ToArray()).Set("adapterAttacks", level.Adapter));
        // 138 one-second blocks must yield exactly 34 kills without a win. The next four seconds
        // give the 35th, and the win panel follows within 7.5 s.
        Assert.Equal(34, Goals.Fight(138f));
        Assert.False(level.WinPanel.activeSelf);
        Assert.Equal(1, Goals.Fight(4f));
        Scene.Frames(7.5f);
        Assert.True(level.WinPanel.activeSelf);
    }

    [Fact]
    public void J25_TheKeyLevelDropsKeysShowsItsMessagesAndIsWonAfterSixtySkeletons()
    {
        Scene.Fresh("STORYIntro");
        Level level = Level.Load("Story5");
        var keys = Scene.Add<Text>("Keys");
        var middle = Scene.Go("InfoMiddle", null, typeof(Animator));
        middle.SetActive(false);
        // The message component is stored so its txtMijloc text can be read after each phase.
        var message = Build.Scene(() => Scene.Add<CUSTOMMessagePlayerIcon>("Messages").Set("readTxt", Scene.Add<ReadText>("Reader"))
            .Set("warriorIcon", new[] { Scene.Add<Image>("Icon1"), Scene.Add<Image>("Icon2") }).Set("infoPlayerMijloc", middle)
            .Set("txtMijloc", Scene.Add<Text>("Middle")).Set("infoPlayerSus", Scene.Go("InfoUp")).Set("txtSus", Scene.Add<Text>("Up")));
        // One step so the message component has run before the key level that uses it is added.
        EngineLoop.Step(0.02f);
        Build.Scene(() => Scene.Add<KeySkeleton>("KeyLevel").Set("monsters", new[] { Enemies.Prefab<SkeletonController>() })
            .Set("locations", Goals.Points("Spawn", level.Hero.transform.position, 64).Select(g => g.transform).ToArray())
            .Set("message", message).Set("adapterAttacks", level.Adapter).Set("keyTextUpdate", keys));
        Goals.Fight(5f);
        Assert.Equal("The first skeleton has risen: kill them to find the keys", message.Label("txtMijloc"));
        Goals.Fight(60f);
        Assert.Equal("1/3", keys.text);
        Assert.NotNull(GameObject.Find("key_gold_Story5(Clone)"));
        // Both loops are capped at 100 and 20 seconds so a level that never reaches the next stage
        // fails at the assertion instead of running on.
        for (int t = 0; t < 100 && keys.text != "2/3"; t++) Goals.Fight(1f);
        Assert.Equal("2/3", keys.text);
        for (int t = 0; t < 20 && message.Label("txtMijloc") != "The skeletons retreat"; t++) Goals.Fight(1f);
        Assert.Equal("The skeletons retreat", message.Label("txtMijloc"));
        Scene.Frames(5f);
        // Five seconds after the retreat message the middle text must read You won, and twelve
        // more bring the win panel.
        Assert.Equal("You won", message.Label("txtMijloc"));
        Scene.Frames(12f);
        Assert.True(level.WinPanel.activeSelf);
    }

    /// <summary>
    /// Builds a crystal with 50 viata that needs two gems. It spawns the given monster at two
    /// points near at and shoots a CrystalShot prefab carrying GemsCollider.
    /// </summary>
    static GameObject Crystal(string name, Vector3 at, GameObject monster)
    {
        var crystal = Scene.Go(name, null, typeof(Animator));
        crystal.transform.position = at;
        crystal.tag = "Enemy";
        var canvas = Scene.Go("EnemyCanvas", crystal.transform, typeof(Canvas));
        Scene.Go("Health", canvas.transform, typeof(Image));
        var gem = crystal.AddComponent<GemsAttackPlayer>().Set("goToDestroy", crystal).Set("monsters", new[] { monster })
            .Set("locations", Goals.Points(name + "Spawn", at, 2)).Set("effect", EngineLoop.Prefab("CrystalShot", typeof(GemsCollider)));
        gem.CBTprefab = Enemies.Cbt();
        gem.nrGems = 2;
        gem.viata = 50;
        return crystal;
    }

    [Fact]
    public void J25_CrystalsSpawnMonstersShootAndCountWhenDestroyed()
    {
        Scene.Fresh("Story6");
        // currentLevel is set on a fresh controller before loading, which Level.Load then reuses.
        Scene.NewGameController().currentLevel = 10;
        Level level = Level.Load("Story6");
        GameObject monster = Enemies.Prefab<SkeletonController>();
        // The level starts with one gem collected, against the crystal's nrGems of 2.
        level.Gc.nrGems = 1;
        var crystal = Build.Scene(() => Crystal("Crystal", new Vector3(10, 0, 0), monster)).GetComponent<GemsAttackPlayer>();
        Scene.Frames(3.1f);
        // By 3.1 s the crystal has spawned one monster and fired a shot.
        Assert.Equal(1, Alive());
        Assert.NotNull(GameObject.Find("CrystalShot(Clone)"));
        Goals.Fight(1f);
        Scene.Frames(1f);
        // After a kill and two seconds there is again exactly one living monster.
        Assert.Equal(1, Alive());

        int experience = level.Gc.currentExperience;
        // 49 damage against 50 viata leaves the crystal standing, and the single point that
        // follows brings it to exactly zero.
        crystal.Hit(49, false);
        Assert.False(crystal.isDiedMonster());
        crystal.Hit(1, false);
        Goals.Fight(2f);
        // Destroying the crystal raises the gem count from 1 to 2 and adds 110 experience, and its
        // spawned monster is dead too.
        Assert.Equal(2, level.Gc.nrGems);
        Assert.Equal(experience + 110, level.Gc.currentExperience);
        Assert.Equal(0, Alive());
        Assert.True(crystal.isDiedMonster());
        Scene.Frames(2.5f);
        // Comparing with null uses Unity's overloaded equality, which is true once the object is
        // destroyed.
        Assert.True(crystal == null);
        Scene.Frames(5f);
        Assert.True(level.WinPanel.activeSelf);

        var second = Build.Scene(() => Crystal("Second", new Vector3(-10, 0, 0), monster)).GetComponent<GemsAttackPlayer>();
        second.nrGems = 5;
        // Time scale is put to 1 before stepping so the second crystal's frames advance at normal
        // speed.
        Time.timeScale = 1;
        EngineLoop.Step(0.02f);
        // One 50-point blow takes the second crystal down at once and adds one more gem, 2 to 3.
        second.Hit(50, true);
        Assert.Equal(3, level.Gc.nrGems);
        Scene.Frames(4f);
        Assert.Equal(0, Alive());

        var gem = Scene.Go("Gem");
        gem.AddComponent<GemsAttack>().Set("effect", EngineLoop.Prefab("GemShot"));
        // The spawned skeleton is the target the gem shoots at. The check is only that a GemShot
        // clone exists after 3.1 s.
        var target = Enemies.Spawn<SkeletonController>(new Vector3(5, 0, 0));
        Scene.Frames(3.1f);
        Assert.NotNull(GameObject.Find("GemShot(Clone)"));
    }

    [Fact]
    public void J25_PortalsSendRoundsOfFourAndTheLastPortalWins()
    {
        Scene.Fresh("Story6");
        Scene.NewGameController().currentLevel = 10;
        Level level = Level.Load("Story6");
        GameObject monster = Enemies.Prefab<SkeletonController>();
        // Two portals, each with 100 viata, four spawn points around x = 0 or x = 20 and four
        // skeletons per round.
        PortalController[] portals = Build.Scene(() => Enumerable.Range(0, 2).Select(i =>
        {
            var p = Scene.Go("Portal" + i, null, typeof(Animator), typeof(BoxCollider));
            p.tag = "Enemy";
            Scene.Go("Health", Scene.Go("EnemyCBT", p.transform, typeof(Canvas)).transform, typeof(Image));
            var portal = p.AddComponent<PortalController>().Set("boxCol", p.GetComponent<BoxCollider>()).Set("anim", p.GetComponent<Animator>())
                .Set("locations", Goals.Points("P" + i, new Vector3(20 * i, 0, 0), 4)).Set("monsters", Enumerable.Repeat(monster, 4).ToArray());
            portal.CBTprefab = Enemies.Cbt();
            portal.viata = 100;
            portal.nrPortale = 1;
            return portal;
        }).ToArray());
        Scene.Frames(6.5f);
        // The first round brings four from each portal.
        Assert.Equal(8, Alive());
        Goals.KillAll();
        Scene.Frames(9.5f);
        Assert.Equal(0, Alive());
        Scene.Frames(7f);
        // 9.5 s after a full kill nothing is alive, and seven seconds later the next round of
        // eight has arrived.
        Assert.Equal(8, Alive());
        Scene.Frames(2f);

        int experience = level.Gc.currentExperience;
        // 150 damage exceeds the portal's 100 viata, so one blow kills it.
        portals[0].Hit(150, true);
        Assert.True(portals[0].isDiedMonster());
        Goals.KillAll();
        Scene.Frames(1f);
        // The controller's portal count reaches 1 while the second portal still stands, so there
        // is no win yet.
        Assert.Equal(1, level.Gc.nrPortale);
        Assert.Equal(experience + 200 + 80, level.Gc.currentExperience);
        Scene.Frames(2.5f);
        Assert.True(portals[0] == null);
        Assert.False(level.WinPanel.activeSelf);

        portals[1].Hit(150, true);
        Scene.Frames(19f);
        // After the last portal falls, exactly one more round of four is still to be killed, and
        // the win panel follows within eight seconds.
        Assert.Equal(4, Goals.KillAll());
        Scene.Frames(8f);
        Assert.True(level.WinPanel.activeSelf);
    }

    /// <summary>A custom level with two checkpoints under their controller; the last summons the given bosses.</summary>
    static Level Checkpoints(int bosses, out Waypoint[] points)
    {
        // A custom level: currentLevelPlayCUSTOM is set before loading, and two waypoints at x =
        // 30 and x = 60 sit under one controller.
        Scene.Fresh("STORYIntro");
        Scene.NewGameController().currentLevelPlayCUSTOM = true;
        GameObject monster = Enemies.Prefab<SkeletonController>();
        GameObject boss = Enemies.Prefab<OrkController>();
        // A lambda cannot assign an out parameter, so the waypoints are caught in this local and
        // copied to points after the load.
        Waypoint[] made = null;
        Level level = Level.Load("CustomBranCastle", adapter =>
        {
            var controller = Scene.Add<WaypointController>("Waypoint ControllerCustomer");
            made = Enumerable.Range(0, 2).Select(i =>
            {
                var w = Scene.Go("Waypoint" + i, controller.transform, typeof(BoxCollider), typeof(MeshRenderer));
                w.transform.position = new Vector3(30 * (i + 1), 0, 0);
                // Each waypoint has two groups of two skeletons (level1 and level2) and then
                // bosses orks in level3, with three spawn points around it.
                var p = w.AddComponent<Waypoint>().Set("level1", new[] { monster, monster }).Set("level2", new[] { monster, monster })
                    .Set("level3", Enumerable.Repeat(boss, bosses).ToArray()).Set("locations", Goals.Points("W" + i, w.transform.position, 3).Select(g => g.transform).ToArray())
                    .Set("fadeIn", new GameObject[0]).Set("FadeOut", new GameObject[0]);
                p.bosiDeInvocat = bosses;
                return p;
            }).ToArray();
        });
        points = made;
        return level;
    }

    [Fact]
    public void J25_CheckpointsSpawnGroupsMoveTheArrowAndTheBossEndsTheLevel()
    {
        Level level = Checkpoints(1, out Waypoint[] points);
        WaypointController controller = Object.FindObjectOfType<WaypointController>();
        GameObject arrow = GameObject.Find("Waypoint Arrow");
        // The controller numbers the waypoints by order, so the second child reads 1, and each
        // waypoint knows its controller.
        Assert.Equal(1, points[1].waypointNumber);
        Assert.Same(controller, points[0].waypointController);
        Scene.Frames(0.1f);
        // Within one degree counts as the arrow aiming at the waypoint, measured after 0.1 s of
        // frames.
        Assert.True(Vector3.Angle(arrow.transform.forward, points[0].transform.position - arrow.transform.position) < 1f);

        var heroCollider = level.Hero.AddComponent<CapsuleCollider>();
        // The trigger is sent directly with the hero's new collider, so entering needs no physics
        // movement.
        points[0].SendMessage("OnTriggerEnter", heroCollider);
        Assert.False(arrow.activeSelf);
        Assert.False(points[0].GetComponent<BoxCollider>().enabled);
        Scene.Frames(7f);
        // Seven seconds after entering, both groups of two are alive: four skeletons.
        Assert.Equal(4, Alive());
        Goals.KillAll();
        Scene.Frames(1f);
        // The arrow comes back one second after the last group dies and then turns to the second
        // waypoint.
        Assert.True(arrow.activeSelf);
        Scene.Frames(0.1f);
        Assert.True(Vector3.Angle(arrow.transform.forward, points[1].transform.position - arrow.transform.position) < 1f);

        points[1].SendMessage("OnTriggerEnter", heroCollider);
        Scene.Frames(2f);
        // Single throws unless exactly one ork boss has appeared.
        OrkController theBoss = Object.FindObjectsOfType<OrkController>().Single();
        Assert.Equal(2, Alive());
        Goals.Fight(1f);
        Goals.Fight(6f);
        // The boss object is destroyed after seven seconds of fighting, and the win panel follows.
        Assert.True(theBoss == null);
        Goals.Fight(3f);
        Scene.Frames(7.5f);
        Assert.True(level.WinPanel.activeSelf);
    }

    [Fact]
    public void J25_AGroupEndsWithItsLastMonsterAndTwoBossesMustBothFall()
    {
        Level level = Checkpoints(2, out Waypoint[] points);
        GameObject arrow = GameObject.Find("Waypoint Arrow");
        var heroCollider = level.Hero.AddComponent<CapsuleCollider>();
        points[0].SendMessage("OnTriggerEnter", heroCollider);
        // Killing every 0.3 s for three seconds still leaves the arrow hidden, so the groups are
        // not done yet.
        for (int i = 0; i < 10; i++)
        {
            Scene.Frames(0.3f);
            Goals.KillAll();
        }
        Assert.False(arrow.activeSelf);
        Goals.Fight(5f);
        Assert.True(arrow.activeSelf);

        points[1].SendMessage("OnTriggerEnter", heroCollider);
        Scene.Frames(2.5f);
        // The last ork found is spared while everything else is killed, so the level must stay
        // unwon with one boss alive.
        OrkController secondBoss = Object.FindObjectsOfType<OrkController>().Last();
        int lateHelpers = 0;
        for (int t = 0; t < 30; t++)
        {
            Scene.Frames(1f);
            foreach (MonoBehaviour m in Object.FindObjectsOfType<MonoBehaviour>().Where(m => (m is SkeletonController || m is OrkController) && m != secondBoss))
            {
                if ((bool)m.GetType().GetMethod("isDiedMonster").Invoke(m, null)) continue;
                m.GetType().GetMethod("Hit").Invoke(m, new object[] { 100000, true });
                m.SendMessage("amFostLovitFalse");
                // Kills in the last ten of the thirty seconds show that helpers keep arriving
                // while the spared boss lives.
                if (t >= 20) lateHelpers++;
            }
        }
        Assert.True(lateHelpers > 0);
        Assert.False(level.WinPanel.activeSelf);
        Goals.Fight(30f);
        Scene.Frames(8f);
        Assert.True(level.WinPanel.activeSelf);
    }
}
