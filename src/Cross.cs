/*
 * Formation button that sends no offsets: it resets the board's move state, hides its own images
 * and deactivates its parent object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cross : FormationParent
{
    private scr_Board board;

    protected override void Start()
    {
        board = FindObjectOfType<scr_Board>();
        base.Start();
    }

    public override void SelectFormation()
    {
        board.ResetMove();

        SetTransparent();
        transform.parent.gameObject.SetActive(false);
    }
}
