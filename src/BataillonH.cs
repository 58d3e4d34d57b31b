/*
 * Formation button that hides its own images when selected, then passes current.SetFormation four
 * offsets in one row, with x from -2 to 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BataillonH : FormationParent
{
    public override void SelectFormation()
    {
        base.SelectFormation();

        List<Vector2> vec = new List<Vector2>();
        vec.Add(new Vector2(0, 0));
        vec.Add(new Vector2(-2, 0));
        vec.Add(new Vector2(-1, 0));
        vec.Add(new Vector2(1, 0));

        current.SetFormation(vec, new Vector2(0, 0));
    }
}
