// Stand-in for the Unity engine: box colliders, gravity, ray casts and trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider { }

    public class CharacterController : Collider
    {
        float _fall;

        public void Move(Vector3 motion)
        {
            transform.position += motion;
            Physics.Land(gameObject);
        }

        // Speed is per second, sideways only; the fall builds up until it stands on something.
        public void SimpleMove(Vector3 speed)
        {
            _fall -= Physics.gravity * Time.deltaTime;
            transform.position += new Vector3(speed.x, _fall, speed.z) * Time.deltaTime;
            if (Physics.Land(gameObject)) _fall = 0;
        }
    }

    public class Rigidbody : Component
    {
        internal float fall;

        public void MovePosition(Vector3 position) => transform.position = position;
    }

    public struct RaycastHit
    {
        public float distance;
    }

    public static class Physics
    {
        internal const float gravity = 9.81f;

        // Every collider is a box: the object's position at its centre, its scale as its size.
        static IEnumerable<Collider> Boxes() =>
            Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();

        static float Axis(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;

        static bool Overlap(Transform a, Transform b)
        {
            for (int i = 0; i < 3; i++)
                if (Math.Abs(Axis(a.position, i) - Axis(b.position, i)) * 2 >= Axis(a.localScale, i) + Axis(b.localScale, i)) return false;
            return true;
        }

        // Puts the object on top of a solid box it has sunk into; true when it landed.
        internal static bool Land(GameObject self)
        {
            var t = self.transform;
            var ground = Boxes().FirstOrDefault(c => c.gameObject != self && !c.isTrigger && Overlap(t, c.transform));
            if (ground == null) return false;
            t.position.y = ground.transform.position.y + (ground.transform.localScale.y + t.localScale.y) / 2;
            return true;
        }

        // The nearest box the ray meets, leaving out those that hold its origin.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            float best = float.MaxValue;
            foreach (var box in Boxes())
            {
                float near = 0, far = maxDistance;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    float o = Axis(origin, i) - Axis(box.transform.position, i), d = Axis(direction, i), h = Axis(box.transform.localScale, i) / 2;
                    inside &= Math.Abs(o) <= h;
                    if (d == 0) { if (Math.Abs(o) > h) far = -1; continue; }
                    near = Math.Max(near, Math.Min((-h - o) / d, (h - o) / d));
                    far = Math.Min(far, Math.Max((-h - o) / d, (h - o) / d));
                }
                if (!inside && near <= far) best = Math.Min(best, near);
            }
            hitInfo = new RaycastHit { distance = best };
            return best <= maxDistance;
        }

        internal static void Step(float deltaTime)
        {
            foreach (var body in Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null))
            {
                body.fall -= gravity * deltaTime;
                body.transform.position.y += body.fall * deltaTime;
                if (Land(body.gameObject)) body.fall = 0;
            }
            // A mover's box coming to overlap another, one of them a trigger, tells both once.
            var touching = new HashSet<(Collider, Collider)>();
            foreach (var mover in Boxes().Where(c => c.GetComponent<CharacterController>() != null || c.GetComponent<Rigidbody>() != null))
                foreach (var other in Boxes())
                    if (other.gameObject != mover.gameObject && (mover.isTrigger || other.isTrigger) && Overlap(mover.transform, other.transform)
                        && touching.Add((mover, other)) && !Engine.touching.Contains((mover, other)))
                    {
                        Engine.Send(mover.gameObject, "OnTriggerEnter", other);
                        Engine.Send(other.gameObject, "OnTriggerEnter", mover);
                    }
            Engine.touching = touching;
        }
    }
}
