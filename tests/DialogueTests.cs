/*
 * Drives the story dialogue and the two tutorials through simulated frames and checks what the
 * player sees. Each test starts with Scene.Fresh and loads a level. It then wires the script's
 * inspector fields with Set and advances time with EngineLoop.Step or Scene.Frames. Along the way
 * it calls the same button and animation-event methods the UI would call. Expected texts are read
 * from the ENG message files in the output directory, so the assertions follow whatever those
 * files contain. GameObject.Find sees only active objects, so a null or non-null lookup checks
 * whether HUD pieces, hands and action buttons were hidden or shown.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DialogueTests
{
    /// <summary>
    /// Builds a speech-bubble template with the Text and ImageAvatar children the dialogue fills
    /// in; its clones are found later by the template name plus "(Clone)".
    /// </summary>
    static GameObject Bubble(string name)
    {
        GameObject bubble = EngineLoop.Prefab(name, typeof(Animator), typeof(MesajDoi));
        Scene.Go("Text", bubble.transform, typeof(Text));
        Scene.Go("ImageAvatar", bubble.transform, typeof(Image));
        return bubble;
    }

    /// <summary>The dialogue objects of a level: the script, its panel and the two bubble templates.</summary>
    static T Dialogue<T>(Level level, params (string, object)[] more) where T : MonoBehaviour
    {
        // The four Hud objects stand for the HUD that the dialogue hides while it runs and
        // restores when it closes.
        return Build.Scene(() =>
        {
            var d = Scene.Add<T>("Dialogue");
            var panel = Scene.Go("Panel", d.transform);
            // The first test expects the left template to carry the girl's avatar and the right
            // one the boy's.
            d.Set("panel", panel).Set("mesajStanga", Bubble("Left")).Set("mesajDreapta", Bubble("Right"))
                .Set("boy", new Sprite { name = "boy" }).Set("girl", new Sprite { name = "girl" }).Set("secondCam", Scene.Go("DialogueCamera"))
                .Set("readText", d.gameObject.AddComponent<ReadText>()).Set("adapterAttacks", level.Adapter)
                .Set("ObjectsToDeActivated", Enumerable.Range(0, 4).Select(i => Scene.Go("Hud" + i)).ToArray());
            // Applied last, so a pair here replaces the default set above for the same field.
            foreach (var (field, value) in more) d.Set(field, value);
            return d;
        });
    }

    /// <summary>
    /// Returns the text of every bubble under Panel in child order, which is the order the lines
    /// were shown.
    /// </summary>
    static string[] Bubbles() { return GameObject.Find("Panel").transform.Cast<Transform>().Select(t => t.Find("Text").GetComponent<Text>().text).ToArray(); }

    [Fact]
    public void J15_TheDialogueShowsOneMoreLinePerPressThenStartsTheLevel()
    {
        Scene.Fresh("STORYIntro");
        Level level = Level.Load("Story3");
        var dialogue = Dialogue<MesajeScript>(level);
        // One frame lets the script read its message file and show the first line.
        EngineLoop.Step(0.02f);
        // Each line has '|'-separated fields and the third is the shown text; "0|0|Fine line"
        // yields "Fine line".
        string[] lines = File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "Resources/Mesaje/ENG/Story3.txt")).Select(l => l.Split('|')[2]).ToArray();
        Assert.Equal(new[] { lines[0] }, Bubbles());
        // Find returns null for an inactive object, so this checks that the HUD is hidden while
        // the dialogue runs.
        Assert.False(GameObject.Find("Hud0") != null);
        var first = GameObject.Find("Left(Clone)");
        Assert.Equal("girl", first.transform.Find("ImageAvatar").GetComponent<Image>().sprite.name);

        EngineLoop.Step(0.02f);
        // Fires the bubble's animation event by hand; after it and 0.6 s of frames the second line
        // is on screen.
        first.SendMessage("instantiazaobiectTriggerAnimation");
        Scene.Frames(0.6f);
        Assert.Equal(lines.Take(2), Bubbles());
        Assert.Equal("boy", GameObject.Find("Right(Clone)").transform.Find("ImageAvatar").GetComponent<Image>().sprite.name);
        // A press shows the next line at once, so after it every line of Story3 is on screen.
        dialogue.ButtonPressToContinue();
        Assert.Equal(lines, Bubbles());

        // Three more presses go past the last line and close the dialogue: HUD back on, Panel
        // gone, the hero's SecondCamera active and the script's object destroyed.
        for (int i = 0; i < 3; i++) dialogue.ButtonPressToContinue();
        EngineLoop.Step(0.02f);
        Assert.NotNull(GameObject.Find("Hud3"));
        Assert.Null(GameObject.Find("Panel"));
        Assert.True(level.Hero.transform.Find("SecondCamera").gameObject.activeSelf);
        // Unity's overloaded == reports a destroyed component as null, which a plain null
        // reference check would not see.
        Assert.True(dialogue == null);

        // Checks the English labels shown by the dialogue UI.
        var labels = Build.Labels<UiMesaje>("skip", "pressToContinue");
        Assert.Equal("Skip", labels.Label("skip"));
        Assert.Equal("Press to continue", labels.Label("pressToContinue"));
    }

    [Fact]
    public void J15_SkipStartsAtOnceAndAMalformedFileShowsNoDialogue()
    {
        Scene.Fresh("Story6");
        Level level = Level.Load("Story8");
        var dialogue = Dialogue<MesajeScript>(level);
        EngineLoop.Step(0.02f);
        // ButtonNext skips the remaining lines and starts the level at once.
        dialogue.ButtonNext();
        EngineLoop.Step(0.02f);
        Assert.NotNull(GameObject.Find("Hud2"));
        Assert.NotNull(GameObject.Find("Hud3"));
        Assert.True(dialogue == null);

        string broken = Path.Combine(System.AppContext.BaseDirectory, "Resources/Mesaje/ENG/Broken.txt");
        // The second line has no '|' separators; the dialogue must then show no bubble at all, not
        // even the valid first line.
        File.WriteAllText(broken, "0|0|Fine line\nno separators here");
        // The file sits in the output Resources folder that Level.Load reads and is deleted in
        // finally, so it does not outlive the test.
        try
        {
            Scene.Fresh("Story6");
            level = Level.Load("Broken");
            // Marks the play as a custom level; with it, three of the four HUD objects come back
            // when the dialogue closes.
            level.Gc.currentLevelPlayCUSTOM = true;
            dialogue = Dialogue<MesajeScript>(level);
            EngineLoop.Step(0.02f);
            Assert.Empty(Bubbles());
            dialogue.ButtonPressToContinue();
            EngineLoop.Step(0.02f);
            Assert.Null(GameObject.Find("Panel"));
            Assert.Equal(3, Enumerable.Range(0, 4).Count(i => GameObject.Find("Hud" + i) != null));
        }
        finally { File.Delete(broken); }
    }
}

public class TutorialTests
{
    /// <summary>
    /// Creates an object with an Animator, inactive by default, so a later successful
    /// GameObject.Find proves the tutorial switched it on.
    /// </summary>
    static GameObject WithAnimator(string name, bool active = false)
    {
        var go = Scene.Go(name, null, typeof(Animator));
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Builds the tutorial inside Level.Load's callback, where the player adapter exists, and
    /// returns the level through out. The same skeleton prefab fills all four monster slots, and
    /// twelve spawn points are placed around the origin.
    /// </summary>
    static STORYIntroAdapter Tutorial(string scene, out Level level)
    {
        Scene.Fresh("STORYIntro");
        STORYIntroAdapter tutorial = null;
        level = Level.Load(scene, adapter =>
        {
            GameObject monster = Enemies.Prefab<SkeletonController>();
            tutorial = Scene.Add<STORYIntroAdapter>("Tutorial").Set("readTxt", Scene.Add<ReadText>("Reader")).Set("playerAdapter", adapter)
                .Set("textMesaje", Scene.Add<Text>("Top")).Set("textMesajeMijloc", Scene.Add<Text>("Middle"))
                .Set("infoPlayer", WithAnimator("InfoPlayer")).Set("infoPlayerMijloc", WithAnimator("InfoMiddle")).Set("infoMessage", WithAnimator("InfoMessage"))
                .Set("actionButtons", Enumerable.Range(0, 5).Select(i => WithAnimator("Action" + i)).ToArray())
                .Set("skeletons", Enumerable.Repeat(monster, 4).ToArray()).Set("locations", Goals.Points("Spot", Vector3.zero, 12))
                .Set("boy", new Sprite { name = "boy" }).Set("girl", new Sprite { name = "girl" })
                .Set("warriorIcon", new[] { Scene.Add<Image>("Icon1"), Scene.Add<Image>("Icon2") });
            // One inactive hint hand for each control the tutorial points at.
            foreach (string hand in new[] { "showHandJoystick", "showHandAttackButton", "showHandPotion", "showHandVartejMagic", "showHandZdruncinarea", "showHandExplosion" })
                tutorial.Set(hand, WithAnimator(hand));
        });
        return tutorial;
    }

    /// <summary>
    /// Returns whole lines; the tutorial texts are compared to them without splitting.
    /// </summary>
    static string[] Lines(string file) { return File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "Resources/Mesaje/ENG/" + file + ".txt")); }

    [Fact]
    public void J16_TheFirstTutorialTeachesMovingAttackingMonstersAndPotions()
    {
        STORYIntroAdapter tutorial = Tutorial("STORYIntro", out Level level);
        string[] lines = Lines("STORYIntro1");
        var top = (Text)tutorial.Get("textMesaje");
        var middle = (Text)tutorial.Get("textMesajeMijloc");
        // The intro dialogue runs before the tutorial and is linked to it through
        // storyInfoAdapter.
        var dialogue = Build.Scene(() =>
        {
            var d = Scene.Add<MesajeScriptSTORYIntro>("Dialogue");
            return d.Set("panel", Scene.Go("Panel", d.transform)).Set("mesajStanga", EngineLoop.Prefab("L", typeof(Animator))).Set("mesajDreapta", EngineLoop.Prefab("R"))
                .Set("secondCam", Scene.Go("DialogueCamera")).Set("readText", d.gameObject.AddComponent<ReadText>()).Set("adapterAttacks", level.Adapter)
                .Set("storyInfoAdapter", tutorial).Set("ObjectsToDeActivated", Enumerable.Range(0, 4).Select(i => Scene.Go("Hud" + i)).ToArray());
        });
        // The Text and ImageAvatar children are added to the templates the dialogue already holds.
        foreach (string part in new[] { "L", "R" })
        {
            GameObject template = (GameObject)dialogue.Get(part == "L" ? "mesajStanga" : "mesajDreapta");
            Scene.Go("Text", template.transform, typeof(Text));
            Scene.Go("ImageAvatar", template.transform, typeof(Image));
        }
        EngineLoop.Step(0.02f);
        Assert.StartsWith("Where am I?", GameObject.Find("Panel").GetComponentInChildren<Text>().text);
        // The intro level starts the player with five red potions.
        Assert.Equal(5, GameController.instance.countRedPotions);

        // Ending the dialogue starts the first step: top message, joystick hand and HUD.
        dialogue.ButtonNext();
        EngineLoop.Step(0.02f);
        Assert.Equal(lines[0], top.text);
        Assert.True(GameObject.Find("showHandJoystick") != null && GameObject.Find("Hud3") != null);
        // ReceivedPoin advances the tutorial; each Frames call below waits just past the next
        // step's delay.
        tutorial.ReceivedPoin();
        Scene.Frames(4.1f);
        Assert.Equal(lines[1], top.text);
        Scene.Frames(2.6f);
        Assert.Equal(lines[2], top.text);
        Scene.Frames(1f);
        Assert.NotNull(GameObject.Find("Action0"));

        // Five attack presses complete the attack step.
        for (int i = 0; i < 5; i++) level.Adapter.ButtonDown();
        Scene.Frames(3.6f);
        Assert.Equal(lines[3], middle.text);
        Scene.Frames(13f);
        // By then three monsters are alive; KillAll clears them so the next step can begin.
        Assert.Equal(3, Object.FindObjectsOfType<SkeletonController>().Length);
        Goals.KillAll();
        Scene.Frames(2f);
        tutorial.ReceivedPoin();
        Scene.Frames(1.1f);
        Assert.Equal(lines[4], middle.text);
        Assert.NotNull(GameObject.Find("showHandPotion"));

        // Using the potion button spends one of the five potions and completes the potion step.
        GameObject.Find("ButtonDeViata").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(4, GameController.instance.countRedPotions);
        Scene.Frames(2.1f);
        Assert.Equal(lines[6], middle.text);
        Scene.Frames(10f);
        // The final message is followed by the win panel.
        Assert.True(level.WinPanel.activeSelf);
    }

    [Fact]
    public void J16_TheSecondTutorialTeachesThreeSkillsThenTwoWavesWin()
    {
        STORYIntroAdapter tutorial = Tutorial("STORYIntro2", out Level level);
        string[] lines = Lines("STORYIntro22");
        var middle = (Text)tutorial.Get("textMesajeMijloc");
        EngineLoop.Step(0.02f);
        // Skipping the intro starts the skill lessons; Action3 is the first skill button revealed.
        tutorial.ContinueSkipButton();
        Scene.Frames(0.6f);
        Assert.Equal(lines[0], middle.text);
        Assert.NotNull(GameObject.Find("Action3"));

        // Each skill runs through its animation-event message, in the order Skill1, Skill2,
        // Skill0, each sent after the previous lesson has revealed the next button.
        level.Adapter.Attack1Play();
        level.Hero.SendMessage("Skill1");
        Scene.Frames(3.1f);
        Assert.Equal(lines[2], middle.text);
        Scene.Frames(6.1f);
        Assert.Equal(lines[3], middle.text);
        Scene.Frames(3.1f);
        Assert.NotNull(GameObject.Find("Action4"));

        level.Hero.SendMessage("Skill2");
        Scene.Frames(4.6f);
        Assert.Equal(lines[4], middle.text);
        Scene.Frames(2.6f);
        Assert.Equal(lines[5], middle.text);
        Scene.Frames(2.1f);
        Assert.NotNull(GameObject.Find("Action2"));

        level.Hero.SendMessage("Skill0");
        Scene.Frames(6.1f);
        Assert.Equal(lines[6], middle.text);
        Scene.Frames(6.6f);
        Assert.Equal(lines[7], middle.text);
        // Two waves of four monsters; KillAll returns how many it killed, so each wave must be
        // complete when it is called.
        Scene.Frames(17f);
        Assert.Equal(4, Goals.KillAll());
        Scene.Frames(17f);
        Assert.Equal(4, Goals.KillAll());
        Scene.Frames(10f);
        Assert.Equal(lines[9], middle.text);
        Scene.Frames(11f);
        Assert.True(level.WinPanel.activeSelf);
    }
}
