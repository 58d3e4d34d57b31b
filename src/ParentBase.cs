/*
 * Holds a base's type and its capture and colour flags, and in Awake tints its Image light grey,
 * 0.8 on each channel.
 */
using UnityEngine;

public class ParentBase : MonoBehaviour
{
    public enum ETypeBase
    {
        Alpha, Echo, India, Oscar, Uniform, Yankee
    }

    [HideInInspector] public bool isCaptured = false;
    [HideInInspector] public bool isWhite;

    public ETypeBase eType;

    void Awake()
    {
        GetComponent<UnityEngine.UI.Image>().color = new Color(0.8f, 0.8f, 0.8f);
    }
}
