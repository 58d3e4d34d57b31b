/*
 * Formation button that hides its images when selected, then passes current.SetFormation a full 3
 * by 3 block of offsets, with x and y each from -1 to 1.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Turtle : FormationParent
{
    public override void SelectFormation()
    {
        base.SelectFormation();

        List<Vector2> vec = new List<Vector2>();
        vec.Add(new Vector2(-1, -1));
        vec.Add(new Vector2(-1, 0));
        vec.Add(new Vector2(-1, 1));
        vec.Add(new Vector2(0, -1));
        vec.Add(new Vector2(0, 0));
        vec.Add(new Vector2(0, 1));
        vec.Add(new Vector2(1, -1));
        vec.Add(new Vector2(1, 0));
        vec.Add(new Vector2(1, 1));


        current.SetFormation(vec, new Vector2(0, 0));
    }
}
