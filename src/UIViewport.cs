using UnityEngine;

/// <summary>
/// Example script showing it is possible to make a camera vieweport track an arbitrary object on the screen.
/// Can be useful to show some models full-screen for character exhibition scenes, for instance.
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;     // Main camera used to render the 3D scene
    public Transform topLeft;       // Object whose position will be used to update the top-left corner of the viewport
    public Transform bottomRight;   // Object whose position will be used to update the bottom-right corner of the viewport
    public float fullSize = 1f;     // Field of view of the camera when the viewport is at its largest

    Camera mCam;

    void Start()
    {
        mCam = camera;
        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // Viewport rects run 0..1 from the bottom-left corner, and screen y grows upward, so
            // br.y is the bottom edge. Example on 800x600: tl (100,500) and br (300,200) give
            // (0.125, 0.333, 0.25, 0.5).
            Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

            // The orthographic size scales with the rect height, so the framed object keeps its
            // on-screen scale. fullSize is the size at full height.
            float size = fullSize * rect.height;

            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != size) mCam.orthographicSize = size;
        }
    }
}
