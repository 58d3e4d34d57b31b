/*
 * Formation button that hides itself when selected, then passes current.SetFormation eight offsets
 * in one row, with x from -4 to 3, listed centre first, then negative x, then positive x.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FrontlineH : FormationParent
{
    public override void SelectFormation()
    {
        base.SelectFormation();

        List<Vector2> vec = new List<Vector2>();
        vec.Add(new Vector2(0, 0));
        vec.Add(new Vector2(-4, 0));
        vec.Add(new Vector2(-3, 0));
        vec.Add(new Vector2(-2, 0));
        vec.Add(new Vector2(-1, 0));
        vec.Add(new Vector2(3, 0));
        vec.Add(new Vector2(2, 0));
        vec.Add(new Vector2(1, 0));

        current.SetFormation(vec, new Vector2(0, 0));
    }
}
