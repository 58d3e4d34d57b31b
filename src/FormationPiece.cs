/*
 * Lets a piece move on its own or lead a group of same-coloured pieces that move together, and
 * marks the board squares where it can go. Offsets sent in from outside become absolute squares
 * around the piece, mirrored for black, and the allied pieces found on them become the group.
 * GetDeplacement then walks eight directions and allows a step only if every member can make it.
 * The formation menu and the four direction buttons are static and shared, so SetDirectionActive
 * and SetFormation need Start to have found them first.
 */
using UnityEngine;
using System.Collections.Generic;

public class FormationPiece : ParentPion {

    /// <summary>
    /// Shared across all instances: the formation menu and direction buttons are looked up once a
    /// scene, by the first piece to start.
    /// </summary>
    private static GameObject Formation;
    private static GameObject[] Direction;

    /// <summary>
    /// Offsets from the anchor as last passed to SetFormation, kept unmirrored so MoveFormation can
    /// reapply them.
    /// </summary>
    private List<Vector2> formationPosition;
    private Vector2 positionFormation;

    /// <summary>
    /// Most steps GetDeplacement tries in any one direction.
    /// </summary>
    private int range = 6;

    private void Start()
    {
        formation = new List<ParentPion>();

        // Only the first instance of a scene does the lookup and hides the controls; later pieces
        // reuse the cached objects.
        if (Direction == null || Direction[0] == null)
        {
            Direction = new GameObject[4];

            Direction[0] = GameObject.Find("Right");
            Direction[1] = GameObject.Find("Left");
            Direction[2] = GameObject.Find("Up");
            Direction[3] = GameObject.Find("Down");

            SetDirectionActive(false);
        }

        if (Formation == null)
        {
            Formation = GameObject.Find("Formation");
            Formation.SetActive(false);
        }
    }

    /// <summary>
    /// Direction stays null until some instance has run Start, and this method fails before then.
    /// </summary>
    public static void SetDirectionActive(bool active)
    {
        for (int i = 0; i < Direction.Length; i++)
        {
            Direction[i].SetActive(active);
        }
    }

    /// <summary>
    /// Keeps the stored offsets and shifts only the anchor by GetModify(dir, 0).
    /// </summary>
    public void MoveFormation(int dir)
    {
        SetFormation(formationPosition, positionFormation + GetModify(dir, 0));
    }

    public void SetFormation(List<Vector2> positions, Vector2 pos)
    {
        bool wait = false;
        // A fresh list is assigned before positions is read, so when MoveFormation passes the old
        // formationPosition, the loop below can overwrite those entries without losing the
        // offsets.
        formationPosition = new List<Vector2>();
        List<ParentPion> target = new List<ParentPion>();

        if (formation.Count == 0)
            wait = true;

        for (int i = 0; i < positions.Count; i++)
        {
            formationPosition.Add(positions[i]);
            // The caller's list now holds absolute squares; for example Position (3,3), pos (0,1)
            // and offset (1,0) give (4,4) for white and (2,4) for black.
            positions[i] = Position + pos + positions[i] * (IsWhite ? 1 : -1);

            if (positions[i] == Position)
                wait = true;
            if (!Board.CheckCase(positions[i]))
                continue;

            GameObject o = Board.GetObject(positions[i]);
            if (o)
            {
                ParentPion p = o.GetComponent<ParentPion>();

                // Only same-coloured pieces other than this one, and not marked independent, join
                // the group.
                if (p && p.IsWhite == IsWhite && p.Position != Position && !p.isIndependant)
                    target.Add(p);
            }
        }

        // The group and anchor are replaced only on the first setup or when a square falls on this
        // piece; otherwise the old group stays.
        if (wait)
        {
            Board.DeleteMarked();
            positionFormation = pos;
            formation = target;
            for (int i = 0; i < positions.Count; i++)
            {
                if (!Board.CheckCase(positions[i]))
                    continue;
                Board.AddCase(positions[i], scr_Board.EColor.eFormation);
            }
        }
        Formation.SetActive(false);
        SetDirectionActive(true);
        GetDeplacement();
    }

    public override void OnMoved()
    {
        MoveFormation();
        SetDirectionActive(false);
    }

    private void GetDeplacement()
    {
        // This piece joins the group once, so its own moves are checked like every member's.
        formation.Remove(this);
        formation.Add(this);

        // Eight directions, each tried up to range steps and stopped at the first step that fails.
        for (int dir = 0; dir < 8; dir++)
        {
            for (int i = 0; i < range; i++)
            {
                bool valid = true;
                for (int j = 0; j < formation.Count; j++)
                {
                    if (!CheckDiagonale(dir, GetModify(dir, i - 1) + formation[j].Position))
                    {
                        valid = false;
                        break;
                    }

                    Vector2 caseToCheck = GetModify(dir, i) + formation[j].Position;
                    if (!Board.CheckCase(caseToCheck))
                    {
                        valid = false;
                        break;
                    }

                    bool wait = false;
                    GameObject o = Board.GetObject(caseToCheck);
                    if (o)
                    {
                        ParentPion target = o.GetComponent<ParentPion>();
                        if (target != null)
                        {
                            // A capture is marked only for a lone piece on its first step, and it
                            // ends that direction; a group never captures.
                            if (target.IsWhite != IsWhite && i == 0 && formation.Count == 1)
                            {
                                Board.AddCase(caseToCheck, scr_Board.EColor.eBlack);
                                wait = true;
                                valid = false;
                            }
                            else if (!formation.Contains(target))
                            {
                                valid = false;
                                if (target.IsWhite == IsWhite || formation.Count == 1)
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            valid = false;
                            break;
                        }
                    }

                    // The mark goes on after the last member, which is always this piece, so it
                    // lands on this piece's own destination.
                    if (j == formation.Count - 1 && !wait)
                    {
                        if (i == 0)
                            Board.AddCase(caseToCheck, scr_Board.EColor.eOrangeIntense);
                        else
                            Board.AddCase(caseToCheck, scr_Board.EColor.eOrangeLight);
                    }
                }

                if (!valid)
                    break;
            }
        }
    }

    public override void OnSelect()
    {
        if (IsCommanded)
        {
            // Saves where the piece stood before the formation menu opens.
            lastPosition = Position;
            Formation.SetActive(true);
            Board.selectedW = this;
        }
        else
        {
            // An uncommanded piece drops any group and gets moves for itself alone.
            formation = new List<ParentPion>();
            GetDeplacement();
        }
    }
}
