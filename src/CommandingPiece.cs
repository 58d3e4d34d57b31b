/*
 * Defines a commanding piece that moves up to two squares in any of eight directions and captures
 * only adjacent enemies. Its death sets the EXKing win condition for its colour.
 */
using UnityEngine;

public class CommandingPiece : ParentPion
{
    int range = 2;

    public override void OnDeath()
    {
        Board.SetWinCondition(scr_Board.EWinCondition.EXKing, IsWhite);
    }

    public override void OnSelect()
    {
        for (int dir = 0; dir < 8; dir++)
        {
            for (int r = 0; r < range; r++)
            {
                Vector2 newPos = Position + GetModify(dir, r);

                // A ray ends at the board edge, and the first occupied square also blocks it, so
                // pieces are never jumped.
                if (!Board.CheckCase(newPos)) break;

                GameObject go = Board.GetObject(newPos);

                if (go)
                {
                    ParentPion pion = go.GetComponent<ParentPion>();
                    // Capture is highlighted only on the first step (r == 0). A friendly piece, or
                    // an enemy two squares away, just blocks the ray.
                    if (pion && pion.IsWhite != IsWhite && r == 0) Board.AddCase(newPos, scr_Board.EColor.eRed);

                    break;
                }
                else if (r == 0) Board.AddCase(newPos, scr_Board.EColor.eOrangeIntense);
                else Board.AddCase(newPos, scr_Board.EColor.eOrangeLight);
            }
        }
    }
}
