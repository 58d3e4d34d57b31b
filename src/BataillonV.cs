/*
 * Formation button that hides its own images when selected, then passes current.SetFormation four
 * offsets in one column, with y from -2 to 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BataillonV : FormationParent
{
    public override void SelectFormation()
    {
        base.SelectFormation();

        List<Vector2> vec = new List<Vector2>();
        vec.Add(new Vector2(0, 0));
        vec.Add(new Vector2(0, -1));
        vec.Add(new Vector2(0, -2));
        vec.Add(new Vector2(0, 1));

        current.SetFormation(vec, new Vector2(0, 0));
    }
}
