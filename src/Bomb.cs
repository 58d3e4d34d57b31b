/*
 * Bomb piece. When selected, it shows the empty squares it can reach along its four straight lines
 * and, once armed, the 5 by 5 square its blast covers. Its special action kills every piece in
 * that square, itself last, and a killed bomb respawns. Locate draws the square in preview mode
 * and clears it in kill mode.
 */
using UnityEngine;

public class Bomb : ParentPion
{
    /// <summary>
    /// Pawn.OnMoved sets this for every bomb of the pawn's colour when that pawn reaches its last
    /// row; nothing here clears it.
    /// </summary>
    [HideInInspector] public bool isActived = false;

    #region Variables
    private int range = 6;
    private int rangeExplosion = 5;
    #endregion

    #region PublicFunctions
    public override void OnSpecial()
    {
        Locate(true);
    }

    public override void OnDeath()
    {
        Respawn();
    }

    private void Locate(bool kill)
    {
        for (int i = 0; i < rangeExplosion; i++)
        {
            Vector2 pos = Position;

            // For i = 0..4, value is 1, 0, -1, -2, -3, and GetModify adds value + 1, so the x
            // offset runs +2 down to -2 and centres the square on the bomb; value2 does the same
            // for y.
            int value = (rangeExplosion / 2) - i - 1;
            pos += GetModify(2, value);

            for (int j = 0; j < rangeExplosion; j++)
            {
                Vector2 pos2 = pos;

                int value2 = (rangeExplosion / 2) - j - 1;
                pos2 += GetModify(0, value2);

                if (!Board.CheckCase(pos2)) { continue; }

                GameObject result = Board.GetObject(pos2);

                if (result)
                {
                    ParentPion parent = result.GetComponent<ParentPion>();

                    if (parent)
                    {
                        if (!kill)
                        {
                            Board.AddSpecialMap(pos2, scr_Board.EColor.eRed);
                        }
                        else if (pos2 != Position)
                        {
                            Board.Kill(pos2);
                        }
                    }
                }else if(!kill)
                {
                    Board.AddSpecialMap(pos2, scr_Board.EColor.eOrangeIntense);
                }
            }
        }
        if (kill) { Board.Kill(Position); }
    }

    public override void OnSelect()
    {
        Board.SpecialMap.gameObject.SetActive(false);

        if (isActived)
        {
            Board.AddCase(Position, scr_Board.EColor.eBlue);
            Locate(false);
        }

        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < range; j++)
            {
                Vector2 pos = Position + GetModify(i, j);

                if (!Board.CheckCase(pos)) { break; }

                GameObject result = Board.GetObject(pos);

                if (result) { break; }

                Board.AddCase(pos, scr_Board.EColor.eOrangeIntense);
            }
        }
    }
    #endregion
}
