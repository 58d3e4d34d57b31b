/*
 * Formation button that hides itself when selected, then passes current.SetFormation nine offsets
 * in three rows: one cell at y -1, three at y 0 with x from -1 to 1, and five at y 1 with x from
 * -2 to 2.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Diamond : FormationParent
{
    public override void SelectFormation()
    {
        base.SelectFormation();

        List<Vector2> vec = new List<Vector2>();
        vec.Add(new Vector2(0, 0));
        vec.Add(new Vector2(1, 0));
        vec.Add(new Vector2(-1, 0));
        vec.Add(new Vector2(0, -1));
        vec.Add(new Vector2(1, 1));
        vec.Add(new Vector2(-1, 1));
        vec.Add(new Vector2(0, 1));
        vec.Add(new Vector2(2, 1));
        vec.Add(new Vector2(-2, 1));


        current.SetFormation(vec, new Vector2(0, 0));
    }
}
