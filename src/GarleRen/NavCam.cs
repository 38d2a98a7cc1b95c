/*
 * A camera behaviour base that makes sure a Camera component exists in Awake, adding one if
 * needed, and then calls the _Awake hook for subclasses. getWorldPoint raycasts from a screen
 * point up to 1000 units against a layer mask.
 */
using UnityEngine;

namespace GarleRen
{
    public class NavCam : MonoBehaviour
    {
        public Camera cam;

        /// <summary>
        /// Subclasses override this instead of Awake, so the camera is already set when their setup
        /// runs.
        /// </summary>
        protected virtual void _Awake() { }

        protected void Awake()
        {
            cam = GetComponent<Camera>();

            //auto add camera
            if (cam == null)
            {
                cam = gameObject.AddComponent<Camera>();
            }

            _Awake();
        }

        protected Vector3 getWorldPoint(Vector2 screenPoint, LayerMask hitMask)
        {
            if (cam != null)
            {
                Ray ray = cam.ScreenPointToRay(screenPoint);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 1000, hitMask))
                {
                    return hit.point;
                }
            }
            else
            {
                Debug.Log("No camera found");
            }

            // Returned both for a miss and for a missing camera, so a caller cannot tell those
            // apart from a real hit at the origin.
            return Vector3.zero;
        }
    }
}
