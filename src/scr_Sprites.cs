/*
 * Sizes this UI element to one cell of a 30 by 20 grid over the screen, scaled by sizeMultipl.
 */
using UnityEngine;

public class scr_Sprites : MonoBehaviour
{
    [Range(0, 1)]
    public float sizeMultipl = 1;

    // Use this for initialization
    void Awake()
    {
        // On a 1920×1080 screen at multiplier 1 this gives 64 × 54. The float divisors keep
        // fractional sizes.
        Vector2 size = new Vector2(Screen.width / 30f, Screen.height / 20f) * sizeMultipl;
        gameObject.GetComponent<RectTransform>().sizeDelta = size;
    }
}
