/*
 * Drives an orbit camera from Lean Touch finger events: the finger handlers turn a one-finger drag
 * into yaw and pitch and a two-finger pinch into an orbit distance, and Refresh turns those into a
 * pose for a separate target transform. Update then eases the camera's own transform towards that
 * target each frame instead of snapping to it. The angles, distance and pinch center are state
 * shared between the handlers and Refresh, so a zoom change only shows when the next drag calls
 * Refresh. OnEnable and Reset rebuild the angles from the target, and OnDisable saves the target
 * pose for keepLastPosition.
 */
using UnityEngine;

using VirtualSky;
using GarleRen;

namespace GarleRen
{
    public class NavCamOrbital : NavCam
    {
        private Transform target;
        private CharacterController controller;
        private Vector3 startCamPos;
        public bool preservPosition = true;
        public bool keepLastPosition = false;
        /// <summary>
        /// Only ZOOM changes behaviour in OnFingerSet; rotation is keyed on curFinger, not on the
        /// mode.
        /// </summary>
        private FlyMode mode = FlyMode.IDLE;
        private Lean.Touch.LeanFinger curFinger, secondFinger;
        private Vector3 initPos;
        private Quaternion initRot;
        private Vector3 lastPos;
        private Quaternion lastRot;
        /// <summary>
        /// Extra easing speed added while a gesture is active (8 for rotate, 5 for zoom) and reset
        /// to 0 on any finger up.
        /// </summary>
        private float addedSpeed = 0;
        public float speed = 6f;
        public float zoomPower = 0.15f;

        public float xSpeed = 600.0f;
        public float ySpeed = 200.0f;
        public float yMinLimit = -20f;
        public float yMaxLimit = 80f;
        [HideInInspector]
        public float distance = 1.0f;
        public float distanceMin = 0.2f;
        public float distanceMax = 1.2f;
        /// <summary>
        /// Point the orbit circles; it stays at the default zero until the first finger down sets
        /// it.
        /// </summary>
        protected Vector3 pinchCenter;
        public Vector3 offset = Vector3.zero;

        /// <summary>
        /// Yaw (x) and pitch (y) in degrees, kept across drags so each drag adds to the current
        /// orientation.
        /// </summary>
        private float x = 0.0f;
        private float y = 0.0f;

        private bool isPaused = false;

        /// <summary>
        /// Called on awake; stores the initial transform, ensures a camera exists and creates the orbit target.
        /// </summary>
        /// 
        protected override void _Awake()
        {
            initPos = transform.position;
            initRot = transform.rotation;
            cam = GetComponent<Camera>();
            if (cam == null)
            {
                cam = gameObject.AddComponent<Camera>();
            }
            // The target is its own GameObject, so Refresh can move it at once while Update moves
            // the camera towards it gradually.
            target = new GameObject("OrbitalCamTarget").transform;
            controller = target.gameObject.AddComponent<CharacterController>();
            controller.center = new Vector3(0f, 0f, 0f);
            controller.radius = 0.01f;
            controller.height = 0.01f;
        }

        public void Reset()
        {

            curFinger = secondFinger = null;
            if (target != null)
            {
                // keepLastPosition wins over preservPosition; lastPos is only filled in by
                // OnDisable, so before any disable it holds its default zero.
                if (keepLastPosition)
                {
                    target.position = lastPos;
                    target.rotation = lastRot;
                }
                else if (preservPosition || target.position == Vector3.zero)
                {
                    target.position = initPos;
                    target.rotation = initRot;
                }

                // Angles and distance are read back from the target so the next drag continues
                // from the restored pose instead of jumping.
                Vector3 angles = target.eulerAngles;
                x = angles.y;
                y = angles.x;
                distance = Vector3.Distance(pinchCenter, target.position);
            }

            mode = FlyMode.IDLE;

        }

        private void OnEnable()
        {
            // Reset runs before subscribing so no handler sees stale finger references.
            Reset();

            Lean.Touch.LeanTouch.OnFingerDown += OnFingerDown;
            Lean.Touch.LeanTouch.OnFingerSet += OnFingerSet;
            Lean.Touch.LeanTouch.OnFingerUp += OnFingerUp;
        }
        private void OnDisable()
        {
            Lean.Touch.LeanTouch.OnFingerDown -= OnFingerDown;
            Lean.Touch.LeanTouch.OnFingerSet -= OnFingerSet;
            Lean.Touch.LeanTouch.OnFingerUp -= OnFingerUp;
            mode = FlyMode.IDLE;

            if (target != null)
            {
                // Saved here so a later Reset with keepLastPosition can return to this pose.
                lastPos = target.position;
                lastRot = target.rotation;
            }

        }

        public void Pause(bool isPaused)
        {
            // Returning on an unchanged state stops the same handlers being added or removed
            // twice.
            if (isPaused == this.isPaused)
            {
                return;
            }
            this.isPaused = isPaused;
            if (isPaused)
            {
                Lean.Touch.LeanTouch.OnFingerDown -= OnFingerDown;
                Lean.Touch.LeanTouch.OnFingerSet -= OnFingerSet;
                Lean.Touch.LeanTouch.OnFingerUp -= OnFingerUp;
            }
            else
            {
                Lean.Touch.LeanTouch.OnFingerDown += OnFingerDown;
                Lean.Touch.LeanTouch.OnFingerSet += OnFingerSet;
                Lean.Touch.LeanTouch.OnFingerUp += OnFingerUp;
            }

        }


        void Update()
        {
            if (target == null || isPaused)
            {
                return;
            }
            // The factor is a fraction per frame: at 60 fps, dt 0.0167 × (6 + 8) ≈ 0.23 of the
            // remaining gap is closed during a drag, and Lerp clamps any factor above 1.
            transform.position = Vector3.Lerp(transform.position, target.position, Time.deltaTime * (speed + addedSpeed));
            transform.rotation = Quaternion.Slerp(transform.rotation, target.rotation, Time.deltaTime * (speed + addedSpeed));
        }

        public void OnFingerDown(Lean.Touch.LeanFinger finger)
        {


            // Only the first two fingers are tracked; a third finger down changes nothing.
            if (curFinger == null)
            {
                curFinger = finger;
                pinchCenter = Vector3.up * 0.05f;
                mode = FlyMode.ROTATE;
            }
            else if (secondFinger == null)
            {
                secondFinger = finger;
                mode = FlyMode.ZOOM;
            }

        }
        public void OnFingerSet(Lean.Touch.LeanFinger finger)
        {


            // Rotation runs before the zoom below, so Refresh in this frame uses the distance from
            // before this frame's zoom.
            if (curFinger == finger)
            {
                doRotateAround(finger);
            }

            switch (mode)
            {
                case FlyMode.ZOOM:
                    // Called for every moving finger, but doZoom(finger) only acts for curFinger,
                    // so the zoom runs once per frame.
                    doZoom(finger);
                    break;
                case FlyMode.ROTATE:
                    break;
                default:
                    break;
            }

        }
        public void OnFingerUp(Lean.Touch.LeanFinger finger)
        {

            // Lifting either finger sets IDLE, yet if curFinger stays down it keeps rotating,
            // because rotation does not check the mode.
            if (curFinger == finger)
            {
                curFinger = null;
            }
            if (secondFinger == finger)
            {
                secondFinger = null;
            }
            addedSpeed = 0;
            mode = FlyMode.IDLE;

        }

        public void doZoom(float zoom)
        {
            // Example: zoom 10, zoomPower 0.15, dt 0.02 gives 0.03, so distance 1.0 becomes 0.97,
            // then clamped to distanceMin..distanceMax.
            zoom = zoom * zoomPower * Time.deltaTime;
            distance -= zoom;
            distance = Mathf.Clamp(distance, distanceMin, distanceMax);
        }

        public float getPercentDistance(Vector2 screenPos1, Vector2 screenPos2)
        {
            // Positions become percent of screen size so pinch speed does not depend on
            // resolution: on 1000×500, (0,0) and (500,250) map to (0,0) and (50,50), distance ≈
            // 70.7.
            Vector2 screenPos1Percent = new Vector2(screenPos1.x * 100 / Screen.width, screenPos1.y * 100 / Screen.height);
            Vector2 screenPos2Percent = new Vector2(screenPos2.x * 100 / Screen.width, screenPos2.y * 100 / Screen.height);

            return Vector2.Distance(screenPos1Percent, screenPos2Percent);
        }

        protected void doZoom(Lean.Touch.LeanFinger finger)
        {

            if (curFinger == finger && secondFinger != null)
            {
                float curDistance = getPercentDistance(curFinger.LastScreenPosition, secondFinger.LastScreenPosition);
                float thisDistance = getPercentDistance(curFinger.ScreenPosition, secondFinger.ScreenPosition);

                addedSpeed = 5;
                // Spreading the fingers makes thisDistance larger, so the argument is positive and
                // distance shrinks (zoom in); pinching gives the reverse.
                doZoom(-(curDistance - thisDistance));
            }

        }

        protected void doRotateAround(Lean.Touch.LeanFinger finger)
        {

            if (curFinger == finger)
            {
                addedSpeed = 8;

                Vector2 screenPosPercent = NavCamOrbital.Percent(new Vector2(finger.ScreenPosition.x - finger.LastScreenPosition.x, finger.ScreenPosition.y - finger.LastScreenPosition.y));
                if (secondFinger != null)
                {

                    Vector2 screenPosPercent2 = NavCamOrbital.Percent(new Vector2(secondFinger.ScreenPosition.x - secondFinger.LastScreenPosition.x, secondFinger.ScreenPosition.y - secondFinger.LastScreenPosition.y));
                    // With two fingers down, both deltas are summed, so a two-finger drag also
                    // rotates and moves about twice as fast.
                    screenPosPercent = new Vector2(screenPosPercent.x + screenPosPercent2.x, screenPosPercent.y + screenPosPercent2.y);
                }

                // Example: on 1000×500 a (10,5) pixel move gives (0.01,0.01) × 400 = (4,4).
                Refresh(screenPosPercent * 400);
            }
        }

        public static Vector2 Percent(Vector2 screenDelta)
        {
            return new Vector2(screenDelta.x / Screen.width, screenDelta.y / Screen.height);
        }

        public void Refresh(Vector2 dragMove)
        {
            // Yaw is scaled by distance, so drags turn less when zoomed in: with (4,4), distance
            // 1, dt 0.016, x grows by 4×600×0.02×0.016 ≈ 0.77°, and y falls by about 0.26°.
            x += dragMove.x * xSpeed * distance * 0.02f * Time.deltaTime;
            y -= dragMove.y * ySpeed * 0.02f * Time.deltaTime;

            y = ClampAngle(y, yMinLimit, yMaxLimit);

            Quaternion rotation = Quaternion.Euler(y, x, 0);

            // Position the camera behind the target
            Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);

            // Rotating (0,0,-distance) puts the target on a sphere of radius distance around
            // pinchCenter, facing it.
            Vector3 position = rotation * negDistance + pinchCenter;

            target.rotation = rotation;
            target.position = position + offset;
        }

        public static float ClampAngle(float angle, float min, float max)
        {
            // Only one 360° wrap is applied before clamping: -380 becomes -20, which is then
            // clamped to min..max.
            if (angle < -360F)
            {
                angle += 360F;
            }

            if (angle > 360F)
            {
                angle -= 360F;
            }
            return Mathf.Clamp(angle, min, max);
        }

        public enum FlyMode
        {
            IDLE,
            ROTATE,
            ZOOM
        }
    }
}
