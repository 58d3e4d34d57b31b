/*
 * Knight piece that may move together with two same-colour knights on opposite sides of it.
 * OnSelect stores lastPosition and calls GetFormation, which adds one pair or pauses input so the
 * player picks a line through SetFormation; either way diffPos is built and SetMove runs. SetMove
 * calls GetKnight once with attacks for the first jump, then again from each landing to paint a
 * repeat jump. OnMoved shifts the other members by the same offset.
 */
using System.Collections.Generic;
using UnityEngine;

public class Knight : ParentPion
{
    /// <summary>
    /// A landing found by GetKnight: dir is the straight direction 0 to 3, secondDir the sideways
    /// side, and secondMove is true for two straight plus one sideways, false for one straight plus
    /// two sideways.
    /// </summary>
    public class PosAndDir
    {
        public Vector2 pos;
        public int dir;
        public int secondDir;
        public bool secondMove;
    }

    #region Variables
    #endregion

    #region BuildingFunctions
    /// <summary>
    /// Same-colour knights around this one, in opposite pairs: 0 and 1 on the (-1, +1)/(+1, -1)
    /// diagonal, 2 right and 3 left, 4 and 5 on the other diagonal, 6 above and 7 below; null where
    /// there is none or it is not a Knight.
    /// </summary>
    private Knight[] occuped;
    /// <summary>
    /// Offset from this knight to each formation member, in formation order, so the last entry
    /// (this knight) is zero.
    /// </summary>
    private List<Vector2> diffPos;
    #endregion

    #region PublicFunctions
    /// <summary>
    /// Only valid after GetFormation returned early, since it uses that call's occuped and the
    /// still empty formation and diffPos; any value but the three tested, eVertical included, picks
    /// pair 6 and 7.
    /// </summary>
    public override void SetFormation(EFormation sFormation)
    {
        if (sFormation == EFormation.eHorizontal)
        {
            formation.Add(occuped[2]);
            formation.Add(occuped[3]);
        }
        else if (sFormation == EFormation.eDiagonalAscendant)
        {
            formation.Add(occuped[0]);
            formation.Add(occuped[1]);
        }
        else if (sFormation == EFormation.eDiagonalDescendant)
        {
            formation.Add(occuped[4]);
            formation.Add(occuped[5]);
        }
        else
        {
            formation.Add(occuped[6]);
            formation.Add(occuped[7]);
        }

        // This knight goes last so that GetKnight treats the final entry as the front piece and
        // checks it after every other member has set its flags.
        formation.Add(this);

        foreach (ParentPion pion in formation)
        {
            diffPos.Add(pion.Position - Position);
        }

        SetMove();
    }
    #endregion

    #region PrivateFunctions
    private void GetFormation()
    {
        occuped = new Knight[8];

        formation = new List<ParentPion>();
        Vector2[] neighbours = new Vector2[8];

        diffPos = new List<Vector2>();

        neighbours[0] = Position + GetModify(6, 0);
        neighbours[1] = Position + GetModify(5, 0);
        neighbours[2] = Position + GetModify(2, 0);
        neighbours[3] = Position + GetModify(3, 0);
        neighbours[4] = Position + GetModify(4, 0);
        neighbours[5] = Position + GetModify(7, 0);
        neighbours[6] = Position + GetModify(0, 0);
        neighbours[7] = Position + GetModify(1, 0);

        for (int i = 0; i < occuped.Length; i++)
        {
            if (!Board.CheckCase(neighbours[i])) { continue; }

            GameObject obj = Board.GetObject(neighbours[i]);

            if (obj)
            {
                ParentPion parent = obj.GetComponent<ParentPion>();

                if (parent && parent.IsWhite == IsWhite)
                {
                    // GetComponent<Knight> gives null for a same-colour piece of another type, so
                    // only knights form pairs.
                    occuped[i] = parent.GetComponent<Knight>();
                }
            }
        }

        #region Si il y a une formation autour du pion sélectionné 
        if (occuped[0] != null && occuped[1] != null)
        {
            // With a second complete pair the player chooses: input is paused, the buttons are
            // placed at this knight, one button is shown per complete pair, and SetFormation
            // finishes the work.
            if ((occuped[2] != null && occuped[3] != null) || (occuped[4] != null && occuped[5] != null) || (occuped[6] != null && occuped[7] != null))
            {
                Board.pauseInput = true;
                Data.Instance.SetFormationPosition(Board.FindPos(Position));

                Data.Instance.DiagonalAscendant.SetActive(true);

                if (occuped[2] != null && occuped[3] != null)
                {
                    Data.Instance.Horizontal.SetActive(true);
                }
                if (occuped[4] != null && occuped[5] != null)
                {
                    Data.Instance.DiagonalDescendant.SetActive(true);
                }
                if (occuped[6] != null && occuped[7] != null)
                {
                    Data.Instance.Vertical.SetActive(true);
                }
                return;
            }
            else
            {
                formation.Add(occuped[0]);
                formation.Add(occuped[1]);
            }
        }
        else if (occuped[2] != null && occuped[3] != null)
        {
            // Pairs earlier in the chain are known incomplete here, so only later pairs compete
            // with this one.
            if ((occuped[4] != null && occuped[5] != null) || (occuped[6] != null && occuped[7] != null))
            {
                Board.pauseInput = true;
                Data.Instance.SetFormationPosition(Board.FindPos(Position));

                Data.Instance.Horizontal.SetActive(true);

                if (occuped[4] != null && occuped[5] != null)
                {
                    Data.Instance.DiagonalDescendant.SetActive(true);
                }
                if (occuped[6] != null && occuped[7] != null)
                {
                    Data.Instance.Vertical.SetActive(true);
                }
                return;
            }
            else
            {
                formation.Add(occuped[2]);
                formation.Add(occuped[3]);
            }
        }
        else if (occuped[4] != null && occuped[5] != null)
        {
            if (occuped[6] != null && occuped[7] != null)
            {
                Board.pauseInput = true;
                Data.Instance.SetFormationPosition(Board.FindPos(Position));

                Data.Instance.DiagonalDescendant.SetActive(true);
                Data.Instance.Vertical.SetActive(true);

                return;
            }
            else
            {
                formation.Add(occuped[4]);
                formation.Add(occuped[5]);
            }
        }
        else if (occuped[6] != null && occuped[7] != null)
        {
            formation.Add(occuped[6]);
            formation.Add(occuped[7]);
        }
        #endregion

        formation.Add(this);

        foreach (ParentPion pion in formation)
        {
            diffPos.Add(pion.Position - Position);
        }

        SetMove();
    }

    public override void OnMoved()
    {
        MoveFormation();
    }

    private Vector2 GetNewPos(Vector2 actualPos, int i, int j)
    {
        // Turns one square sideways from straight direction i, with k choosing the side. For i = 0
        // or 1, k = 0 gives right and k = 1 gives left; for i = 2 or 3, k = 0 gives up and k = 1
        // gives down. Example: i = 2, k = 1 gives (2 + 1 + 2) % 4 = 1, down.
        if (i % 2 == 1)
        {
            return actualPos + GetModify((i + j + 1) % 4, 0);
        }
        else
        {
            return actualPos + GetModify((i + j + 2) % 4, 0);
        }
    }

    /// <summary>
    /// Returns 16 slots prefilled with this knight's Position, meaning no landing. Only the front
    /// (last member) fills slots and paints squares; earlier members only set per-side flags. With
    /// canAttack false, only the branch named by posAndDirOrigin is tried, and every occupied
    /// square blocks.
    /// </summary>
    PosAndDir[] GetKnight(PosAndDir posAndDirOrigin, bool canAttack)
    {
        PosAndDir[] result = new PosAndDir[16];
        for (int i = 0; i < result.GetLength(0); i++)
        {
            result[i] = new PosAndDir();
            result[i].pos = Position;
        }

        for (int i = 0; i < 4; i++)
        {
            if (!canAttack && i != posAndDirOrigin.dir) { continue; }

            // Per-side flags, reset for each direction. stopAttack keeps the front from trying
            // that side of the first shape, stopRun keeps an attacked side from becoming a
            // landing; the 2 arrays serve the second shape.
            bool[] stopRun = new bool[2];
            bool[] stopAttack = new bool[2];
            bool[] stopRun2 = new bool[2];
            bool[] stopAttack2 = new bool[2];

            for (int j = 0; j < diffPos.Count; j++)
            {
                // Members are visited in formation order, so the front is always reached after the
                // others have set their flags for this direction.
                bool isFront = j == formation.Count - 1;
                Vector2[] pos = new Vector2[4];

                pos[i] = posAndDirOrigin.pos + GetModify(i, 0) + diffPos[j];

                // If any member cannot even take the first step, both shapes in this direction are
                // closed for the front.
                if (!CheckChess(pos[i])) { stopAttack = new[] { true, true }; stopAttack2 = new[] { true, true }; continue; }

                for (int k = 0; k < 2; k++)
                {
                    if (isFront && stopAttack[k]) { continue; }
                    // In the second pass only the side and shape that produced this landing
                    // repeat, so the second jump mirrors the first.
                    if (!canAttack && (k != posAndDirOrigin.secondDir || !posAndDirOrigin.secondMove)) { continue; }

                    // First shape: two squares straight, then one sideways through GetNewPos.
                    Vector2 secondPos = pos[i];
                    secondPos += GetModify(i, 0);

                    if (!CheckChess(secondPos))
                    {
                        stopAttack[k] = true;
                        continue;
                    }

                    secondPos = GetNewPos(secondPos, i, k);

                    if (!CheckChess(secondPos))
                    {
                        stopAttack[k] = true;
                        continue;
                    }

                    GameObject obj = Board.GetObject(secondPos);

                    bool attack = canAttack && obj && obj.GetComponent<ParentPion>() && obj.GetComponent<ParentPion>().IsWhite != IsWhite;

                    if (attack)
                    {
                        if (isFront) { Board.AddCase(secondPos, scr_Board.EColor.eRed); }

                        stopRun[k] = true;

                        // Unless the front piece is commanded, an enemy under any member's landing
                        // closes that side for the front; when commanded, the front still paints
                        // it, but stopRun keeps it from being a landing.
                        if (!formation[formation.Count - 1].IsCommanded) { stopAttack[k] = true; }
                    }
                    else
                    {
                        if (!obj && isFront)
                        {
                            if (canAttack) { Board.AddCase(secondPos, scr_Board.EColor.eOrangeIntense); }
                            else { Board.AddCase(secondPos, scr_Board.EColor.eOrangeLight); }
                        }
                        else if (obj != null)
                        {
                            // Any other occupied landing closes this side: a friendly piece, or
                            // any piece in the second pass.
                            stopAttack[k] = true;
                            continue;
                        }

                        if (isFront && !stopRun[k])
                        {
                            // Each branch has a slot of its own, 0 to 7 for the first shape.
                            result[2 * i + k].pos = secondPos;
                            result[2 * i + k].dir = i;
                            result[2 * i + k].secondDir = k;
                            result[2 * i + k].secondMove = true;
                        }
                    }
                }

                for (int k = 0; k < 2; k++)
                {
                    if (isFront && stopAttack2[k]) { continue; }
                    if (!canAttack && (k != posAndDirOrigin.secondDir || posAndDirOrigin.secondMove)) { continue; }

                    // Maps this branch to a result slot of its own, 8 to 15.
                    int slot = 8 + 2 * i + k;

                    // Second shape: one square straight, then two sideways.
                    Vector2 secondPos = pos[i];

                    secondPos = GetNewPos(secondPos, i, k);

                    if (!CheckChess(secondPos))
                    {
                        stopAttack2[k] = true;
                        continue;
                    }

                    secondPos = GetNewPos(secondPos, i, k);

                    if (!CheckChess(secondPos))
                    {
                        stopAttack2[k] = true;
                        continue;
                    }

                    GameObject obj = Board.GetObject(secondPos);

                    bool attack = canAttack && obj && obj.GetComponent<ParentPion>() && obj.GetComponent<ParentPion>().IsWhite != IsWhite;

                    if (attack)
                    {
                        if (isFront) { Board.AddCase(secondPos, scr_Board.EColor.eRed); }

                        stopRun2[k] = true;

                        if (!formation[formation.Count - 1].IsCommanded) { stopAttack2[k] = true; }
                    }
                    else
                    {
                        if (!obj && isFront)
                        {
                            if (canAttack) { Board.AddCase(secondPos, scr_Board.EColor.eOrangeIntense); }
                            else { Board.AddCase(secondPos, scr_Board.EColor.eOrangeLight); }
                        }
                        else if (obj != null)
                        {
                            stopAttack2[k] = true;
                            continue;
                        }

                        if (isFront && !stopRun2[k])
                        {
                            result[slot].pos = secondPos;
                            result[slot].dir = i;
                            result[slot].secondDir = k;
                            result[slot].secondMove = false;
                        }
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// A slot still at Position is unused; every other slot seeds a second pass whose result is
    /// discarded and which only paints the follow-up jump in the light colour.
    /// </summary>
    private void SetMove()
    {
        PosAndDir firstPos = new PosAndDir();
        firstPos.pos = Position;

        PosAndDir[] firstKnight = GetKnight(firstPos, true);

        foreach (PosAndDir item in firstKnight)
        {
            if (item.pos != Position)
            {
                GetKnight(item, false);
            }
        }
    }

    public override void OnSelect()
    {
        // Saved before the move so that MoveFormation in OnMoved can work out how far the group
        // must shift.
        lastPosition = Position;
        GetFormation();
    }
    #endregion
}
