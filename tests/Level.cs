/*
 * Builds a playable level scene and drives its monsters and goals for the tests. Level.Load makes
 * the game controller and fills the adapter with HUD texts, six skill slots, effect prefabs and
 * two hero prefabs. It then looks up the hero by its Player tag and advances one 0.02 s step.
 * Enemies makes monster prefabs and spawns or kills single monsters through reflection on Hit,
 * SetInfo and the amFostLovitFalse message. Goals repeats that killing over all living monsters,
 * either once or every second of play, and lays out grids of spawn points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>A level scene as its objects would be loaded: HUD, skills, panels and the hero spawner.</summary>
class Level
{
    public GameController Gc;
    public AdapterAttacks Adapter;
    /// <summary>
    /// Found by tag after loading, so this is the inner object carrying the hero components, not
    /// the root prefab handed to the adapter.
    /// </summary>
    public GameObject Hero;
    public PlayerInfomationLevel Info;
    public AttacksGirl Attacks;
    public SkillCooldownImages Skills;
    public GameObject DiePanel, WinPanel;

    /// <summary>The hero prefab: a root holding the "ScytheGirl" or "Warrior" object the game finds.</summary>
    static GameObject HeroPrefab(string inner)
    {
        // The returned root is what the adapter receives as boy or girl. Everything looked up by
        // tag or component (Player, rHand, lHand, spheres, audio) sits on the inner child named by
        // inner.
        GameObject prefab = EngineLoop.Prefab(inner + "Root");
        GameObject hero = Scene.Go(inner, prefab.transform, typeof(Animator), typeof(AudioSource));
        hero.tag = "Player";
        Scene.Go("RightHand", hero.transform).tag = "rHand";
        Scene.Go("LeftHand", hero.transform).tag = "lHand";
        var weapon = Scene.Go("Weapon", hero.transform);
        var secondCamera = Scene.Hidden("SecondCamera", hero.transform);
        // Order matters: index 0 is the Invincible sphere, 1 the Attack sphere and 2 the Defence
        // sphere, matching how they are wired into PlayerInfomationLevel below.
        var spheres = new[] { "Invincible", "Attack", "Defence" }.Select(n => Scene.Hidden(n + "Sphere", hero.transform)).ToArray();
        foreach (GameObject s in spheres) s.AddComponent<Animator>();
        var sphereAudio = Scene.Go("SpheresAudio", hero.transform).AddComponent<SpheresAudio>();
        sphereAudio.Set("audioSource", sphereAudio.gameObject.AddComponent<AudioSource>());
        var cbt = EngineLoop.Prefab("CBT", typeof(Text));
        // AttacksGirl and PlayerInfomationLevel share the one AudioSource on the hero. weaponsTag
        // and pozitionInvocareAsteroid both point at the same Weapon child.
        hero.AddComponent<AttacksGirl>().Set("audio", hero.GetComponent<AudioSource>()).Set("weaponsTag", weapon)
            .Set("pozitionInvocareAsteroid", weapon).Set("secondCamera", secondCamera)
            .Set("magicAttack1", EngineLoop.Prefab("MagicAttack1")).Set("magie1", EngineLoop.Prefab("Magie1"))
            .Set("magie3", EngineLoop.Prefab("Magie3"))
            .Set("realisticEffects", new[] { EngineLoop.Prefab("Effect0"), EngineLoop.Prefab("Asteroid"), EngineLoop.Prefab("Dragon") })
            .Set("comboAudio", new[] { AudioClip.Create("c0", 1), AudioClip.Create("c1", 1), AudioClip.Create("c2", 1) });
        hero.AddComponent<PlayerInfomationLevel>().Set("audioSource", hero.GetComponent<AudioSource>()).Set("CBT", cbt)
            .Set("CBTlocation", Scene.Go("CBTLocation", hero.transform))
            .Set("playerLovit", new[] { AudioClip.Create("hit0", 1), AudioClip.Create("hit1", 1), AudioClip.Create("hit2", 1) })
            .Set("invincibleSphere", spheres[0]).Set("increaseAttackSphere", spheres[1]).Set("increaseDefenceSphere", spheres[2])
            .Set("sphereAudioScript", sphereAudio).Set("levelUpAudio", AudioClip.Create("levelUp", 1))
            .Set("AdaugaViataEfect", EngineLoop.Prefab("HealEffect")).Set("LevelUpEffect", EngineLoop.Prefab("LevelUpEffect"));
        return prefab;
    }

    /// <summary>
    /// Throws NullReferenceException if no active object has that name or it has no Text.
    /// </summary>
    public Text Hud(string name) { return GameObject.Find(name).GetComponent<Text>(); }

    /// <summary>Builds the level scene named by scene (GameController.scene) for the saved hero.</summary>
    public static Level Load(string scene = "Story3", Action<AdapterAttacks> wire = null)
    {
        var level = new Level();
        // An existing GameController.instance is reused, so state set before Load (such as
        // gc.levelMonstri or currentLevel) carries into the level.
        level.Gc = GameController.instance != null ? GameController.instance : Scene.NewGameController();
        level.Gc.scene = scene;
        // An empty player name defaults to the girl hero, and a name set earlier is kept.
        if (level.Gc.player == "") level.Gc.player = "girl";
        // Everything created inside this callback belongs to the scene being built, and the
        // adapter it returns becomes level.Adapter.
        level.Adapter = Build.Scene(() =>
        {
            Scene.Go("PlayerInstantiatePosition");
            Scene.Go("Waypoint Arrow");
            Scene.Add<Image>("BaraViataPlayer");
            Scene.Add<Image>("experientaPlayerLevelImg");
            foreach (string t in new[] { "SticleViataText", "LevelPlayerText", "ValoareViataMaximaText", "ValoareViataCurentaText" })
                Scene.Add<Text>(t);
            Scene.Go("ButtonDeViata", null, typeof(Button), typeof(AudioSource));
            var skills = Scene.Add<SkillCooldownImages>("Skills");
            // Six slots, each with cooldown and curreentCoolDown of 1 and its own icon named
            // Skill0 to Skill5.
            skills.skills = Enumerable.Range(0, 6).Select(i => new Skill { cooldown = 1, curreentCoolDown = 1, skillIcon = Scene.Add<Image>("Skill" + i) }).ToList();
            var adapter = Scene.Add<AdapterAttacks>("AdapterAttacks").Set("instantiate", true)
                .Set("boy", HeroPrefab("Warrior")).Set("girl", HeroPrefab("ScytheGirl")).Set("skillsCoolDown", skills)
                .Set("effect7Hand", EngineLoop.Prefab("Effect7")).Set("effect4Hand", EngineLoop.Prefab("Effect4"))
                .Set("damageImg", Scene.Hidden("DamageImage")).Set("invincibleBtn", Scene.Add<Text>("InvincibleButton"))
                .Set("invincibleOb", Scene.Hidden("InvincibleAnim")).Set("increaseAttackOb", Scene.Hidden("AttackAnim")).Set("increaseDefenceOb", Scene.Hidden("DefenceAnim"))
                .Set("dieAnim", Scene.Add<Animator>("DieAnim")).Set("Diepanel", Scene.Hidden("DiePanel"))
                .Set("winAnim", Scene.Add<Animator>("WinAnim")).Set("winPanel", Scene.Hidden("WinPanel"))
                .Set("deDezactivatLaWinLevel", new[] { Scene.Go("Joystick") });
            // Each of these ten adapter fields gets its own Text named exactly like the field, so
            // Label(field) can read it back.
            foreach (string t in new[] { "timeDeadText", "realNumberCoins", "reriveCoins", "coinsCurrentLevelDiedPanel", "currentLevelExperienceDied",
                "currentSpawnedRedPotionDied", "timeWinText", "coinsCurrentLevelWinPanel", "currentLevelExperienceWin", "currentSpawnedRedPotionWin" })
                adapter.Set(t, Scene.Add<Text>(t));
            // wire runs after every standard member is set, so a test can add objects such as
            // spawners or waypoints or overwrite adapter fields before the scene is finished.
            wire?.Invoke(adapter);
            return adapter;
        });
        // FindWithTag("Player") matches the inner hero object tagged in HeroPrefab, and the next
        // two lines read that object's components.
        level.Hero = GameObject.FindWithTag("Player");
        level.Info = level.Hero.GetComponent<PlayerInfomationLevel>();
        level.Attacks = level.Hero.GetComponent<AttacksGirl>();
        // These casts read back the same objects passed to the adapter above, so tests can check
        // panels without searching the scene.
        level.Skills = (SkillCooldownImages)level.Adapter.Get("skillsCoolDown");
        level.DiePanel = (GameObject)level.Adapter.Get("Diepanel");
        level.WinPanel = (GameObject)level.Adapter.Get("winPanel");
        // One 0.02 s step before returning, so the scene has run once when the test takes over.
        EngineLoop.Step(0.02f);
        return level;
    }

    /// <summary>
    /// Reads the text of the adapter's Text field named by field, such as timeWinText.
    /// </summary>
    public string Text(string field) { return Adapter.Label(field); }
}

/// <summary>
/// Monster factory: prefabs shaped like the game's monsters, plus reflection helpers to set them up
/// and kill them.
/// </summary>
static class Enemies
{
    /// <summary>
    /// The combat-text prefab given to monsters and goal objects.
    /// </summary>
    public static GameObject Cbt() { return EngineLoop.Prefab("CBT", typeof(RectTransform), typeof(UnityEngine.UI.Text), typeof(Animator)); }

    /// <summary>A monster prefab as the game's monster prefabs are made: AI parts, canvas, spawn timer, sword.</summary>
    public static GameObject Prefab<T>(string enemyType = "Spadasin") where T : MonoBehaviour
    {
        // The root is named after T and tagged Enemy. The Health image must sit under EnemyCanvas
        // for the monster's health bar.
        GameObject p = EngineLoop.Prefab(typeof(T).Name, typeof(Animator), typeof(AudioSource), typeof(UnityEngine.AI.NavMeshAgent),
            typeof(CapsuleCollider), typeof(KnockbackSkeleton));
        p.tag = "Enemy";
        var canvas = Scene.Go("EnemyCanvas", p.transform, typeof(Canvas));
        Scene.Go("Health", canvas.transform, typeof(UnityEngine.UI.Image));
        // The spawn effect child removes itself after 0.2 s.
        Scene.Go("SpawnEffect", p.transform).AddComponent<DestroyAfterTime>().lifetime = 0.2f;
        T c = p.AddComponent<T>();
        c.Set("CBTprefab", Cbt()).Set("enemyType", enemyType).Set("magieAmetire", EngineLoop.Prefab("Stun"))
            .Set("audioClip", new[] { AudioClip.Create("a0", 1), AudioClip.Create("a1", 1) });
        // SwordEnemy gets its owner through a field chosen by type: Prefab<SkeletonController>()
        // sets sk, OrkController sets ok, and any type not listed falls back to hh.
        string field = c is Taurean ? "tt" : c is OrkController ? "ok" : c is SkeletonController ? "sk" : c is GargoyleScript ? "gs" : "hh";
        Scene.Go("Sword", p.transform, typeof(BoxCollider)).AddComponent<SwordEnemy>().Set("anim", p.GetComponent<Animator>()).Set(field, c);
        return p;
    }

    /// <summary>
    /// Instantiates a fresh prefab at the point and calls SetInfo(health, attack, wave, 10) on it.
    /// T must declare that exact signature, or GetMethod returns null and the call throws.
    /// </summary>
    public static T Spawn<T>(Vector3 at, int health = 100, int attack = 7, WaveSpawn wave = null) where T : MonoBehaviour
    {
        GameObject go = UnityEngine.Object.Instantiate(Prefab<T>(), at, Quaternion.identity);
        T c = go.GetComponent<T>();
        c.GetType().GetMethod("SetInfo", new[] { typeof(int), typeof(int), typeof(WaveSpawn), typeof(int) }).Invoke(c, new object[] { health, attack, wave, 10 });
        return c;
    }

    /// <summary>Hits until dead and plays the hurt animation's end event, as the game's hits do.</summary>
    public static void Kill(MonoBehaviour monster)
    {
        // A 100000 blow is beyond the health given in these tests. The message then runs the
        // hurt-animation end handler, and half a second of frames lets the death play out.
        monster.GetType().GetMethod("Hit").Invoke(monster, new object[] { 100000, true });
        monster.SendMessage("amFostLovitFalse");
        Scene.Frames(0.5f);
    }
}

/// <summary>
/// Goal helpers that kill every living monster, once or every second, and lay out spawn points.
/// </summary>
static class Goals
{
    /// <summary>Deals every living monster a killing blow and plays its hurt animation's end event.</summary>
    public static int KillAll()
    {
        int killed = 0;
        foreach (MonoBehaviour m in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()
            .Where(m => m is SkeletonController || m is OrkController || m is GargoyleScript || m is HellHoundController))
        {
            // Monsters already dead are skipped, so the count covers only kills made by this call.
            if ((bool)m.GetType().GetMethod("isDiedMonster").Invoke(m, null)) continue;
            m.GetType().GetMethod("Hit").Invoke(m, new object[] { 100000, true });
            m.SendMessage("amFostLovitFalse");
            killed++;
        }
        return killed;
    }

    /// <summary>Plays for the given time, killing the monsters every second.</summary>
    public static int Fight(float seconds)
    {
        int killed = 0;
        // Runs one iteration per started second: Fight(4f) plays four one-second blocks, and
        // Fight(5.5f) would play six. Each block kills whatever is alive at its end.
        for (float t = 0; t < seconds; t += 1f)
        {
            Scene.Frames(1f);
            killed += KillAll();
        }
        return killed;
    }

    public static GameObject[] Points(string name, Vector3 around, int n)
    {
        // Eight points per row, offset 3 from around: i = 0 lands at around + (3,0,3) and i = 9 at
        // around + (4,0,4).
        return Enumerable.Range(0, n).Select(i => Scene.Go(name + i)).Select((g, i) => { g.transform.position = around + new Vector3(i % 8 + 3, 0, i / 8 + 3); return g; }).ToArray();
    }
}
