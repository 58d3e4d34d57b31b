/*
 * When clicked, forwards the direction value set in the inspector to current.MoveFormation.
 */
using UnityEngine;
using UnityEngine.UI;

public class DirectionFormation : RequireCurrentW
{
    public int direction;

    public void OnClicked()
    {
        current.MoveFormation(direction);
    }
}
