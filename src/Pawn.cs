/*
 * Pawn piece. When selected, it paints its moves and captures and remembers a same-colour pawn
 * directly on one side of it. After a move of one or two squares the other way, it pulls that pawn
 * into the neighbouring square on that side. Reaching row 0 for white or 17 for black arms every
 * bomb of its colour.
 */
using UnityEngine;

public class Pawn : ParentPion
{
    #region Variables
    private Vector2 oldPos;
    /// <summary>
    /// Same-colour pawn found in directions[0] at the last selection; OnMoved moves it.
    /// </summary>
    private ParentPion frontPawn = null;
    private bool firstPlay = true;
    private int range = 2;
    #endregion

    #region PublicFunctions

    public override void OnMoved()
    {
        range = 1;

        if (frontPawn != null)
        {
            // True when the pawn moved one or two squares away from frontPawn's side. Example:
            // white at (3, 5) before and (3, 4) after gives oldPos = (3, 4) + (0, 1).
            if (oldPos == Position + GetModify(IsWhite ? 0 : 1, 0) || oldPos == Position + GetModify(IsWhite ? 0 : 1, 1))
            {
                Board.Action(Position + GetModify(IsWhite ? 0 : 1, 0), false, true, frontPawn, false);
            }
        }

        if (Position.y == (!IsWhite ? 17 : 0))
        {
            Bomb[] spies = FindObjectsOfType<Bomb>();

            for (int i = 0; i < spies.Length; i++)
            {
                if (spies[i].IsWhite == IsWhite)
                {
                    spies[i].isActived = true;
                }
            }
        }

        firstPlay = false;
    }

    public override void OnSelect()
    {
        oldPos = Position;
        // A friendly pawn in front seen by an earlier selection gives no extra range now.
        range = firstPlay ? 2 : 1;

        // directions[0] is the side where a friendly pawn becomes frontPawn, directions[1] the
        // side toward the row that arms bombs, then right and left.
        int[] directions = { IsWhite ? 0 : 1, !IsWhite ? 0 : 1, 2, 3 };

        bool pawnInFront = false;

        for (int i = 0; i < directions.Length; i++)
        {
            for (int j = 0; j < range; j++)
            {
                Vector2 pos = Position + GetModify(directions[i], j);

                if (!Board.CheckCase(pos)) { break; }

                GameObject result = Board.GetObject(pos);

                bool sideP = false;

                // GetModify with index -2 gives one step the other way, e.g. (-1, 0) for direction
                // 2, so sideP means a friendly pawn backs this one from the opposite side.
                Vector2 oppositePos = Position + GetModify(directions[i], -2);

                if (i > 0 && j < 1 && Board.CheckCase(oppositePos))
                {
                    GameObject opposite = Board.GetObject(oppositePos);

                    if (opposite)
                    {
                        ParentPion parent = opposite.GetComponent<ParentPion>();

                        if (parent && parent.IsWhite == IsWhite && parent.GetComponent<Pawn>() != null)
                        {
                            sideP = true;
                        }
                    }
                }

                if (result)
                {
                    ParentPion parent = result.GetComponent<ParentPion>();

                    if (parent)
                    {
                        if (parent.IsWhite != IsWhite)
                        {
                            // An adjacent enemy is capturable if it lies in directions[1], if it
                            // sits on a side square that Board.GetLastKill reports while
                            // Board.IsLastKilledCorP holds, or if sideP is set.
                            if (directions[i] == (!IsWhite ? 0 : 1) || (Board.GetLastKill(pos) && (directions[i] == 2 || directions[i] == 3) && Board.IsLastKilledCorP()) || sideP)
                            {
                                if (j < 1)
                                {
                                    Board.AddCase(pos, scr_Board.EColor.eRed);
                                    break;
                                }
                            }
                        }
                        else if(parent.IsWhite == IsWhite)
                        {
                            if(directions[i] == (IsWhite ? 0 : 1) && result.GetComponent<Pawn>() != null)
                            {
                                frontPawn = parent;

                                pawnInFront = true;

                                // Widens range to 2 for the directions still to come, which
                                // matters for directions[1] after the first play.
                                if(range != 3) { range = 2; }
                            }
                        }
                    }
                    break;
                }

                if ((directions[i] == (!IsWhite ? 0 : 1) || (Board.GetLastKill(pos) && (directions[i] == 2 || directions[i] == 3) && Board.IsLastKilledCorP()) || sideP) && j < 1)
                {
                    Board.AddCase(pos, scr_Board.EColor.eOrangeIntense);
                }
                else
                {
                    Board.AddCase(pos, scr_Board.EColor.eOrangeLight);
                }

                // After the first play, every direction except directions[1] stops after one
                // square.
                if (i != 1 && !firstPlay) { j = range; }
            }
        }

        if (!pawnInFront) { frontPawn = null; }
    }
    #endregion
}
