/*
 * Each LateUpdate, fits this camera's viewport to the screen area between two markers as seen by
 * sourceCamera, which defaults to the main camera. It also scales orthographicSize by that area's
 * height fraction.
 */
using UnityEngine;

[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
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
		if (sourceCamera == null) sourceCamera = Camera.main;
	}
	
	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 topLeftPos = sourceCamera.WorldToScreenPoint(topLeft.position);
			
			Vector3 bottomRightPos = sourceCamera.WorldToScreenPoint(bottomRight.position);
			
			// Screen y grows upward, so bottomRight supplies y. For example, markers at screen y
			// 600 and 200 on an 800-pixel screen give y 0.25 and height 0.5.
			Rect cameraRect = new Rect(
				topLeftPos.x / Screen.width,
				bottomRightPos.y / Screen.height,
				(bottomRightPos.x - topLeftPos.x) / Screen.width,
				(topLeftPos.y - bottomRightPos.y) / Screen.height
				);
			
			float size = fullSize * cameraRect.height;
			
			// Update cameraRect
			if (cameraRect != mCam.rect)
			{
				mCam.rect = cameraRect;
			}
			
			// Update orthographicSize
			if (mCam.orthographicSize != size)
			{
				mCam.orthographicSize = size;
			}
		}
	}
}
