using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests {
    [Fact]
    public void GetValueInRangeLerpsBetweenTheLevelHeights() {
        var c = new Constants();
        var range = new Vector3(2, 4, 8);
        Assert.Equal(3, c.GetValueInRange(range, 550), 3);
        Assert.Equal(6, c.GetValueInRange(range, 1500), 3);
        Assert.Equal(8, c.GetValueInRange(range, 2500), 3);
    }

    static PropSpec Spec(string name, float mandatoryHeight, Vector2 heightRange) {
        return new PropSpec { prop = new GameObject(name), mandatorySpawnHeight = mandatoryHeight, heightRange = heightRange, averageCountPerMinute = 1e9f };
    }

    [Fact]
    public void MandatorySpawnsComeOnceAtTheirHeight() {
        var specs = new PropSpecs { propSpecs = new List<PropSpec> { Spec("Moon", 30, new Vector2(-1, -1)), Spec("Cloud", -1, new Vector2(-1, -1)) } };
        Assert.Empty(specs.GetMandatorySpawns(20, new List<string>()));
        Assert.Equal("Moon", Assert.Single(specs.GetMandatorySpawns(40, new List<string>())).Name);
        Assert.Empty(specs.GetMandatorySpawns(40, new List<string> { "Moon" }));
    }

    [Fact]
    public void RandomSpawnsKeepToTheirHeightRangeAndPeriod() {
        var specs = new PropSpecs { propSpecs = new List<PropSpec> { Spec("Cloud", -1, new Vector2(10, 20)), Spec("Bird", -1, new Vector2(-1, -1)) } };
        var last = new Dictionary<string, float> { ["Cloud"] = Time.time - 1, ["Bird"] = Time.time };
        Assert.Empty(specs.GetRandomSpawns(25, 1, last));
        Assert.Equal("Cloud", Assert.Single(specs.GetRandomSpawns(15, 1, last)).Name);
    }

    [Fact]
    public void AIMovesReadAsButtonPresses() {
        var jump = new AIMove(AIMove.AIMoveType.JUMP, 0.1f);
        Assert.Equal(new bool?[] { false, true, false, null }, new[] { jump.ReadButtonPress(0.05f), jump.ReadButtonPress(0.05f), jump.ReadButtonPress(0.05f), jump.ReadButtonPress(0.05f) });
        var flip = new AIMove(AIMove.AIMoveType.FLIP);
        Assert.Equal(new bool?[] { true, false, null }, new[] { flip.ReadButtonPress(0.05f), flip.ReadButtonPress(0.05f), flip.ReadButtonPress(0.05f) });
    }

    [Fact]
    public void RegisterScoreKeepsTheHigherAsHighScore() {
        MainMenuController.highScore = 0;
        MainMenuController.RegisterScore(50);
        MainMenuController.RegisterScore(20);
        Assert.Equal(20, MainMenuController.lastScore);
        Assert.Equal(50, MainMenuController.highScore);
    }
}
