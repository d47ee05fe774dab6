// The start: does the engine's part for the game's first scene (ChoosePlayer). A line
// "ObjectName.Method" presses a button: the method is sent to that object as its click would.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Made once in Main and set as gc on LoadScenes and IntroSceneFirstTime at every build of
    /// ChoosePlayer, so each build shares this one prefab.
    /// </summary>
    static GameObject gameControllerPrefab;

    static void Main()
    {
        // Every scene the game loads by name, so that ButtonLoadScene2's index 1 is Intro.
        var scenes = new List<string> { "ChoosePlayer", "Intro", "Character", "NewLevels", "STORYIntro", "STORYIntro2" };
        // Story3 to Story20 are 18 names at indices 6 to 23; the five Custom scenes then take 24
        // to 28, 29 scenes in all.
        for (int i = 3; i <= 20; i++) scenes.Add("Story" + i);
        scenes.AddRange(new[] { "CustomBranCastle", "CustomGreyfriars", "CustomCatacomb", "CustomEdinburgh", "CustomOrks" });
        // SceneManager.LoadScene(int) indexes this array and LoadScene(string) refuses any name
        // missing from it, so the array is filled before any load.
        EngineLoop.BuildList = scenes.ToArray();
        gameControllerPrefab = EngineLoop.Prefab("GameController", typeof(AudioSource), typeof(GameController));
        // Only ChoosePlayer gets objects here; returning to it builds them all again, and the new
        // MusicController destroys itself in Awake if an earlier one survived the loads.
        SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "ChoosePlayer") BuildChoosePlayer(); };
        SceneManager.LoadScene(0);
        EngineLoop.Run(0.04f);
        Console.WriteLine("Progress: " + Application.persistentDataPath);
        Show();

        string line;
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            // A line such as MainMenu.PlayGame splits into object and method; a line with no dot
            // or with several dots doesn't give two parts and is refused below.
            string[] press = line.Trim().Split('.');
            // GameObject.Find sees only active objects, so a button on a hidden panel can't be
            // pressed until its panel is shown.
            GameObject target = press.Length == 2 ? GameObject.Find(press[0]) : null;
            // Otherwise SendMessage calls that method on every script of the object; with its
            // default options a method that none of them has logs an error.
            if (target == null) Console.WriteLine("No active object for \"" + line.Trim() + "\" (type ObjectName.Method)");
            else target.SendMessage(press[1]);
            EngineLoop.Run(1f);
            Show();
        }
    }

    static void Show()
    {
        Console.WriteLine("== scene " + SceneManager.GetActiveScene().name);
        // Lists the active Texts; newlines become " | " and the ends are trimmed, so a text of
        // Level, a newline, 3 and a newline prints as Level | 3.
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            Console.WriteLine(text.name + ": " + text.text.Replace("\n", " | ").Trim(' ', '|'));
        if (GameController.instance != null)
            Console.WriteLine("hero: " + (GameController.instance.player == "" ? "(none)" : GameController.instance.player)
                + ", music setting: " + (GameController.instance.isMusicOn ? "on" : "off")
                + ", music playing: " + (MusicController.instance != null && MusicController.instance.GetComponent<AudioSource>().isPlaying));
    }

    static GameObject Panel(string name, Transform parent, bool active)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Fills a field by name, public or private; a private field declared only in a base class
    /// isn't found, and any name not found makes GetField give null, so SetValue throws.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic
            | System.Reflection.BindingFlags.Public).SetValue(target, value);
    }

    // The objects of the ChoosePlayer scene, as Unity would load them.
    static void BuildChoosePlayer()
    {
        var music = new GameObject("MusicController");
        // MusicController's RequireComponent makes AddComponent add the AudioSource that this
        // GetComponent reads.
        music.AddComponent<MusicController>().GetComponent<AudioSource>().clip = AudioClip.Create("Menu music", 120f);
        music.GetComponent<AudioSource>().loop = true;
        new GameObject("MainMenu").AddComponent<MainMenuController>();

        var canvas = new GameObject("Canvas");
        var settingsPanel = Panel("SettingsPanel", canvas.transform, false);
        var shopPanel = Panel("ShopPanel", canvas.transform, false);
        // AddComponent runs Awake at once on an active object, so the fields that Set fills below
        // are seen only from Start on.
        var settings = new GameObject("Settings").AddComponent<SettingsAnimation>();
        Set(settings, "anim", settingsPanel.AddComponent<Animator>());
        Set(settings, "animShop", shopPanel.AddComponent<Animator>());
        Set(settings, "panel", settingsPanel);
        Set(settings, "panelShop", shopPanel);

        var loadScenes = new GameObject("LoadScenes").AddComponent<LoadScenes>();
        Set(loadScenes, "gc", gameControllerPrefab);
        Set(loadScenes, "exitPanel", Panel("ExitPanel", canvas.transform, false));
        Set(loadScenes, "sgc", settings);

        var merge = new GameObject("Controller").AddComponent<ControllerMergeScene>();
        var intro = Panel("IntroPanel", canvas.transform, true);
        var firstTime = intro.AddComponent<IntroSceneFirstTime>();
        Set(firstTime, "gc", gameControllerPrefab);
        // b[1] is the digit, so the field b3 gets the panel IntroButton3.
        foreach (string b in new[] { "b1", "b2", "b3", "b4" }) Set(firstTime, b, Panel("IntroButton" + b[1], intro.transform, true));
        // Enumerating a transform visits only its direct children, here the four buttons just
        // made.
        foreach (Transform button in intro.transform) button.gameObject.AddComponent<Animator>();
        var hero = Panel("ChoosePlayerPanel", canvas.transform, false);
        var levels = Panel("LevelsPanel", canvas.transform, false);
        var character = Panel("CharacterPanel", canvas.transform, false);
        Set(merge, "IntroScene", intro);
        Set(merge, "ChoosePlayerScene", hero);
        Set(merge, "levelsScene", levels);
        Set(merge, "characterScene", character);

        hero.AddComponent<Animator>();
        hero.AddComponent<AudioSource>();
        var selected = hero.AddComponent<SelectedPlayer>();
        Set(selected, "girlImgBtn", Panel("GirlButton", hero.transform, true).AddComponent<Image>());
        Set(selected, "boyImgBtn", Panel("BoyButton", hero.transform, true).AddComponent<Image>());
        Set(selected, "nxtBtn", Panel("NextButton", hero.transform, false).AddComponent<Image>());
        Set(selected, "oposition", Panel("OtherHero", hero.transform, true).AddComponent<Animator>());
        // These Texts sit under the inactive CharacterPanel, so Show lists them only once that
        // panel is active.
        foreach (string label in new[] { "ValueTextStrenght", "ValueTextAgillity", "ValueTextAttack", "ValueTextSpeed",
            "ValoriText", "LevelTextCharacterScene", "PuncteLevelFinish" })
            Panel(label, character.transform, true).AddComponent<Text>();

        new GameObject("AdMob").AddComponent<AdMob>();
        new GameObject("Notifications").AddComponent<NotificationClass>();
    }
}
