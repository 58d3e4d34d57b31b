using UnityEngine;
using Xunit;

// The engine stand-in is one static world: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public enum Piece { Pawn, Jumper, Knight, Prince, King, Queen, Rook, Salvo, Builder, Bomb, Flag, Neutralizer }

/// <summary>Plays through the example's own host: its scenes, its typed commands and its screen.</summary>
public static class Game
{
    public static scr_Board Board => Object.FindObjectOfType<scr_Board>();

    /// <summary>A new game from the menu; seed 1 puts the capitals at (4,12) and (26,3).</summary>
    public static scr_Board Start()
    {
        Shell.Start(1);
        Shell.Run("press QuickGame");
        return Board;
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Shell.Run(command);
    }

    public static string Cell(int x, int y) => Shell.Cell(x, y);

    public static GameObject At(int x, int y) => Board.Board[x, y];

    public static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>Puts a piece on an empty square with the scene's prefab, as scr_SpawnBoard does, and rebuilds the maps.</summary>
    public static ParentPion Place(Piece piece, bool white, int x, int y)
    {
        scr_Board board = Board;
        board.AddObject(board.GetComponent<scr_SpawnBoard>().PionPrefab[(int)piece + (white ? 0 : 12)], new Vector2(x, y), true);
        Host.RunStarts();
        board.SetUpMaps();
        return board.Board[x, y].GetComponent<ParentPion>();
    }
}
