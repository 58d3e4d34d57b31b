/*
 * Formation button that hides itself when selected, then passes current.SetFormation seven offsets
 * in one column, with y from -3 to 3, listed centre first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FrontlineV : FormationParent
{
    public override void SelectFormation()
    {
        base.SelectFormation();

        List<Vector2> vec = new List<Vector2>();
        vec.Add(new Vector2(0, 0));
        vec.Add(new Vector2(0, -1));
        vec.Add(new Vector2(0, -2));
        vec.Add(new Vector2(0, 1));
        vec.Add(new Vector2(0, -3));
        vec.Add(new Vector2(0, 2));
        vec.Add(new Vector2(0, 3));

        current.SetFormation(vec, new Vector2(0, 0));
    }
}
