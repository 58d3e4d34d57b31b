/*
 * Neutralizer piece. After every move and respawn it clears its colour's neutralized squares and
 * marks those on its eight lines, up to six away. When selected, it shows the empty squares it can
 * reach on the same lines.
 */
using UnityEngine;

public class Neutralizer : ParentPion
{
    #region Variables
    private int range = 6;
    #endregion

    #region PublicFunctions
    public override void OnDeath()
    {
        Respawn();
        Board.ResetNeutralized(IsWhite);
        Area(true);
    }
    public override void OnMoved() { Board.ResetNeutralized(IsWhite); Area(true); }

    private void Area(bool effect)
    {
        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < range; j++)
            {
                Vector2 pos = Position + GetModify(i, j);

                if (!Board.CheckCase(pos)) { break; }

                // With effect true, pieces do not stop the ray; only the board edge does.
                if (effect) { Board.SetNeutralized((int)pos.x, (int)pos.y, IsWhite); }
                else
                {
                    if (!Board.CheckCase(pos)) { break; }

                    GameObject result = Board.GetObject(pos);

                    if (result) { break; }

                    Board.AddCase(pos, scr_Board.EColor.eOrangeLight);
                }
            }
        }
    }

    public override void OnSelect()
    {
        Area(false);
    }
    #endregion
}
