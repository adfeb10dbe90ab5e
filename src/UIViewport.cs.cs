/*
 * Each late update projects two corner transforms through a source camera (the main camera by
 * default) and fits this camera's viewport rect and orthographic size to the screen area between
 * them.
 */
using UnityEngine;

/// <summary>
/// Attaching this camera to a parent scroll view will ensure that it can never see outside of its bounds.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;

    Camera mCam;

    void Start ()
    {
        mCam = camera;
        if (sourceCamera == null)
            sourceCamera = Camera.main;
    }

    void LateUpdate ()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // The rect origin is bottom-left, so x comes from topLeft and y from bottomRight, both
            // as 0–1 screen fractions.
            Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
                (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

            // The size shrinks with the rect: a rect of half the screen height gives half of
            // fullSize.
            float size = fullSize * rect.height;

            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != size) mCam.orthographicSize = size;
        }
    }
}
