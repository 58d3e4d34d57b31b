/*
 * Marks the squares a jumper piece can reach when it is selected. Move looks one step along
 * direction indices 4 to 7, plus one extra index before the piece's first move, and colours empty
 * squares and enemy targets. If an allied jumper sits one step away in a jump direction and the
 * square beyond it is empty, Move calls itself in jump mode to mark that landing square, and in
 * check mode to chain further jumps from there.
 */
using UnityEngine;

public class JumperPiece : ParentPion
{
    const int range = 1;
    bool firstMoove = true;

    public override void OnMoved()
    {
        firstMoove = false;
    }

    public void Move(Vector2 positionMove, bool jump, int dir = 0, bool check = false)
    {
        int[] moveTab;
        // The jump directions depend on colour: 5 and 7 for white, 4 and 6 for black.
        int[] jumpTab = { IsWhite ? 5 : 4, IsWhite ? 7 : 6 };

        if (firstMoove && !jump && !check)
        {
            // The extra first-move index is 1 for white and 0 for black.
            int mod = (!IsWhite) ? 0 : 1;
            moveTab = new int[] { 4, 5, 6, 7, mod };
        }
        else if (!jump && !check)
            moveTab = new int[] { 4, 5, 6, 7 };
        else
            moveTab = jumpTab;

        for (int modifyI = 0; modifyI < moveTab.Length; modifyI++)
        {
            for (int i = 0; i < range; i++)
            {
                // Jump mode follows only the direction of the ally being jumped.
                if (jump && dir != moveTab[modifyI])
                    continue;

                Vector2 checkPos = positionMove + GetModify(moveTab[modifyI], i);

                if (jump)
                    Move(checkPos, false, 0, true);

                if (!Board.CheckCase(checkPos))
                    break;

                GameObject go = Board.GetObject(checkPos);

                if (go)
                {
                    ParentPion pion = go.GetComponent<ParentPion>();

                    if (!jump && pion && CheckDiagonale(moveTab[modifyI], Position))
                    {
                        // An enemy is marked red only in a jump direction, or when
                        // Board.GetLastKill(checkPos) and Board.IsLastKilledCorP() both hold.
                        if (!check
                                && pion.IsWhite != IsWhite
                                    && (moveTab[modifyI] == ((!IsWhite) ? 4 : 5) || moveTab[modifyI] == ((!IsWhite) ? 6 : 7)
                                        || (Board.GetLastKill(checkPos) && Board.IsLastKilledCorP())))
                        {
                            Board.AddCase(checkPos, scr_Board.EColor.eRed);
                        }
                        else if (pion.IsWhite == IsWhite && go.GetComponent<JumperPiece>() != null)
                        {
                            if (moveTab[modifyI] == jumpTab[0] || moveTab[modifyI] == jumpTab[1])
                            {
                                Vector2 checkOne = checkPos + GetModify(moveTab[modifyI], i);

                                if (Board.CheckCase(checkOne))
                                {
                                    GameObject goCheckOne = Board.GetObject(checkOne);

                                    if (goCheckOne == null)
                                        Move(checkPos, true, moveTab[modifyI]);
                                }
                            }
                        }
                    }

                    break;
                }

                // An empty square is marked intense orange on a normal search where CheckDiagonale
                // holds, and light orange otherwise, such as a jump landing; check mode marks
                // nothing.
                if (CheckDiagonale(moveTab[modifyI], Position) && !jump && !check)
                    Board.AddCase(checkPos, scr_Board.EColor.eOrangeIntense);
                else if (!check)
                    Board.AddCase(checkPos, scr_Board.EColor.eOrangeLight);
            }
        }
    }

    public override void OnSelect()
    {
        Move(Position, false);
    }
}
