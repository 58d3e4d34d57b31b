using UnityEngine;

/// <summary>
/// Scene-wide settings on the board scene's "Data" object: the pieces' colours and the line
/// buttons (its children) that a piece with two or more complete lines offers.
/// </summary>
public class Data : MonoBehaviour
{
    public static Data Instance;

    public Color white = new Color(1f, 1f, 1f);
    public Color black = new Color(0.25f, 0.25f, 0.25f);
    public Color whiteSelected = new Color(1f, 0.85f, 0.4f);
    public Color blackSelected = new Color(0.55f, 0.35f, 0.1f);

    public GameObject DiagonalAscendant;
    public GameObject Horizontal;
    public GameObject DiagonalDescendant;
    public GameObject Vertical;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Moves this object, and so its line buttons, to pos: the screen point of the selected piece.
    /// </summary>
    public void SetFormationPosition(Vector2 pos)
    {
        transform.position = pos;
    }

    public void ClearFormation()
    {
        DiagonalAscendant.SetActive(false);
        Horizontal.SetActive(false);
        DiagonalDescendant.SetActive(false);
        Vertical.SetActive(false);
    }
}
