/*
 * Tests of the game's rules through a static helper. Every test calls Start first, places pieces
 * with Place and feeds text commands such as "click x y" and "press Name" to Run. It then checks
 * the two-character cell strings from Cell, the names reported by Shown, or board fields.
 */
using UnityEngine;
using Xunit;
using static Game;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void EachRulerNumberBeginsOverItsSquaresPiece()
    {
        Start();
        string[] lines = Shell.Print().Split('\n');
        for (int x = 0; x < 28; x++)
        {
            Assert.StartsWith(x.ToString(), lines[0].Substring(5 + 2 * x));
            Assert.Equal(Cell(x, 16)[0], lines[18][5 + 2 * x]);
        }
    }

    [Fact]
    public void AnUncommandedPieceMovesLightlyAndCannotCapture()
    {
        Start();
        Place(Piece.Pawn, false, 2, 15);
        // The expected outcome is an alert, the pawn kept on its square, and the neighbouring
        // square given only the "." mark, not a capture.
        Run("click 2 16");
        Assert.True(Shown("Alert"));
        Assert.Equal("p ", Cell(2, 15));
        Assert.Equal(" .", Cell(1, 16));
    }

    [Fact]
    public void ARookAloneSlidesToAFriendAndCapturesAnEnemy()
    {
        Start();
        Place(Piece.Rook, true, 10, 9);
        Place(Piece.Pawn, false, 10, 6);
        Run("click 10 9");
        // The "+" marks run toward the enemy pawn, which gets "x". The other way they stop before
        // the piece at 10,12. The next assert checks that nothing beyond the pawn is marked.
        Assert.Equal(new[] { " +", " +", "px", " +", " +", "J " }, new[] { Cell(10, 8), Cell(10, 7), Cell(10, 6), Cell(10, 10), Cell(10, 11), Cell(10, 12) });
        Assert.Equal("j ", Cell(10, 5));
    }

    [Fact]
    public void AKnightLineJumpsWithoutTheMenuAndTheDescendingChoiceIsOffered()
    {
        scr_Board board = Start();
        Place(Piece.Knight, true, 12, 9);
        Place(Piece.Knight, true, 13, 9);
        Place(Piece.Knight, true, 14, 9);
        Run("click 13 9");
        // Clicking the middle of three adjacent knights must not pause input for a menu.
        Assert.False(board.pauseInput);
        Run("click 14 7");
        Assert.Equal(new[] { "N ", "N ", "N " }, new[] { Cell(13, 7), Cell(14, 7), Cell(15, 7) });

        // This pair of clicks recurs between one side's moves and its next moves in later tests
        // too.
        Run("click 25 1", "click 25 2");
        // The five knights make lines only on the descending diagonal and the vertical, so just
        // those two choices are expected.
        foreach ((int x, int y) in new[] { (20, 12), (21, 13), (19, 11), (20, 13), (20, 11) })
            Place(Piece.Knight, true, x, y);
        Run("click 20 12");
        Assert.True(Shown("DiagonalDescendant") && Shown("Vertical"));
        Assert.False(Shown("Horizontal") || Shown("DiagonalAscendant"));
        Run("press DiagonalDescendant");
        Assert.NotEqual(' ', Cell(21, 10)[1]);
    }

    [Fact]
    public void AKnightLineIsNotOfferedAJumpThatAMemberCannotMake()
    {
        Start();
        foreach (int x in new[] { 5, 6, 7, 25, 26, 27 })
            Place(Piece.Knight, true, x, 10);
        Place(Piece.Pawn, true, 9, 11);
        Run("click 6 10");
        // The pawn at 9,11 blocks one member's jump, so 8,11 stays unmarked while 4,11 and 7,12
        // are offered.
        Assert.Equal(new[] { "  ", " +", " +" }, new[] { Cell(8, 11), Cell(4, 11), Cell(7, 12) });
        Run("click 6 10", "click 26 10");
        // Columns run 0 to 27, so this line sits at the right edge.
        Assert.Equal(new[] { "  ", " ." }, new[] { Cell(27, 12), Cell(25, 12) });
    }

    [Fact]
    public void AnUncommandedPrinceMovesAloneAndATemplateMustCoverIt()
    {
        Start();
        Place(Piece.Prince, true, 3, 10);
        Place(Piece.Pawn, false, 2, 10);
        Run("click 3 10");
        Assert.False(Shown("Formation"));
        Assert.Equal(new[] { "p ", "  " }, new[] { Cell(2, 10), Cell(1, 10) });
        Run("click 3 9");
        Assert.Equal("F ", Cell(3, 9));

        Run("click 25 1", "click 25 2", "click 14 16", "press CompanyH", "press Up");
        Assert.Equal(new[] { "F~", "Z ", " +" }, new[] { Cell(14, 16), Cell(14, 15), Cell(14, 17) });
        Run("click 14 17");
        // The template covers the three squares 13 to 15 of row 17 and empties 14,16.
        Assert.Equal(new[] { "F ", "F ", "F ", "  " }, new[] { Cell(13, 17), Cell(14, 17), Cell(15, 17), Cell(14, 16) });
        Assert.True(Shown("TurnBlack"));
    }

    [Fact]
    public void StaleSalvoTargetsOnlyDeselect()
    {
        scr_Board board = Start();
        // None of these clicks changes the board or the turn, and the last one leaves nothing
        // selected.
        Run("click 12 13", "click 12 13", "click 2 10", "click 2 16", "click 11 12");
        Assert.Null(board.Selected);
        Assert.Equal("J ", Cell(11, 12));
        Assert.True(board.TurnWhite);
    }

    [Fact]
    public void ARespawnWithBothCornersTakenRemovesThePiece()
    {
        Start();
        // Both row-0 corners are taken before the queen captures the bomb.
        Place(Piece.Pawn, true, 0, 0);
        Place(Piece.Pawn, true, 27, 0);
        ParentPion bomb = Place(Piece.Bomb, false, 13, 8);
        Place(Piece.Queen, true, 13, 10);
        Run("click 13 10", "click 13 8");
        Assert.False(bomb.gameObject.activeSelf);
        Assert.Equal("Q ", Cell(13, 8));
        Assert.True(Shown("TurnBlack"));
    }

    [Fact]
    public void ATakenFlagWinsOnceItsSideLeftTheCapital()
    {
        Start();
        Place(Piece.Queen, true, 5, 11);
        ParentPion flag = Place(Piece.Flag, true, 13, 9);
        Place(Piece.Queen, false, 13, 7);
        // The queen leaves and then returns across a turn, so the later flag capture counts as a
        // win.
        Run("click 5 11", "click 4 12", "click 25 1", "click 25 2", "click 4 12", "click 5 11");
        Assert.Equal("Y ", Cell(4, 12));
        Run("click 13 7", "click 13 9");
        Assert.False(flag.gameObject.activeSelf);
        Assert.True(Shown("BlackWins"));
    }
}
