/*
 * Formation button that hides itself when selected, then passes current.SetFormation two offsets,
 * (0, 0) and (1, 0).
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SquadH : FormationParent
{
    public override void SelectFormation()
    {
        base.SelectFormation();

        List<Vector2> vec = new List<Vector2>();
        vec.Add(new Vector2(0, 0));
        vec.Add(new Vector2(1, 0));


        current.SetFormation(vec, new Vector2(0, 0));
    }
}
