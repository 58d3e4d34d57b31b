/*
 * Defines a flag piece that moves only when a same-colour CommandingPiece is one or two steps away
 * in some direction. The move squares are then highlighted along that direction, and the flag's
 * death sets the EFlag win condition for its colour.
 */
using UnityEngine;

public class FlagPiece : ParentPion
{
    int range = 2;

    public override void OnDeath()
    {
        Board.SetWinCondition(scr_Board.EWinCondition.EFlag, IsWhite);
    }

    /// <summary>
    /// Marks a square light orange only if it is on the board and empty, so the flag never gets a
    /// capture target.
    /// </summary>
    void CheckIfFree(Vector2 pos)
    {
        if (!Board.CheckCase(pos)) return;

        GameObject go = Board.GetObject(pos);
        if (!go) Board.AddCase(pos, scr_Board.EColor.eOrangeLight);
    }

    public override void OnSelect()
    {
        for (int dir = 0; dir < 8; dir++)
        {
            for (int r = 0; r < range; r++)
            {
                Vector2 newPos = Position + GetModify(dir, r);

                if (!Board.CheckCase(newPos)) break;

                GameObject go = Board.GetObject(newPos);

                if (go)
                {
                    ParentPion pion = go.GetComponent<ParentPion>();
                    // Only an allied commander unlocks movement in this direction. Enemies and
                    // other pieces add no squares.
                    if (pion && pion.GetComponent<CommandingPiece>() && pion.IsWhite == IsWhite)
                    {
                        if (r == 0)
                        {
                            // With the commander adjacent, the checked squares are the offsets
                            // GetModify(dir, 0) and GetModify(dir, 1) taken from the commander's
                            // square.
                            for (int i = 0; i < 2; i++)
                            {
                                Vector2 forwardPos = newPos + GetModify(dir, i);
                                CheckIfFree(forwardPos);
                            }
                        }
                        else
                        {
                            // With the commander at the second step, only the first square between
                            // the flag and the commander is offered.
                            Vector2 forwardPos = Position + GetModify(dir, 0);
                            CheckIfFree(forwardPos);
                        }
                    }
                }
            }
        }
    }
}
