// Stand-in for the Unity engine's physics: box colliders on the world axes, rays against them, collisions and rigidbodies.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A box of the given size centred on its object, on the world axes.</summary>
    public class Collider : Component
    {
        /// <summary>
        /// Rays are tested against boxes in world axes from position and size alone, ignoring the
        /// rotation and scale that Unity's BoxCollider follows; Rigidbody has no Update, so
        /// velocity moves nothing and there is no gravity, unlike Unity's physics step.
        /// </summary>
        public Vector3 size = Vector3.one;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public class Collision
    {
        public readonly Collider collider;
        public Collision(Collider collider) { this.collider = collider; }
    }

    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;

        public void AddForce(Vector3 force, ForceMode mode) => velocity += force / mass;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            RaycastHit[] hits = RaycastAll(origin, direction, maxDistance);
            hitInfo = hits.FirstOrDefault();
            return hits.Length > 0;
        }

        /// <summary>The colliders the ray enters within maxDistance, nearest first; one it starts inside is not hit.</summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
        {
            Vector3 d = direction.normalized;
            float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z };
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider collider in Object.FindObjectsOfType<Collider>())
            {
                Vector3 c = collider.transform.position, h = collider.size / 2;
                float[] min = { c.x - h.x, c.y - h.y, c.z - h.z }, max = { c.x + h.x, c.y + h.y, c.z + h.z };
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    if (Math.Abs(dir[i]) < 1e-6f)
                    {
                        if (o[i] < min[i] || o[i] > max[i]) exit = float.NegativeInfinity;
                        continue;
                    }
                    float a = (min[i] - o[i]) / dir[i], b = (max[i] - o[i]) / dir[i];
                    enter = Math.Max(enter, Math.Min(a, b));
                    exit = Math.Min(exit, Math.Max(a, b));
                }
                if (enter > 0 && enter <= exit && enter <= maxDistance)
                    hits.Add(new RaycastHit { collider = collider, point = origin + d * enter, distance = enter });
            }
            return hits.OrderBy(hit => hit.distance).ToArray();
        }
    }
}
