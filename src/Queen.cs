/*
 * Queen piece. When selected, it paints the empty squares along its eight lines up to six away and
 * marks in red the first enemy on each line; any piece or other object ends the line.
 */
using UnityEngine;

public class Queen : ParentPion
{
    #region Variables
    private int range = 6;
    #endregion

    #region PublicFunctions
    public override void OnSelect()
    {
        for (int i = 0; i < 8; i++)
        {
            for (int j = 0; j < range; j++)
            {
                Vector2 pos = Position + GetModify(i, j);

                if (!Board.CheckCase(pos)) { break; }

                GameObject result = Board.GetObject(pos);

                if (result)
                {
                    ParentPion parent = result.GetComponent<ParentPion>();

                    if (parent)
                    {
                        if(parent.IsWhite != IsWhite) { Board.AddCase(pos, scr_Board.EColor.eRed); }
                    }
                    break;
                }

                Board.AddCase(pos, scr_Board.EColor.eOrangeIntense);
            }
        }
    }
    #endregion
}
