/*
 * Holds one formation choice and sends it to the board's selected piece, through a board found
 * once and shared by all instances.
 */
using UnityEngine;

public class SelfFormation : MonoBehaviour {

    public ParentPion.EFormation formation;
    private static scr_Board board;

    public void Awake()
    {
        if (board == null)
            board = FindObjectOfType<scr_Board>();
    }

    public void SendFormation()
    {
        // Clears the stored formation and unpauses input first.
        Data.Instance.ClearFormation();
        board.pauseInput = false;
        board.Selected.SetFormation(formation);
    }
}
