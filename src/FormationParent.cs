/*
 * Base class for the formation buttons. Start caches the Image on this object and on each direct
 * child, and SetOpaque and SetTransparent change only the alpha of all of them. By default
 * SelectFormation just hides them; subclasses call this base version first, then send their
 * offsets to current.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FormationParent : RequireCurrentW
{
    public Image image;
    public List<Image> childs;

    virtual protected void Start()
    {
        childs = new List<Image>();
        if (transform.childCount > 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                childs.Add(transform.GetChild(i).GetComponent<Image>());
            }
        }
        image = GetComponent<Image>();
    }

    public void SetOpaque()
    {
        // Color is a struct, so the alpha is changed on a copy that is then assigned back, and the
        // RGB values stay as they were.
        Color col = image.color;
        col.a = 1f;
        image.color = col;
        foreach (var item in childs)
        {
            col = item.color;
            col.a = 1f;
            item.color = col;
        }
    }

    public void SetTransparent()
    {
        Color col = image.color;
        col.a = 0f;
        image.color = col;
        foreach (var item in childs)
        {
            col = item.color;
            col.a = 0f;
            item.color = col;
        }
    }

    public virtual void SelectFormation()
    {
        SetTransparent();
    }
}
