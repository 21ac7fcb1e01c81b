// Stand-in for the Unity engine, not Unity: colliders taken as boxes that the host places, and rays against them.
// No rigid-body simulation: wheel torques and steer angles are only kept.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
    }

    // An axis-aligned box of the given size about the object's position.
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class WheelCollider : Collider
    {
        public float radius = 0.5f;
        public float suspensionDistance = 0.3f;
        public float motorTorque { get; set; }
        public float brakeTorque { get; set; }
        public float steerAngle { get; set; }
        public float rpm { get; set; }

        // A cast down from the wheel over its radius and suspension.
        public bool GetGroundHit(out WheelHit hit)
        {
            RaycastHit ground;
            bool touches = Physics.Raycast(transform.position, Vector3.down, out ground, radius + suspensionDistance);
            hit = new WheelHit { point = ground.point };
            return touches;
        }
    }

    public struct WheelHit
    {
        public Vector3 point;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        // The nearest box ahead of the origin; a box the ray starts in is not hit, as in Unity.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            direction = direction * (1f / direction.magnitude);
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                Vector3 centre = box.transform.position;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = Axis(origin, axis), d = Axis(direction, axis), c = Axis(centre, axis), half = Axis(box.size, axis) / 2f;
                    if (Math.Abs(d) < 1e-9f)
                    {
                        if (Math.Abs(o - c) > half)
                        {
                            far = float.NegativeInfinity;
                        }
                        continue;
                    }
                    float t1 = (c - half - o) / d, t2 = (c + half - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near >= 0f && near <= far && near <= maxDistance && near < hitInfo.distance)
                {
                    hitInfo = new RaycastHit { distance = near, point = origin + direction * near };
                }
            }
            return !float.IsPositiveInfinity(hitInfo.distance);
        }

        static float Axis(Vector3 v, int axis)
        {
            return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
        }
    }
}
