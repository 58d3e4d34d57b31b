/*
 * Formation button that hides itself when selected, then passes current.SetFormation the single
 * offset (0, 0).
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Unit : FormationParent
{
    public override void SelectFormation()
    {
        base.SelectFormation();

        List<Vector2> vec = new List<Vector2>();
        vec.Add(new Vector2(0, 0));


        current.SetFormation(vec, new Vector2(0, 0));
    }
}
