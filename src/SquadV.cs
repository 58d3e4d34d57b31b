/*
 * Formation button that hides itself when selected, then passes current.SetFormation two offsets,
 * (0, 0) and (0, 1).
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SquadV : FormationParent
{
    public override void SelectFormation()
    {
        base.SelectFormation();

        List<Vector2> vec = new List<Vector2>();
        vec.Add(new Vector2(0, 0));
        vec.Add(new Vector2(0, 1));


        current.SetFormation(vec, new Vector2(0, 0));
    }
}
