/*
 * Checks the win popup's score and ranking, the ranking popup's entries, and the rule that only
 * full-version scores count, by sending messages to the board and registering entries directly.
 */
using UnityEngine;
using Xunit;

public class RankingTests : Scene {
    /// <summary>
    /// Every entry gets 5 moves, so only the time and the type vary between them.
    /// </summary>
    static Ranking.Position Position(Board.Type type, float time) {
        Ranking.Position pos = new Ranking.Position();
        pos.type = type;
        pos.time = time;
        pos.moves = 5;
        return pos;
    }

    [Fact]
    public void WinShowsTheScoreAndRankingAndClosesToTheMenu() {
        // Three OnMove messages give the 3 moves, and the wait moves the game clock on by about 4
        // s before OnSolved.
        string output = Run("send Board OnMove", "send Board OnMove", "send Board OnMove", "wait 4", "send Board OnSolved");
        Assert.Equal("Solved in 4.1 s with 3 moves!", Text("Score"));
        Assert.Equal("1. 4.1 s, 3 moves", Text("00_label"));
        Assert.NotNull(GameObject.Find("Highlight"));
        Assert.Contains("Playing clip Win", output);

        Run("click WinnerClose");
        Assert.Null(GameObject.Find("WinnerPopup"));
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void RankingPopupIsEmptyThenShowsTheSavedEntriesFastestFirst() {
        Run("click RankingButton");
        Assert.NotNull(GameObject.Find("EmptyLabel"));
        Assert.Null(GameObject.Find("00_label"));

        // Register returns the entry's place, fastest first: 9 s takes place 0, then 3 s takes
        // place 0 ahead of it, and 12 s lands at 2 behind both.
        Assert.Equal(0, Ranking.Get().Register(Position(Board.Type.Colors, 9)));
        Assert.Equal(0, Ranking.Get().Register(Position(Board.Type.Colors, 3)));
        Assert.Equal(2, Ranking.Get().Register(Position(Board.Type.Colors, 12)));
        // The Symbols entry is absent from the labels checked below, which stop at three.
        Ranking.Get().Register(Position(Board.Type.Symbols, 1));
        Host.Load();
        Run("click RankingButton");
        Assert.Null(GameObject.Find("EmptyLabel"));
        Assert.Equal("1. 3.0 s, 5 moves", Text("00_label"));
        Assert.Equal("2. 9.0 s, 5 moves", Text("01_label"));
        Assert.Equal("3. 12.0 s, 5 moves", Text("02_label"));
        Assert.Null(GameObject.Find("03_label"));
    }

    [Fact]
    public void OnlyScoresOfTheFullGameCount() {
        Ranking.Get().Register(Position(Board.Type.Colors, 9));
        Assert.False(Ranking.Get().HasFullGameScore(Board.Type.Colors, Board.Amount.Few, Board.Size.Small));
        // The 9 s entry registered before this switch does not count for HasFullGameScore, while
        // the 8 s one after it does.
        App.Get().ChangeToFullVersion();
        Ranking.Get().Register(Position(Board.Type.Colors, 8));
        Assert.True(Ranking.Get().HasFullGameScore(Board.Type.Colors, Board.Amount.Few, Board.Size.Small));
        Assert.False(Ranking.Get().HasFullGameScore(Board.Type.Symbols, Board.Amount.Few, Board.Size.Small));
    }
}
