/*
 * Fits the camera viewport to _TargetAspect once, in Start, by shrinking its height or its width
 * and centring it.
 */
using UnityEngine;

public class CameraAspectRatio : MonoBehaviour
{
    public Vector2 _TargetAspect;

    void Start()
    {
        float targetaspect = _TargetAspect.x / _TargetAspect.y;

        float windowaspect = (float)Screen.width / (float)Screen.height;

        float scaleheight = windowaspect / targetaspect;

        Camera camera = GetComponent<Camera>();

        // The window is narrower than the target. For example, 16:9 shown in a 4:3 window gives
        // scaleheight 0.75, so the height is 0.75 and y is 0.125.
        if (scaleheight < 1.0f)
        {
            Rect rect = camera.rect;

            rect.width = 1.0f;
            rect.height = scaleheight;
            rect.x = 0;
            rect.y = (1.0f - scaleheight) / 2.0f;

            camera.rect = rect;
        }
        else
        {
            // The window is wider than the target. For example, a 21:9 window against 16:9 gives
            // scaleheight 1.3125, so the width is about 0.762 and x is about 0.119.
            float scalewidth = 1.0f / scaleheight;

            Rect rect = camera.rect;

            rect.width = scalewidth;
            rect.height = 1.0f;
            rect.x = (1.0f - scalewidth) / 2.0f;
            rect.y = 0;

            camera.rect = rect;
        }
    }
}
