/*
 * Handles selection, movement and volley fire for a salvo piece grouped with allied salvo pieces.
 * OnSelect checks six neighbouring squares as three slot pairs: one complete pair joins the piece
 * at once, while two or more pause input and show layout choices, whose answer arrives through
 * SetFormation. SetMove then marks the squares the whole group can reach. SetSalve swaps those
 * marks for fire targets kept in Threat, and Shoot acts on a chosen target's list and passes the
 * turn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SalvoPiece : ParentPion
{
    Dictionary<Vector2, List<Vector2>> Threat; //Current position salve, posisition checked
    SalvoPiece[] occuped; //Allied SalvoPieces on the six neighbouring squares

    /// <summary>
    /// Number of steps searched in each direction by SetMove and SetAttack, and the fallback step
    /// for a fire square.
    /// </summary>
    const int range = 5;

    /// <summary>
    /// Relies on the occuped slots and the empty formation list left by GetFormation. It adds the
    /// chosen pair, with any layout other than the two named ones taking slots 4 and 5, then adds
    /// this piece and marks the moves.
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
        else
        {
            formation.Add(occuped[4]);
            formation.Add(occuped[5]);
        }

        formation.Add(this);
        SetMove();
    }

    void GetFormation()
    {
        occuped = new SalvoPiece[6];
        formation = new List<ParentPion>();
        // Slots 0 to 5 read direction indices 6, 5, 2, 3, 4 and 7, and pair up as 0-1, 2-3 and
        // 4-5, matching SetFormation.
        Vector2[] check = new Vector2[6];

        check[0] = Position + GetModify(6, 0);
        check[1] = Position + GetModify(5, 0);
        check[2] = Position + GetModify(2, 0);
        check[3] = Position + GetModify(3, 0);
        check[4] = Position + GetModify(4, 0);
        check[5] = Position + GetModify(7, 0);

        for (int i = 0; i < occuped.Length; i++)
        {
            if (!Board.CheckCase(check[i])) continue;

            GameObject obj = Board.GetObject(check[i]);
            if (obj)
            {
                ParentPion pion = obj.GetComponent<ParentPion>();
                if (pion && pion.IsWhite == IsWhite)
                    occuped[i] = pion.GetComponent<SalvoPiece>();
            }
        }

        if (occuped[0] != null && occuped[1] != null)
        {
            if ((occuped[2] != null && occuped[3] != null) || (occuped[4] != null && occuped[5] != null))
            {
                // Two complete pairs leave the choice to the player: input pauses, an option is
                // activated for each pair, and marking waits for SetFormation.
                Board.pauseInput = true;

                Data.Instance.SetFormationPosition(Board.FindPos(Position));
                Data.Instance.DiagonalAscendant.SetActive(true); //Je flag toujours la bl parce que je suis ici                    

                if (occuped[2] != null && occuped[3] != null)
                {
                    Data.Instance.Horizontal.SetActive(true);
                }

                if (occuped[4] != null && occuped[5] != null)
                {
                    Data.Instance.DiagonalDescendant.SetActive(true);
                }

                return;
            }

            formation.Add(occuped[0]);
            formation.Add(occuped[1]);
        }
        else if (occuped[2] != null && occuped[3] != null)
        {
            if (occuped[4] != null && occuped[5] != null)
            {
                Board.pauseInput = true;

                Data.Instance.SetFormationPosition(Board.FindPos(Position));
                Data.Instance.Horizontal.SetActive(true);
                Data.Instance.DiagonalDescendant.SetActive(true);

                return;
            }

            formation.Add(occuped[2]);
            formation.Add(occuped[3]);
        }
        else if (occuped[4] != null && occuped[5] != null)
        {
            formation.Add(occuped[4]);
            formation.Add(occuped[5]);
        }

        // This piece always goes in last, so formation[formation.Count - 1] is the piece itself in
        // SetMove and SetAttack; with no pair, it is the only member.
        formation.Add(this);
        SetMove();

        return;
    }

    public override void OnMoved()
    {
        MoveFormation();
    }

    public void SetSalve()
    {
        // Clears the move marks first; the formation must already have been built by OnSelect.
        Board.DeleteMarked();

        SetAttack();
    }

    public void Shoot(Vector2 pos)
    {
        // Each list holds the squares hit by the other members in that direction, plus the key
        // square itself.
        foreach (Vector2 vec in Threat[pos]) //Iterate the possible salves
        {
            Board.Action(vec, true, false, this, false);
        }

        // Turn[0] is shown while TurnWhite is true and Turn[1] otherwise; the old indicator is
        // hidden before the flag flips.
        Board.Turn[Board.TurnWhite ? 0 : 1].SetActive(false);
        Board.TurnWhite = !Board.TurnWhite;
        Board.Turn[Board.TurnWhite ? 0 : 1].SetActive(true);
        Board.ResetMove();
    }

    /// <summary>
    /// Builds one fire target for each direction index from 4 to 7. Each member walks up to range
    /// steps and stops at the first piece it meets, of either colour; hits by the other members are
    /// marked eSalveHit. The leader's hit, or else Position + GetModify(dir, modify), becomes the
    /// eSalveInput key. modify is the leader's stopping step, or range if it never stops; for
    /// example, a leader stopped at step 2 gives the key Position + GetModify(dir, 2).
    /// </summary>
    void SetAttack()
    {
        Threat = new Dictionary<Vector2, List<Vector2>>();

        for (int dir = 4; dir < 8; dir++)
        {
            bool doubleAttack = false;
            int modify = range;
            List<Vector2> vec = new List<Vector2>();

            for (int k = 0; k < formation.Count; k++)
            {
                for (int i = 0; i < range; i++)
                {
                    Vector2 check = formation[k].Position + GetModify(dir, i - 1); //do 1st -> diagonale before dir

                    if (!CheckDiagonale(dir, check))
                    {
                        if (k == formation.Count - 1)
                            modify = i;

                        break;
                    }

                    check += GetModify(dir, 0); //do 2nd -> dir at i

                    if (!Board.CheckCase(check))
                    {
                        if (k == formation.Count - 1)
                            modify = i;

                        break;
                    }

                    GameObject go = Board.GetObject(check); //check for enemies

                    if (go)
                    {
                        ParentPion pion = go.GetComponent<ParentPion>();

                        if (pion)
                        {
                            // A piece on its own only marks found pieces black, and its fire
                            // square falls back to the step where it stopped.
                            if (formation.Count == 1)
                                Board.AddCase(check, scr_Board.EColor.eBlack);
                            else if (k == formation.Count - 1)
                            {
                                vec.Add(check);
                                Threat.Add(check, vec);
                                Board.AddCase(check, scr_Board.EColor.eSalveInput);
                                doubleAttack = true;
                            }
                            else
                            {
                                vec.Add(check);
                                Board.AddCase(check, scr_Board.EColor.eSalveHit);
                            }

                            if (k == formation.Count - 1)
                                modify = i;

                            break;
                        }
                    }
                }
            }

            if (!doubleAttack)
            {
                Vector2 check = Position + GetModify(dir, modify);

                vec.Add(check);
                Threat.Add(check, vec);

                Board.AddCase(check, scr_Board.EColor.eSalveInput);
            }
        }
    }

    void SetMove()
    {
        if (formation.Count > 1)
            Board.AddCase(Position, scr_Board.EColor.eSalve);

        for (int dir = 4; dir < 8; dir++)
        {
            // Each step is tested for every member before the next step is tried. A member blocked
            // by CheckDiagonale, the board edge or any piece ends that direction, so the group
            // only moves where all members fit.
            for (int i = 0; i < range; i++)
            {
                bool run = true;

                for (int j = 0; j < formation.Count; j++)
                {
                    Vector2 check = formation[j].Position + GetModify(dir, i - 1); //do 1st -> diagonale before dir

                    if (!CheckDiagonale(dir, check))
                    {
                        run = false;
                        break;
                    }

                    check += GetModify(dir, 0); //do 2nd -> dir at i

                    if (!Board.CheckCase(check))
                    {
                        run = false;
                        break;
                    }

                    GameObject go = Board.GetObject(check); //check for enemies

                    if (go)
                    {
                        ParentPion pion = go.GetComponent<ParentPion>();

                        if (pion && pion.IsWhite != IsWhite)
                        {
                            if (formation.Count == 1)
                                Board.AddCase(check, scr_Board.EColor.eBlack);
                        }

                        run = false;
                        break;
                    }

                    // Only the last member, which is this piece, has its reachable square marked.
                    if (j == formation.Count - 1)
                    {
                        Board.AddCase(check, scr_Board.EColor.eOrangeIntense);
                    }
                }

                if (!run)
                    break;
            }
        }
    }

    public override void OnSelect()
    {
        lastPosition = Position;
        GetFormation();
    }
}
