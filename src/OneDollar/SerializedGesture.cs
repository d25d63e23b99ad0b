using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace OneDollar
{
    /// <summary>
    /// Gesture path with corresponding name.
    /// </summary>
    [System.Serializable]
    public class SerializedGesture : ScriptableObject
    {
        public string gestureName;

        [HideInInspector]
        public List<TimePoint> points;

        /// <summary>
        /// Gets the path in screenspace relative to the specified size and scale.
        /// This is generated based on the point cloud.
        /// </summary>
        /// <returns>
        /// The path.
        /// </returns>
        public List<Vector3> GetPath(
            float particleTrailScale,
            CanvasScaler scaler
        ) {
            List<Vector3> result = new List<Vector3>();
            // No points, or a null list, gives an empty path.
            if (points == null || points.Count == 0) {
                return result;
            }

            // Calculate original bounding box
            List<Vector2> original = new List<Vector2>();
            for (int i = 0; i < points.Count; i++) {
                original.Add(points[i].ToVector2());
            }
            Rect originalBB = UnistrokeUtils.FindBoundingBox(original);

            // Normalise our points
            List<Vector2> normalized = new List<Vector2>();
            for (int i = 0; i < original.Count; i++) {
                // Each axis is mapped into 0..1 of the box separately. If the box has zero width
                // or height, that axis collapses to 0.
                normalized.Add(Rect.PointToNormalized(
                    originalBB,
                    original[i]
                ));
            }

            // We're no going to have a certain size, so apply it now
            Rect sizeBB = new Rect(
                0,
                0,
                scaler.referenceResolution.x * particleTrailScale,
                scaler.referenceResolution.x * particleTrailScale
            );
            // The target is a square with side reference width * scale, for example 1080 * 0.5 =
            // 540. Since each axis was normalized on its own, a wide gesture is stretched to a
            // square.
            List<Vector2> sized = new List<Vector2>();
            for (int i = 0; i < normalized.Count; i++) {
                sized.Add(Rect.NormalizedToPoint(
                    sizeBB,
                    normalized[i]
                ));
            }

            // Recalculate the sized bounding box to get center
            Rect resultingBB = UnistrokeUtils.FindBoundingBox(sized);

            // Translate to the right place
            // The offset is half the sized box. The sized points span 0 to side on each axis, so
            // for a side of 540 the centre lies at 270,270.
            List<Vector2> centered = UnistrokeUtils.TranslateTo(
                sized,
                -new Vector2(
                    resultingBB.width / 2,
                    resultingBB.height / 2
                ),
                false
            );

            // Convert to vector3
            for (int i = 0; i < centered.Count; i++) {
                // y is negated to flip the path vertically, and z is left at 0.
                result.Add(new Vector2(
                    centered[i].x,
                    -centered[i].y
                ));
            }

            return result;
        }
    }

    /// <summary>
    /// Point that holds additional data for use in gesture system.
    /// It basically has the same use as a Vector3, but should only be handled inside the gesture frame.
    /// </summary>
    [System.Serializable]
    public struct TimePoint
    {
        public float x;
        public float y;
        /// <summary>
        /// Time is stored with each point, but GetPath and Distance ignore it.
        /// </summary>
        public float time;

        public TimePoint(float x, float y, float time) 
        {
            this.x = x;
            this.y = y;
            this.time = time;
        }

        public TimePoint(Vector2 point, float time)
        {
            this.x = point.x;
            this.y = point.y;
            this.time = time;
        }

        public static TimePoint Zero 
        {
            get {
                return new TimePoint(0, 0, 0);
            }
        }

        public float Distance(TimePoint other) 
        {
            return Vector2.Distance(this.ToVector2(), other.ToVector2());
        }

        public Vector2 ToVector2() 
        {
            return new Vector2(x, y);
        }
    }

}
