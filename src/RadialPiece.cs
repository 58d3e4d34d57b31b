/*
 * On selection, scans 25 squares offset from the piece, marking enemy-held squares red and empty
 * ones intense orange; allied pieces and invalid squares are skipped and block nothing.
 */
using UnityEngine;

public class RadialPiece : ParentPion
{
    const int range = 7;

    public override void OnSelect()
    {
        for (int j = 0; j < range; j++)
        {
            Vector2 check = Position;

            // Row j sits at offset 2 - j on index 4 and holds 7 minus twice |3 - j| squares,
            // giving rows of 1, 3, 5, 7, 5, 3 and 1 squares.
            int modifyClamp = range / 2 - j - 1;
            int modifyClampAbs = Mathf.Abs(modifyClamp + 1);

            check += GetModify(4, modifyClamp);

            for (int i = range - modifyClampAbs * 2, p = 0; p < i; p++)
            {
                Vector2 pos = check;

                if (i != 1)
                {
                    // For example, the 7-square row uses index-5 offsets from 2 down to -4.
                    int modifyClamp2 = i / 2 - p - 1;
                    pos += GetModify(5, modifyClamp2);
                }

                if (!Board.CheckCase(pos))
                    continue;

                GameObject go = Board.GetObject(pos);

                if (go)
                {
                    ParentPion pion = go.GetComponent<ParentPion>();

                    if (pion && pion.IsWhite != IsWhite)
                    {
                        Board.AddCase(pos, scr_Board.EColor.eRed);
                    }
                }
                else
                    Board.AddCase(pos, scr_Board.EColor.eOrangeIntense);
            }
        }

        return;
    }
}
