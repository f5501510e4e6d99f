/*
 * Fits the attached camera's viewport to the screen area framed by two UI transforms as seen by a
 * source camera, and scales its orthographic size to match. Start picks the source camera once,
 * then LateUpdate recomputes the rect each frame after other scripts have moved the frame. It
 * turns the camera off while the top-left marker is inactive.
 */
using UnityEngine;
using Beebyte.Obfuscator;

/// <summary>
/// This script is recommended to be put on a camera that is used to draw the game. Each camera's rect will be adjusted
/// to cover the view area of the specified source camera, such as the UI camera. This allows the 3D camera's contents
/// to line up with the UI contents. If you disable or delete this script, don't forget to reset the camera's rectangle.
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
        mCam = GetComponent<Camera>();

        if (sourceCamera == null)
        {
            // Without an assigned camera, an object named Camera-UI is tried first, then
            // Camera.main.
            GameObject go = GameObject.Find("Camera-UI");
            if (go != null) sourceCamera = go.GetComponent<Camera>();
        }

        if (sourceCamera == null) sourceCamera = Camera.main;
    }

    void LateUpdate ()
    {
        if (topLeft != null && bottomRight != null)
        {
            if (topLeft.gameObject.activeInHierarchy)
            {
                // Screen coordinates of the transforms
                Vector3 a = sourceCamera.WorldToScreenPoint(topLeft.position);
                Vector3 b = sourceCamera.WorldToScreenPoint(bottomRight.position);
                // The rect is normalized with its origin at bottom-left, so the lower corner's b.y
                // is its y. For example, a=(100,500) and b=(300,200) on a 400x800 screen give
                // (0.25, 0.25, 0.5, 0.375) and an orthographic size of 0.375 × fullSize.
                Rect rect = new Rect(a.x / Screen.width, b.y / Screen.height,
                    (b.x - a.x) / Screen.width, (a.y - b.y) / Screen.height);

                // Calculate the new necessary orthographic size
                float orthographicSize = fullSize * rect.height;

                // Update the values
                if (rect != mCam.rect) mCam.rect = rect;
                if (mCam.orthographicSize != orthographicSize) mCam.orthographicSize = orthographicSize;
                mCam.enabled = true;
            }
            else
            {
                mCam.enabled = false;
            }
        }
    }
}
