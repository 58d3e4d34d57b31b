/*
 * Each test starts a fresh game through Game.Start or Shell.Start, feeds typed commands, and
 * checks printed cells, the board array and which UI objects are shown. A cell string is the piece
 * glyph, upper case for white and lower case for black, followed by the mark glyph taken from the
 * prefab names in Scenes. The pair "click 25 1", "click 25 2" moves a black piece so that white
 * plays again. Place adds pieces outside the turn order.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

/// <summary>One short test a job of ../shared/JOBS.md, played from the menu as the example plays it.</summary>
public class JobTests
{
    /// <summary>
    /// A menu press asks for a scene load that happens at the end of that frame; the menu objects
    /// are then destroyed, so only the board scene is found.
    /// </summary>
    [Fact]
    public void Job01_MenuButtonsOpenTheBoardScene()
    {
        Shell.Start(1);
        Assert.True(Shown("Absolute") && Shown("QuickGame"));
        Shell.Run("press Absolute");
        Assert.NotNull(Board);
        Assert.False(Shown("QuickGame"));

        Shell.Start(1);
        Shell.Run("press QuickGame");
        Assert.NotNull(Board);
    }

    [Fact]
    public void Job02_SetUpPlacesPiecesBasesMountainsAndMaps()
    {
        scr_Board board = Start();
        ParentPion[] pieces = Object.FindObjectsOfType<ParentPion>();
        Assert.Equal(64, pieces.Count(p => p.IsWhite));
        Assert.Equal(64, pieces.Count(p => !p.IsWhite));
        // Flags and Neutralizers are left out; every other white piece at (x, y) needs a black
        // piece of the same type at (27 - x, 17 - y).
        foreach (ParentPion white in pieces.Where(p => p.IsWhite && !(p is FlagPiece) && !(p is Neutralizer)))
        {
            ParentPion twin = At(27 - (int)white.Position.x, 17 - (int)white.Position.y).GetComponent<ParentPion>();
            Assert.Equal(white.GetType(), twin.GetType());
            Assert.False(twin.IsWhite);
        }
        Assert.Equal("gz", Cell(13, 2)[0].ToString() + Cell(14, 2)[0]);
        // One white piece of each prefab type, read in prefab order: P at (2,16), J at (9,15), N
        // at (9,16), F at (10,16), K at (10,15), Q at (11,15), and so on to Z at (14,15).
        Assert.Equal("PJNFKQRSDBGZ", string.Concat(new[] { 2, 9, 9, 10, 10, 11, 11, 11, 11, 12, 13, 14 }.Select((x, i) => Cell(x, new[] { 16, 15, 16, 16, 15, 15, 14, 13, 11, 15, 15, 15 }[i])[0])));

        Assert.Equal(12, board.Bases.Count);
        // Bases 0 to 5 are white and 6 to 11 their mirrors, so each side has exactly one capital;
        // with seed 1 they are base 1 at (4,12) and base 6 at (26,3).
        int[] capitals = Enumerable.Range(0, 12).Where(i => board.Bases[i].sprite.GetComponent<ParentBase>().eType == ParentBase.ETypeBase.Yankee).ToArray();
        Assert.Equal(2, capitals.Length);
        Assert.InRange(capitals[0], 0, 4);
        Assert.InRange(capitals[1], 6, 10);

        // (19,9) mirrors (8,8): 27 - 8 = 19 and 17 - 8 = 9.
        Assert.Equal("# ", Cell(8, 8));
        Assert.Equal("# ", Cell(19, 9));
        // A holder's first child is its layer, and a filled map has marks under that layer even
        // while it is hidden.
        foreach (string map in new[] { "CommandMapWhite", "CommandMapBlack", "VictoryMapWhite", "VictoryMapBlack" })
            Assert.True(GameObject.FindWithTag(map).transform.GetChild(0).childCount > 0, map);
        Assert.True(Shown("TurnWhite"));
        Assert.False(Shown("TurnBlack"));
    }

    [Fact]
    public void Job03_CameraLetterboxesToSixteenByNine()
    {
        Start();
        // 1200 / 800 = 1.5, and 1.5 / (16 / 9) = 0.84375 of the height is used, leaving (1 -
        // 0.84375) / 2 = 0.078125 below and above.
        Assert.Equal(new Rect(0, 0.078125f, 1, 0.84375f), Object.FindObjectOfType<Camera>().rect);
    }

    [Fact]
    public void Job04_EachPieceFillsOneCell()
    {
        Start();
        // 40×40 pixels is one screen cell: 1200 / 30 by 800 / 20.
        Assert.All(Object.FindObjectsOfType<scr_Sprites>(), s => Assert.Equal(new Vector2(40, 40), s.GetComponent<RectTransform>().sizeDelta));
    }

    [Fact]
    public void Job05_SelectionMarksAlertsAndDeselects()
    {
        scr_Board board = Start();
        Image pawn = At(2, 16).GetComponent<Image>();

        // (25,1) holds a black piece, so on white's turn the click selects and marks nothing.
        Run("click 25 1");
        Assert.Null(board.Selected);
        Assert.Equal("  ", Cell(25, 0));

        // Selecting the pawn at (2,16) recolours it, marks (2,15) with a dot and shows Alert;
        // clicking a far empty square undoes all three.
        Run("click 2 16");
        Assert.Equal(Data.Instance.whiteSelected, pawn.color);
        Assert.Equal(" .", Cell(2, 15));
        Assert.True(Shown("Alert"));

        Run("click 0 0");
        Assert.Null(board.Selected);
        Assert.Equal(Data.Instance.white, pawn.color);
        Assert.Equal("  ", Cell(2, 15));
        Assert.False(Shown("Alert"));

        Run("click 12 14");
        Assert.IsType<Rook>(board.Selected);
        Assert.False(Shown("Alert"));
    }

    [Fact]
    public void Job06_CaptureMovesPassesTheTurnAndRecomputesCommand()
    {
        Start();
        // From (13,9) the queen marks the empty (13,8) with + and the black pawn at (13,7) with x;
        // the capture deactivates the pawn, hands the turn to black and puts (13,7) in white's
        // command map.
        ParentPion queen = Place(Piece.Queen, true, 13, 9);
        ParentPion victim = Place(Piece.Pawn, false, 13, 7);

        Run("click 13 9");
        Assert.Equal(" +", Cell(13, 8));
        Assert.Equal("px", Cell(13, 7));
        Run("click 13 7");
        Assert.Same(queen.gameObject, At(13, 7));
        Assert.False(victim.gameObject.activeSelf);
        Assert.True(Shown("TurnBlack"));
        Assert.False(Shown("TurnWhite"));

        Run("hover ShowCommandWhite");
        Assert.Equal("Qc", Cell(13, 7));
    }

    [Fact]
    public void Job07_PawnMovesWithTheFollowerAndCapturesAhead()
    {
        Start();
        Place(Piece.Pawn, true, 10, 9);
        ParentPion follower = Place(Piece.Pawn, true, 10, 10);
        ParentPion black = Place(Piece.Pawn, false, 10, 7);

        // Moving the pawn one square forward pulls the pawn behind it from (10,10) to (10,9).
        Run("click 10 9");
        Assert.Equal(" +", Cell(10, 8));
        Assert.Equal("p ", Cell(10, 7));
        Run("click 10 8");
        Assert.Equal("P ", Cell(10, 8));
        Assert.Same(follower.gameObject, At(10, 9));

        // After black's move the pawn marks the black pawn straight ahead at (10,7) with x and
        // takes it.
        Run("click 25 1", "click 25 2", "click 10 8");
        Assert.Equal("px", Cell(10, 7));
        Run("click 10 7");
        Assert.False(black.gameObject.activeSelf);
        Assert.Equal("P ", Cell(10, 7));

        Run("click 10 5", "click 11 6", "click 10 7");
        Assert.Equal(" .", Cell(10, 5));
        Run("click 2 10", "click 10 8", "click 10 9", "click 25 2", "click 26 2", "click 10 7");
        Assert.Equal(new[] { " +", "  " }, new[] { Cell(10, 6), Cell(10, 5) });

        // Leaving the capital (4,12), the pawn's follower takes its place.
        scr_Board board = Start();
        Place(Piece.Pawn, true, 4, 12);
        follower = Place(Piece.Pawn, true, 4, 13);
        Run("click 4 12", "click 4 11");
        Assert.Same(follower.gameObject, At(4, 12));
        Assert.True(Shown("TurnBlack"));
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), board.Bases.Find(b => b.pos == new Vector2(4, 12)).sprite.GetComponent<Image>().color);
    }

    [Fact]
    public void Job08_JumperStepsDiagonallyAndJumpsAnAlly()
    {
        Start();
        Place(Piece.Jumper, true, 13, 9);
        Place(Piece.Jumper, true, 14, 8);

        // From (13,9) the jumper marks the diagonal steps, the square ahead (13,8) and (15,7),
        // behind its ally at (14,8).
        Run("click 13 9");
        Assert.All(new[] { Cell(12, 8), Cell(12, 10), Cell(14, 10), Cell(13, 8), Cell(15, 7) }, c => Assert.NotEqual(' ', c[1]));
        // After the jump to (15,7) and a black move, it marks (14,6) but not (15,6).
        Run("click 15 7", "click 25 1", "click 25 2", "click 15 7");
        Assert.NotEqual(' ', Cell(14, 6)[1]);
        Assert.Equal("  ", Cell(15, 6));
    }

    [Fact]
    public void Job09_KnightWithTwoLinesOffersThemAndJumpsTheChosenOne()
    {
        scr_Board board = Start();
        // The knights form a horizontal line (12 to 14, 9) and a vertical line (13, 8 to 10)
        // through (13,9), so two lines are complete and input pauses for a choice.
        ParentPion[] knights = new[] { (13, 9), (12, 9), (14, 9), (13, 8), (13, 10) }.Select(p => Place(Piece.Knight, true, p.Item1, p.Item2)).ToArray();

        Run("click 13 9");
        Assert.True(board.pauseInput);
        Assert.True(Shown("Horizontal") && Shown("Vertical"));
        Assert.False(Shown("DiagonalAscendant") || Shown("DiagonalDescendant"));

        Run("press Horizontal");
        Assert.False(board.pauseInput || Shown("Horizontal") || Shown("Vertical"));
        Assert.Equal(" .", Cell(14, 7));
        // With Horizontal chosen, that line moves by (+1, -2): (13,9) to (14,7), (12,9) to (13,7),
        // (14,9) to (15,7); the knight at (13,8) stays.
        Run("click 14 7");
        Assert.Same(knights[0].gameObject, At(14, 7));
        Assert.Same(knights[1].gameObject, At(13, 7));
        Assert.Same(knights[2].gameObject, At(15, 7));
        Assert.Same(knights[3].gameObject, At(13, 8));
    }

    [Fact]
    public void Job10_FormationMenuMarksShiftsAndMovesTheGroup()
    {
        scr_Board board = Start();
        Run("click 14 16");
        Assert.True(Shown("Formation"));
        Run("press Cross");
        Assert.False(Shown("Formation"));
        Assert.Null(board.Selected);

        // CompanyH marks the three formation pieces centred on (14,16) with ~ and shows the
        // direction buttons.
        Run("click 14 16", "press CompanyH");
        Assert.False(Shown("Formation"));
        Assert.Equal(new[] { "F~", "F~", "F~" }, new[] { Cell(13, 16), Cell(14, 16), Cell(15, 16) });
        Assert.Equal(" +", Cell(14, 17));
        Assert.True(Shown("Right"));

        // Right shifts the marks one square: (13,16) loses its mark and (16,16) gains one.
        Run("press Right");
        Assert.Equal(new[] { "F ", "F~", "F~", "F~" }, new[] { Cell(13, 16), Cell(14, 16), Cell(15, 16), Cell(16, 16) });
        // Clicking (14,17) moves the marked group down a row, empties (16,16), closes the
        // direction buttons and passes the turn.
        Run("click 14 17");
        Assert.Equal(new[] { "F ", "F ", "F " }, new[] { Cell(14, 17), Cell(15, 17), Cell(16, 17) });
        Assert.Null(At(16, 16));
        Assert.False(Shown("Right") || Shown("Up"));
        Assert.True(Shown("TurnBlack"));
    }

    [Fact]
    public void Job11_KingStepsAndCapturesBesideIt()
    {
        Start();
        Run("click 10 15");
        Assert.Equal(" +", Cell(11, 16));
        Assert.Equal(" .", Cell(12, 17));
        Run("click 10 15");

        // With an enemy on (11,16) that square gets x, and the dot beyond it at (12,17) is gone.
        ParentPion victim = Place(Piece.Pawn, false, 11, 16);
        Run("click 10 15");
        Assert.Equal("px", Cell(11, 16));
        Assert.Equal("  ", Cell(12, 17));
        Run("click 11 16");
        Assert.False(victim.gameObject.activeSelf);
        Assert.Equal("K ", Cell(11, 16));
    }

    [Fact]
    public void Job12_QueenSlidesAndCaptures()
    {
        Start();
        ParentPion victim = Place(Piece.Pawn, false, 11, 17);
        // From (11,15) the queen marks the empty (11,16) with + and the black pawn at (11,17) with
        // x, then takes it.
        Run("click 11 15");
        Assert.Equal(" +", Cell(11, 16));
        Assert.Equal("px", Cell(11, 17));
        Run("click 11 17");
        Assert.False(victim.gameObject.activeSelf);
        Assert.Equal("Q ", Cell(11, 17));
    }

    [Fact]
    public void Job13_BuilderReachesItsDiamondOverPieces()
    {
        Start();
        ParentPion victim = Place(Piece.Pawn, false, 12, 8);
        // (12,8) and (10,8) are both four steps from (11,11) counting |dx| + |dy| and get marks
        // though pieces stand between; (11,8), three steps away, gets none.
        Run("click 11 11");
        Assert.Equal("px", Cell(12, 8));
        Assert.Equal(" +", Cell(10, 8));
        Assert.Equal("J ", Cell(10, 12));
        Assert.Equal("  ", Cell(11, 8));
        Run("click 12 8");
        Assert.False(victim.gameObject.activeSelf);
        Assert.Equal("D ", Cell(12, 8));
    }

    [Fact]
    public void Job14_RookWithBothLinesOffersThemAndMovesTheChosenOne()
    {
        scr_Board board = Start();
        ParentPion[] rooks = new[] { (13, 9), (13, 10), (13, 8), (12, 9), (14, 9) }.Select(p => Place(Piece.Rook, true, p.Item1, p.Item2)).ToArray();

        Run("click 13 9");
        Assert.True(board.pauseInput);
        Assert.True(Shown("Horizontal") && Shown("Vertical"));
        Assert.False(Shown("DiagonalAscendant") || Shown("DiagonalDescendant"));

        // Vertical moves the line (13, 8 to 10) two squares up: (13,9) to (13,7), (13,10) to
        // (13,8), (13,8) to (13,6); the rook at (12,9) stays.
        Run("press Vertical", "click 13 7");
        Assert.Same(rooks[0].gameObject, At(13, 7));
        Assert.Same(rooks[1].gameObject, At(13, 8));
        Assert.Same(rooks[2].gameObject, At(13, 6));
        Assert.Same(rooks[3].gameObject, At(12, 9));
    }

    [Fact]
    public void Job15_SalvoShowsItsTargetsFiresAndGroupMoves()
    {
        scr_Board board = Start();
        // The first click marks the salvo itself with $, the second shows its target * at (11,12);
        // firing clears (10,12), (11,12) and (12,12) and passes the turn with the salvo unmoved.
        Run("click 12 13");
        Assert.Equal("S$", Cell(12, 13));
        Run("click 12 13");
        Assert.Equal("J*", Cell(11, 12));
        Run("click 11 12");
        Assert.Null(At(10, 12));
        Assert.Null(At(11, 12));
        Assert.Null(At(12, 12));
        Assert.False(board.TurnWhite);
        Assert.True(Shown("TurnBlack") && !Shown("TurnWhite"));

        Run("click 25 1", "click 25 2");
        ParentPion[] group = new[] { (13, 9), (12, 9), (14, 9) }.Select(p => Place(Piece.Salvo, true, p.Item1, p.Item2)).ToArray();
        // The three salvos in a row move together by (+1, +1).
        Run("click 13 9", "click 14 10");
        Assert.Same(group[0].gameObject, At(14, 10));
        Assert.Same(group[1].gameObject, At(13, 10));
        Assert.Same(group[2].gameObject, At(15, 10));
    }

    [Fact]
    public void Job16_ArmedBombPreviewsAndBlastsItsSquare()
    {
        Start();
        Place(Piece.Pawn, true, 0, 1);
        Run("click 12 15");
        Assert.Equal("B ", Cell(12, 15));

        // The bomb shows no @ when first selected; after a white pawn move and a black move it
        // does, and keeps it after another piece is picked.
        Run("click 12 15", "click 0 1", "click 0 0", "click 25 1", "click 25 2", "click 12 15");
        Assert.Equal("B@", Cell(12, 15));
        Run("click 3 10", "click 12 15");
        Assert.Equal("B@", Cell(12, 15));
        // Hovering the @ shows the Special map: x on the white king at (10,15) and + at (11,16).
        Run("hover 12 15");
        Assert.Equal("Kx", Cell(10, 15));
        Assert.Equal(" +", Cell(11, 16));

        // Firing empties the 5×5 block from (10,13) to (14,17) around the bomb and passes the
        // turn.
        Run("click 12 15");
        for (int x = 10; x <= 14; x++)
            for (int y = 13; y <= 17; y++)
                Assert.Null(At(x, y));
        Assert.IsType<Neutralizer>(At(0, 17).GetComponent<ParentPion>());
        Assert.IsType<Bomb>(At(27, 17).GetComponent<ParentPion>());
        Assert.True(Shown("TurnBlack") && !Shown("TurnWhite"));
    }

    [Fact]
    public void Job17_FlagMovesOnlyBesideItsKing()
    {
        Start();
        ParentPion flag = Place(Piece.Flag, true, 13, 9);
        Run("click 13 9");
        Assert.Equal("  ", Cell(13, 8));
        Run("click 13 9");

        // With a king at (13,7) the flag may step to (13,8) beside it, but not to (13,10).
        Place(Piece.King, true, 13, 7);
        Run("click 13 9");
        Assert.Equal(" .", Cell(13, 8));
        Assert.Equal("  ", Cell(13, 10));
        Run("click 13 8");
        Assert.Same(flag.gameObject, At(13, 8));
    }

    [Fact]
    public void Job18_NeutralizerMovesAndItsZoneDisarmsEnemies()
    {
        Start();
        Place(Piece.Queen, true, 14, 8);
        Place(Piece.Pawn, false, 13, 7);
        Run("click 14 8");
        Assert.True(Shown("Alert"));
        Assert.Equal("p ", Cell(13, 7));

        Run("click 14 8");
        ParentPion neutralizer = Place(Piece.Neutralizer, true, 3, 10);
        Run("click 3 10");
        Assert.Equal(" .", Cell(3, 9));
        Run("click 3 9", "hover ShowVictoryWhite");
        Assert.Same(neutralizer.gameObject, At(3, 9));
        Assert.Equal(" v", Cell(3, 3));
    }

    [Fact]
    public void Job19_CapturedNeutralizerRespawnsAtItsCorner()
    {
        Start();
        // The builder takes the black neutralizer at (12,8), which comes back active at (0,0)
        // instead of staying hidden as other captured pieces do.
        ParentPion neutralizer = Place(Piece.Neutralizer, false, 12, 8);
        Run("click 11 11", "click 12 8");
        Assert.Equal("D ", Cell(12, 8));
        Assert.Same(neutralizer.gameObject, At(0, 0));
        Assert.True(neutralizer.gameObject.activeSelf);
        Assert.True(Shown("TurnBlack"));
    }

    [Fact]
    public void Job20_BasesDarkenLightenAndTheCapitalCounts()
    {
        scr_Board board = Start();
        Image baseImage = board.Bases[2].sprite.GetComponent<Image>();
        // Base 2 is the white base at (7,14): a piece moving onto it turns it grey 0.5, and moving
        // off after a black move gives 0.8.
        Run("click 7 16", "click 7 14");
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), baseImage.color);
        Run("click 25 1", "click 25 2", "click 7 14", "click 7 13");
        Assert.Equal(new Color(0.8f, 0.8f, 0.8f), baseImage.color);

        Place(Piece.Queen, true, 5, 11);
        ParentPion flag = Place(Piece.Flag, true, 13, 9);
        Place(Piece.Queen, false, 13, 7);
        Place(Piece.Bomb, false, 4, 11);
        // Black's queen takes the white flag, yet the game does not end.
        Run("click 4 11", "click 4 12", "click 5 11", "click 4 12", "click 13 7", "click 13 9");
        Assert.False(flag.gameObject.activeSelf);
        Assert.False(Shown("BlackWins"));
    }

    [Fact]
    public void Job21_BothKingsTakenWinAndClicksThenDoNothing()
    {
        scr_Board board = Start();
        Place(Piece.King, true, 13, 9);
        Place(Piece.King, true, 13, 11);
        Place(Piece.Queen, false, 13, 7);
        // Each round white makes a pawn move and the black queen takes one placed king; BlackWins
        // appears only after the second.
        Run("click 2 16", "click 2 15", "click 13 7", "click 13 9");
        Assert.False(Shown("BlackWins"));
        Run("click 3 16", "click 3 15", "click 13 9", "click 13 11");
        Assert.True(Shown("BlackWins"));
        Assert.False(Shown("WhiteWins"));

        // Once the game is won, clicking a white pawn selects and marks nothing.
        Run("click 4 16");
        Assert.Null(board.Selected);
        Assert.Equal("  ", Cell(4, 15));
    }

    [Fact]
    public void Job22_LegendsShowAndHideTheirMaps()
    {
        Start();
        // Hovering another legend sends leave to the previous one, so one map shows at a time;
        // hovering an unmarked square leaves nothing hovered and hides the map.
        Run("hover ShowCommandWhite");
        Assert.Equal("Kc", Cell(10, 15));
        // (17,2) mirrors the white king at (10,15): 27 - 10 = 17 and 17 - 15 = 2.
        Run("hover ShowCommandBlack");
        Assert.Equal("K ", Cell(10, 15));
        Assert.Equal("kc", Cell(17, 2));
        Run("hover ShowVictoryWhite");
        Assert.Equal("Rv", Cell(14, 14));
        Run("hover 3 10");
        Assert.Equal("R ", Cell(14, 14));
    }

    [Fact]
    public void Job23_EscapeReturnsToTheMenuAndASecondGamePlaysTheSame()
    {
        Start();
        // Escape loads the menu scene at the end of that frame, destroying the board.
        Run("click 14 16", "press CompanyH", "key escape");
        Assert.True(Shown("QuickGame"));
        Assert.Null(Board);

        Run("press QuickGame");
        // The second board scene is built fresh, so the direction buttons start hidden and the
        // formation flow works as before.
        Assert.False(Shown("Right") || Shown("Up"));
        Run("click 14 16", "press CompanyH");
        Assert.True(Shown("Right"));
        Run("press Right", "click 14 17");
        Assert.Equal("F ", Cell(16, 17));
        Assert.False(Shown("Right"));
    }
}
