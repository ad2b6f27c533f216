// Stand-in for TouchScript's TouchScript.Gestures.TapGesture and TransformGesture (touch gestures as events), written from the game's callers.
//
// There are no touches here: the host fires a gesture itself.
//   tapGesture.Fire(_screenPosition);                         sets ScreenPosition (default: 0,0), raises Tapped
//   transformGesture.Fire(_deltaPosition, _deltaScale);      sets DeltaPosition and DeltaScale, raises Transformed
// A gesture whose component is disabled or whose GameObject is inactive ignores Fire, as it would ignore touches.
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
    public class TapGesture : MonoBehaviour
    {
        public event EventHandler<EventArgs> Tapped;

        /// <summary>
        /// Where on the screen, in pixels, the last tap was.
        /// </summary>
        public Vector2 ScreenPosition { get; private set; }

        public void Fire(Vector2 _screenPosition = default(Vector2))
        {
            if (!isActiveAndEnabled)
            {
                return;
            }
            ScreenPosition = _screenPosition;
            Tapped?.Invoke(this, EventArgs.Empty);
        }
    }

    public class TransformGesture : MonoBehaviour
    {
        /// <summary>
        /// Where the screen movement is projected; the game only copies it between gestures.
        /// </summary>
        public enum ProjectionType
        {
        }

        /// <summary>
        /// Which transformations the gesture reports; the game only copies it between gestures.
        /// </summary>
        [Flags]
        public enum TransformType
        {
            Translation = 1,
            Scaling = 4
        }

        public event EventHandler<EventArgs> Transformed;

        public ProjectionType Projection { get; set; }
        public Vector3 ProjectionPlaneNormal { get; set; }
        public TransformType Type { get; set; } = TransformType.Translation | TransformType.Scaling;
        public float MinScreenPointsDistance { get; set; }
        public float ScreenTransformThreshold { get; set; }

        /// <summary>
        /// The movement of the last change in world units.
        /// </summary>
        public Vector3 DeltaPosition { get; private set; }

        /// <summary>
        /// The scale factor of the last change: 1 is no change, above 1 the fingers spread.
        /// </summary>
        public float DeltaScale { get; private set; } = 1f;

        public void Fire(Vector3 _deltaPosition, float _deltaScale)
        {
            if (!isActiveAndEnabled)
            {
                return;
            }
            DeltaPosition = _deltaPosition;
            DeltaScale = _deltaScale;
            Transformed?.Invoke(this, EventArgs.Empty);
        }
    }
}
