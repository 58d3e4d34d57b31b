/*
 * Formation button that hides itself when selected, then passes current.SetFormation an eight-cell
 * block of offsets: two columns with x from -1 to 0, by four rows with y from -1 to 2.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BrigadeV : FormationParent
{
    public override void SelectFormation()
    {
        base.SelectFormation();

        List<Vector2> vec = new List<Vector2>();
        vec.Add(new Vector2(-1, -1));
        vec.Add(new Vector2(-1, 0));
        vec.Add(new Vector2(0, -1));
        vec.Add(new Vector2(0, 0));
        vec.Add(new Vector2(-1, 1));
        vec.Add(new Vector2(-1, 2));
        vec.Add(new Vector2(0, 1));
        vec.Add(new Vector2(0, 2));

        current.SetFormation(vec, new Vector2(0, 0));
    }
}
