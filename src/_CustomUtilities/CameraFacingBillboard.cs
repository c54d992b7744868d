/*
 * Turns this object each frame to face the same way as the camera, keeping it parallel to the view
 * plane with the camera's up as its own up.
 */
using UnityEngine;

namespace _CustomUtilities
{
    public class CameraFacingBillboard : MonoBehaviour
    {
        public Camera active_camera;

        public Camera m_Camera
        {
            get
            {
                // Falls back to Camera.main and caches it; with no main camera the getter returns
                // null and Update does nothing.
                if (active_camera == null)
                {
                    active_camera = Camera.main;
                }
                return active_camera;
            }
        }
        void Update()
        {
            if (m_Camera)
            {
                transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward,
                    m_Camera.transform.rotation * Vector3.up);
            }
        }
    }
}
