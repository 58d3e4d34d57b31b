using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of every piece. Board coordinates are x 0..27 and y 0..17 judging by Respawn and Pawn.
/// </summary>
public abstract class ParentPion : MonoBehaviour
{
    #region PublicVariables
    public bool IsWhite;
    [HideInInspector] public bool IsCommanded;
    public Vector2 Position;
    public bool isIndependant;
    [HideInInspector] public Vector2 lastPosition;
    #endregion

    #region ProtectedVariables
    protected scr_Board Board;
    #endregion

    #region BuildingFunctions
    [HideInInspector]
    public List<ParentPion> formation; //Liste des pions appartenant à la formation du pion selectionné
    #endregion

    #region CustomEnum
    public enum EFormation
    {
        eVertical,
        eHorizontal,
        eDiagonalAscendant,
        eDiagonalDescendant
    }
    #endregion

    #region StaticFunctions

    /// <summary>
    /// Donne le pattern d'une direction pour un pion
    /// </summary>
    /// <param name="direction">Direction</param>
    /// <param name="index">Index de position</param>
    public static Vector2 GetModify(int direction, int index)
    {
        // Directions 0-3 are straight and 4-7 diagonal; index n means n+1 squares away, so index
        // -1 gives zero and -2 the opposite step.
        if (direction == 0) { return new Vector2(0, index + 1); } //Haut
        if (direction == 1) { return new Vector2(0, -index - 1); } //Bas
        if (direction == 2) { return new Vector2(index + 1, 0); } //Droite
        if (direction == 3) { return new Vector2(-index - 1, 0); } //Gauche

        if (direction == 4) { return new Vector2(index + 1, index + 1); }
        if (direction == 5) { return new Vector2(index + 1, -index - 1); }
        if (direction == 6) { return new Vector2(-index - 1, index + 1); }
        return new Vector2(-index - 1, -index - 1);
    }
    #endregion

    #region ProtectedFunctions

    /// <summary>
    /// Permet de vérifier et déplacer les pions appartenant à la formation du pion selectionné
    /// (Après un déplacement du pion sélectionné)
    /// </summary>
    protected void MoveFormation()
    {
        // The whole formation shifts by the same vector as the leader, which moved from
        // lastPosition.
        Vector2 diff = Position - lastPosition;
        formation.Remove(this);

        // Members are removed once moved, captured with or blocked; a member whose target holds
        // another member stays for another pass, and the loop only ends once that square empties.
        while (formation.Count > 0)
        {
            List<ParentPion> handled = new List<ParentPion>();

            for (int i = 0; i < formation.Count; i++)
            {
                Vector2 newPos = formation[i].Position + diff;

                GameObject obj = Board.GetObject(newPos);

                if (obj)
                {
                    ParentPion parent = obj.GetComponent<ParentPion>();

                    // A wall or a friendly piece outside the group keeps this member where it is.
                    if (parent == null || (parent.IsWhite == IsWhite && !formation.Contains(parent)))
                    {
                        handled.Add(formation[i]);
                    }
                    else if (parent.IsWhite != IsWhite)
                    {
                        Board.Action(newPos, true, true, formation[i], true);
                        handled.Add(formation[i]);
                    }
                }
                else
                {
                    handled.Add(formation[i]);
                    Board.Action(newPos, false, true, formation[i], true);
                }
            }

            foreach (ParentPion item in handled)
            {
                formation.Remove(item);
            }
        }
    }

    /// <summary>
    /// Fonction pour faire respawn le pion
    /// </summary>
    protected void Respawn()
    {
        // Tries the left corner of the home row, then the right one; if both are taken the piece
        // does not reappear.
        Vector2 position = new Vector2(0, IsWhite ? 17 : 0);

        if (!Board.GetObject(position))
        {
            Board.Action(position, false, true, this, false);
            return;
        }

        position = new Vector2(27, IsWhite ? 17 : 0);

        if (!Board.GetObject(position))
        {
            Board.Action(position, false, true, this, false);
            return;
        }
    }

    /// <summary>
    /// CheckDiagonale vérifie l'axe des cases en diagonale par rapport au pion sélectionné
    /// Avec la position de la case à vérifier et la direction choisi pour voir si le pion est déplacer lors d'une diagonale
    /// </summary>
    protected bool CheckDiagonale(int direction, Vector2 position)
    {
        // Straight directions never need the corner check; a diagonal passes if either orthogonal
        // neighbour square is open.
        if (direction < 4) { return true; }

        Vector2 modify = GetModify(direction, 0);

        Vector2 firstPos = position + new Vector2(modify.x, 0);
        Vector2 secondPos = position + new Vector2(0, modify.y);

        if (CheckChess(firstPos) || CheckChess(secondPos))
        {
            return true;
        }
        return false;
    }
    #endregion

    #region PublicFunctions
    /// <summary>
    /// OnMoved est appellé après un déplacement du pion
    /// </summary>
    public virtual void OnMoved() { }
    /// <summary>
    /// OnDeath est appellé lors de la mort du pion
    /// </summary>
    public virtual void OnDeath() { }
    public virtual void OnSpecial()
    {
    }

    /// <summary>
    /// CheckChess vérifie si la case est à l'intérieur du tableau
    /// Si c'est bien le cas vérifie ensuite si il y a une pièce qui bloque le pion
    /// </summary>
    protected bool CheckChess(Vector2 position)
    {
        if (!Board.CheckCase(position))
        {
            return false;
        }

        GameObject obj = Board.GetObject(position);

        // A non-piece object counts as a wall; a piece of either colour does not block here.
        if (obj && obj.GetComponent<ParentPion>() == null)
        {
            return false;
        }

        return true;
    }
    public virtual void SetFormation(EFormation formation) { }
    #endregion

    private void Awake()
    {
        // Needs exactly one object tagged Board in the scene, and an Image on this piece.
        Board = GameObject.FindGameObjectWithTag("Board").GetComponent<scr_Board>();

        if (IsWhite) { GetComponent<Image>().color = Data.Instance.white; }
        else { GetComponent<Image>().color = Data.Instance.black; }
    }

    public virtual void OnSelect() { }
}
