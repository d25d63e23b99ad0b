/*
 * Scene singleton holding a rectangle in its own local space that marks the world's extent.
 * WorldPoints maps the four corners into world space through the current transform on each read,
 * so the result follows any move, turn or scale of the object. On start, an unset object root
 * falls back to this object's own transform.
 */
using elbeRo.Extensions;
using elbeRo.Singleton;
using UnityEngine;

namespace HorseHotel.GameLogic.World
{

    [AddComponentMenu("HorseHotel/GameLogic/World/WorldBounds")]
    public sealed class WorldBounds : WeakMonoBehaviourSingleton<WorldBounds>
    {
        [SerializeField]
        private Transform uiRoot;

        [SerializeField]
        private Transform objectRoot;

        [SerializeField]
        private Rect bounds;

        public Rect LocalBounds
        {
            get
            {
                return this.bounds;
            }
        }

        public Vector3[] WorldPoints
        {
            get
            {

                // The matrix is read fresh on each call rather than cached, so the points always
                // match the transform's current pose.
                Matrix4x4 localToWorldMatrix = this.transform.localToWorldMatrix;
                Vector3[] points = new Vector3[4];

                for (int i = 0; i < 4; i++)
                {
                    Vector2 point = this.bounds.GetLocalRectPoint(i);
                    // The 2D corner gets z = 0, so the corners lie in the object's local XY plane
                    // before the transform is applied.
                    points[i] = localToWorldMatrix.MultiplyPoint(point);
                }

                return points;

            }
        }

        protected override void OnStart()
        {

            base.OnStart();

            if (this.objectRoot == false)
            {
                this.objectRoot = this.cachedTransform;
            }

        }

    }
}
