/*
 * Formation button that hides itself when selected, then passes current.SetFormation an eight-cell
 * block of offsets: four columns with x from -1 to 2, by two rows with y from -1 to 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BrigadeH : FormationParent
{
    public override void SelectFormation()
    {
        base.SelectFormation();

        List<Vector2> vec = new List<Vector2>();
        vec.Add(new Vector2(-1, -1));
        vec.Add(new Vector2(-1, 0));
        vec.Add(new Vector2(0, -1));
        vec.Add(new Vector2(0, 0));
        vec.Add(new Vector2(1, -1));
        vec.Add(new Vector2(1, 0));
        vec.Add(new Vector2(2, 0));
        vec.Add(new Vector2(2, -1));


        current.SetFormation(vec, new Vector2(0, 0));
    }
}
