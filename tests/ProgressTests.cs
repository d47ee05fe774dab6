using System.IO;
using UnityEngine;
using Xunit;

public class ProgressTests
{
    [Fact]
    public void J1_FirstStartWritesDefaultsAndAHandlersChangeSurvivesARestart()
    {
        Scene.Fresh();
        GameController gc = Scene.NewGameController();
        Assert.True(File.Exists(Path.Combine(Scene.DataPath, "GameData.dat")));
        Assert.Equal("", gc.player);
        Assert.Equal(0, gc.coins);

        Scene.Add<ShopFunctions>("Shop").Gold1();
        gc.player = "girl";
        gc.Save();

        Scene.Restart();
        GameController again = Scene.NewGameController();
        Assert.NotSame(gc, again);
        Assert.Equal(5000, again.coins);
        Assert.Equal("girl", again.player);
        Assert.True(again.STORYLevels[0]);
        Assert.False(again.STORYLevels[1]);
        Assert.Equal(25, again.swordsGroup.Length);

        Scene.Restart();
        File.WriteAllText(Path.Combine(Scene.DataPath, "GameData.dat"), "not a save");
        Assert.Equal(0, Scene.NewGameController().coins);
        Assert.Equal("not a save", File.ReadAllText(Path.Combine(Scene.DataPath, "GameData.dat.bak")));
    }
}
