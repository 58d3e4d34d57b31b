/*
 * Rook piece that can move along its four straight lines together with a same-colour rook on each
 * side of it, vertically or horizontally. OnSelect stores lastPosition and finds the pairs; with
 * both pairs present, input is paused until SetFormation is called with the chosen line. SetMove
 * paints the steps the whole group can take, and OnMoved shifts the other members by the same
 * offset.
 */
using System.Collections.Generic;
using UnityEngine;

public class Rook : ParentPion
{
    #region Variables
    private int range = 6;
    #endregion

    #region BuildingFunctions
    /// <summary>
    /// Same-colour rooks around this one: 0 above, 1 below, 2 right, 3 left; null where there is
    /// none or it is not a Rook.
    /// </summary>
    private Rook[] occuped;
    #endregion

    #region PublicFunctions

    /// <summary>
    /// Relies on occuped and the still empty formation left by GetFormation's early return; any
    /// value but eHorizontal picks the vertical pair.
    /// </summary>
    public override void SetFormation(EFormation sFormation)
    {
        if (sFormation == EFormation.eHorizontal)
        {
            formation.Add(occuped[2]);
            formation.Add(occuped[3]);
        }
        else
        {
            formation.Add(occuped[0]);
            formation.Add(occuped[1]);
        }

        formation.Add(this);

        SetMove();
    }
    #endregion

    #region PrivateFunctions
    private void GetFormation()
    {
        occuped = new Rook[4];

        formation = new List<ParentPion>();

        Vector2[] neighbours = new Vector2[4];
        neighbours[0] = Position + GetModify(0, 0);
        neighbours[1] = Position + GetModify(1, 0);
        neighbours[2] = Position + GetModify(2, 0);
        neighbours[3] = Position + GetModify(3, 0);

        for (int i = 0; i < occuped.Length; i++)
        {
            if (!Board.CheckCase(neighbours[i])) { continue; }

            GameObject obj = Board.GetObject(neighbours[i]);

            if (obj)
            {
                ParentPion parent = obj.GetComponent<ParentPion>();

                if (parent && parent.IsWhite == IsWhite)
                {
                    occuped[i] = parent.GetComponent<Rook>();
                }
            }
        }

        #region Si il y a une formation autour du pion sélectionné 
        if (occuped[0] != null && occuped[1] != null)
        {
            if (occuped[2] != null && occuped[3] != null)
            {
                Board.pauseInput = true;
                Data.Instance.Horizontal.SetActive(true);
                Data.Instance.Vertical.SetActive(true);
                Data.Instance.SetFormationPosition(Board.FindPos(Position));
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
            formation.Add(occuped[2]);
            formation.Add(occuped[3]);
        }
        #endregion

        // This rook goes last, and SetMove paints only from the last member's squares.
        formation.Add(this);
        SetMove();
    }

    public override void OnMoved()
    {
        MoveFormation();
    }

    /// <summary>
    /// Step j moves every member j + 1 squares in direction i. Setting run to false ends the
    /// direction after the current step. A lone rook thus moves like a chess rook up to six
    /// squares: it captures the first enemy and stops at any piece.
    /// </summary>
    public void SetMove()
    {
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < range; j++)
            {
                bool run = true;

                for (int k = 0; k < formation.Count; k++)
                {
                    Vector2 pos = formation[k].Position + GetModify(i, j);

                    if (!Board.CheckCase(pos))
                    {
                        run = false;
                        break;
                    }

                    GameObject result = Board.GetObject(pos);

                    if (result)
                    {
                        ParentPion parent = result.GetComponent<ParentPion>();

                        bool end = true;

                        if (parent != null)
                        {
                            if (!formation.Contains(parent))
                            {
                                run = false;

                                // Only the last member can capture; an enemy in front of any other
                                // member still ends the direction.
                                if (parent.IsWhite != IsWhite && k == formation.Count - 1)
                                {
                                    Board.AddCase(pos, scr_Board.EColor.eRed);
                                }
                                else if (parent.IsWhite == IsWhite)
                                {
                                    run = false;
                                }
                                else
                                {
                                    // If the last member is commanded, the other members are still
                                    // checked, so the last member's square for this step can be
                                    // painted before the direction ends.
                                    if (formation[formation.Count - 1].IsCommanded) { end = false; }
                                }
                            }
                            else
                            {
                                // A square held by another member does not block, since that
                                // member moves too.
                                end = false;
                            }
                        }
                        else
                        {
                            run = false;
                        }

                        if (end)
                        {
                            break;
                        }
                    }

                    // Reached for the last member only when nothing broke the check. Example: a
                    // vertical group moving up paints the upper member's square at j = 0.
                    if (k == formation.Count - 1) { Board.AddCase(pos, scr_Board.EColor.eOrangeIntense); }
                }

                if (!run) { break; }
            }
        }
    }

    public override void OnSelect()
    {
        lastPosition = Position;
        GetFormation();
    }
    #endregion
}
