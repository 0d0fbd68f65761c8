using UnityEngine;

/// <summary>
/// Attaching this component to the specified gameObject allows you to control the camera's viewport based on the specified corners.
/// </summary>

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera; // The camera to copy. If null, Camera.main will be used instead.
	public Transform topLeft; // Optional transform specifying the top-left corner of the viewport
	public Transform bottomRight; // Optional transform specifying the bottom-right corner of the viewport
	public float fullSize = 1f; // Scaling factor used when only the bottom-right point is specified

	Camera mCam;

	void Start ()
	{
		mCam = camera;

		if (sourceCamera == null)
		{
			sourceCamera = Camera.main;
		}
	}

	void LateUpdate ()
	{
		// Both corners must be set; with either missing the viewport and size are left as they
		// were.
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen pixels become 0..1 viewport units; the bottom-right y is the lower edge
			// because screen y grows upward.
			Rect sourceRect = new Rect(
			tl.x / Screen.width,
			br.y / Screen.height,
			(br.x - tl.x) / Screen.width,
			(tl.y - br.y) / Screen.height
			);

			// Size follows the viewport height, so a rect half the screen tall gives half of
			// fullSize.
			float size = fullSize * sourceRect.height;

			// Writes happen only on change, so a steady rect costs no camera update each frame.
			if (sourceRect != mCam.rect) mCam.rect = sourceRect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
