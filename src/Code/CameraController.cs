/*
 * Turns TouchScript transform gestures into camera motion on a rig where a Pivot child holds a
 * WorldCam child. Two-finger gestures pan the Pivot within a fixed rectangle. Manipulation
 * gestures move the camera inside the pivot within a fixed height range. Both handlers run from a
 * gesture's Transformed event, subscribed while the component is enabled or through Hook.
 * ZoomToPos and Orbit360 drive the same two transforms with DOTween, so Awake must have found them
 * before any of these run.
 */
using System;
using DG.Tweening;
using Gamelogic.Extensions;
using TouchScript.Gestures;
using UnityEngine;

namespace Code
{
    public class CameraController : Lib.Singleton<CameraController>
    {
        public TransformGesture TwoFingerMoveGesture;
        public TransformGesture ManipulationGesture;

        public float PanSpeed = 200f;
        public float RotationSpeed = 200f;
        public float ZoomSpeed = 10f;

        /// <summary>
        /// The camera's local offset inside the Pivot, taken at Awake; ZoomToPos tweens back to it,
        /// undoing any manual zoom.
        /// </summary>
        private Vector3 camLocalBasePos;
        
        public Transform Pivot;
        private Transform cam;
        
        public override void Awake()
        {
            base.Awake();
            Pivot = transform.Find("Pivot");
            cam = transform.Find("Pivot/WorldCam");
            camLocalBasePos = cam.transform.localPosition;
        }

        void OnEnable()
        {
            TwoFingerMoveGesture.Transformed += twoFingerTransformHandler;
            ManipulationGesture.Transformed += manipulationTransformedHandler;
        }

        void OnDisable()
        {
            TwoFingerMoveGesture.Transformed -= twoFingerTransformHandler;
            ManipulationGesture.Transformed -= manipulationTransformedHandler;
        }

        void manipulationTransformedHandler(object sender, System.EventArgs e)
        {
            var gesture = sender as TransformGesture;
            var z = cam.transform.localPosition.z;
            // Zoom uses the pinch ratio minus one: a DeltaScale of 1.1 with ZoomSpeed 10 moves the
            // camera one unit along its forward axis, and a ratio below one moves it back. The
            // local z saved above is then restored, so only x and y change.
            cam.transform.localPosition += cam.transform.forward * (gesture.DeltaScale - 1) * ZoomSpeed;
            cam.transform.SetLocalZ(z);
            //check zoom range to be in boundaries
            if (cam.transform.localPosition.y < 7)
            {
                // Clamping also resets x to 0, so after a clamp the camera sits centred over the
                // pivot.
                cam.transform.localPosition = new Vector3(0f, 7f, z);
            }
            if (cam.transform.localPosition.y > 20)
            {
                cam.transform.localPosition = new Vector3(0f, 20f, z);
            }
            
        }
        
        void twoFingerTransformHandler(object sender, System.EventArgs e)
        {
            // The delta, with x and z negated, is rotated by the Pivot's rotation and scaled by
            // PanSpeed, so the pan direction follows the pivot's current heading.
            var gesture = sender as TransformGesture;
            // Move gesture (flat objects)
            Pivot.localPosition += Pivot.rotation * new Vector3(-gesture.DeltaPosition.x, gesture.DeltaPosition.y, -gesture.DeltaPosition.z) * PanSpeed;
            
            //check cam move to be in deadzone
            if (Pivot.localPosition.x < -30)
            {
                // The pivot is kept within x -30..30 and z -28..22, with each axis clamped on its
                // own; y is never limited.
                Pivot.localPosition = new Vector3(-30f, Pivot.localPosition.y, Pivot.localPosition.z);
            }
            if (Pivot.localPosition.x > 30)
            {
                Pivot.localPosition = new Vector3(30f, Pivot.localPosition.y, Pivot.localPosition.z);
            }
            if (Pivot.localPosition.z < -28)
            {
                Pivot.localPosition = new Vector3(Pivot.localPosition.x, Pivot.localPosition.y, -28f);
            }
            if (Pivot.localPosition.z > 22)
            {
                Pivot.localPosition = new Vector3(Pivot.localPosition.x ,Pivot.localPosition.y, 22f);
            }
        }
    

        /// <summary>
        /// Adds both handlers to the given gesture, so that one gesture both pans and zooms; Unhook
        /// must get the same gesture to detach them.
        /// </summary>
        public void Hook(TransformGesture _transformGesture)
        {
            _transformGesture.Transformed += twoFingerTransformHandler;
            _transformGesture.Transformed += manipulationTransformedHandler;
        }

        public void Unhook(TransformGesture _transformGesture)
        {
            _transformGesture.Transformed -= twoFingerTransformHandler;
            _transformGesture.Transformed -= manipulationTransformedHandler;
        }

        public void ZoomToPos(Vector3 pos, float time)
        {
            // The Pivot tweens to a world position, while the camera returns in local space to its
            // Awake offset over the same time.
            Pivot.transform.DOMove(pos, time);
            cam.transform.DOLocalMove(camLocalBasePos, time);
        }

        public void Orbit360(float time)
        {
            Pivot.transform.localEulerAngles = new Vector3(0, 0, 0f);
            // SetRelative with FastBeyond360 makes a full turn rather than treating 0 to 360 as no
            // change. The completion callback resets the rotation to identity, and a second call
            // mid-tween snaps back to zero first.
            Pivot.transform.DOLocalRotate(new Vector3(0, 360, 0), time, RotateMode.FastBeyond360).SetRelative().SetEase(Ease.InOutQuad).OnComplete(() => Pivot.transform.localRotation = Quaternion.identity);
        }
    }
}
