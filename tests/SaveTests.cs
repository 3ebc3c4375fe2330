// Tests of the save job and the rules that it and the menu rest on.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveTests
{
    [Fact]
    public void SaveWritesTheRoundAndReadsItBack()
    {
        GameData.Players = 2;
        GameData.Scores = new[] { new PlayerData("Red", InputSetup.GetInputs("WSAD")) { Score = 2 }, new PlayerData("Blue", InputSetup.GetInputs("Arrows")) };
        GameData.RoundNo = 3;
        GameData.Damage = 40;
        GameData.GridSize = 12;
        GameData.Mode = GameData.GameMode.CatchFlag;
        // GetReady is expected to write the round; the fields are then cleared so the asserts can
        // only pass through the loaded data.
        GameData.GetReady();
        GameData.Scores = new PlayerData[2];
        GameData.RoundNo = GameData.GridSize = 0;
        GameData.Damage = 0;
        GameData.Mode = GameData.GameMode.Skirmish;

        // What LoadGameData returns is put back into GameData through Set.
        GameData.Set(SaveSystem.LoadGameData());

        // InputKeys[4] is WSAD's fire key, Q, and a player saved without a score reads back 0.
        Assert.Equal(("Red", 2, KeyCode.Q), (GameData.Scores[0].Color, GameData.Scores[0].Score, GameData.Scores[0].InputKeys[4]));
        Assert.Equal(("Blue", 0, KeyCode.LeftArrow), (GameData.Scores[1].Color, GameData.Scores[1].Score, GameData.Scores[1].InputKeys[0]));
        Assert.Equal((3, 40f, 12, GameData.GameMode.CatchFlag), (GameData.RoundNo, GameData.Damage, GameData.GridSize, GameData.Mode));
    }

    [Fact]
    public void LayoutsColoursAndModesFollowTheirNames()
    {
        // Each layout gives five keys in the order left, right, up, down, fire.
        Assert.Equal(new[] { KeyCode.A, KeyCode.D, KeyCode.W, KeyCode.S, KeyCode.Q }, InputSetup.GetInputs("WSAD"));
        Assert.Equal(new[] { KeyCode.J, KeyCode.L, KeyCode.I, KeyCode.K, KeyCode.U }, InputSetup.GetInputs("IKJL"));
        Assert.Equal(new[] { KeyCode.X, KeyCode.V, KeyCode.F, KeyCode.C, KeyCode.G }, InputSetup.GetInputs("FCXV"));
        Assert.Equal(new[] { KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.Period }, InputSetup.GetInputs("Arrows"));
        // Layout names match case-sensitively, so lower-case wsad gives null.
        Assert.Null(InputSetup.GetInputs("wsad"));
        Assert.Equal(new Color(0, 0, 1, 1), InputSetup.GetColor("Blue"));
        // Grey is expected to give white.
        Assert.Equal(new Color(1, 1, 1, 1), InputSetup.GetColor("Grey"));
        Assert.True(GameSetup.IsGameModeValid(GameData.GameMode.Skirmish));
        // Hunter is a GameMode yet not playable, and an out-of-range value such as 9 is refused
        // too.
        Assert.False(GameSetup.IsGameModeValid(GameData.GameMode.Hunter));
        Assert.False(GameSetup.IsGameModeValid((GameData.GameMode)9));
    }
}
