// Stand-in for the engine's API, written for this game's scripts; it is not the engine.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A body of mass 1 with no gravity, drag or bouncing.
    /// </summary>
    public class Rigidbody2D : Component
    {
        internal Vector3 velocity;

        public void AddForce(Vector3 force)
        {
            velocity += force * PlayerLoop.fixedDeltaTime;
        }
    }

    /// <summary>
    /// A circle of the radius around its object's position.
    /// </summary>
    public class Collider2D : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }

        internal Collision2D(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }
    }

    /// <summary>
    /// The physics step: moves the bodies, then sends the collision and trigger messages of the
    /// touches that begin, last and end.
    /// </summary>
    internal static class Physics2D
    {
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Simulate()
        {
            List<Component> components = GameObject.scene.SelectMany(o => o.components).ToList();
            foreach (Rigidbody2D body in components.OfType<Rigidbody2D>())
            {
                body.transform.position += body.velocity * PlayerLoop.fixedDeltaTime;
            }

            Collider2D[] colliders = components.OfType<Collider2D>().ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Vector3 apart = a.transform.position - b.transform.position;
                    float reach = a.radius + b.radius;
                    if (a.gameObject != b.gameObject && apart.x * apart.x + apart.y * apart.y < reach * reach)
                    {
                        now.Add((a, b));
                    }
                }
            }

            foreach ((Collider2D a, Collider2D b) in now)
            {
                bool began = !touching.Contains((a, b));
                if (!a.isTrigger && !b.isTrigger)
                {
                    if (began && Live(a, b))
                    {
                        a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(b.gameObject));
                        b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(a.gameObject));
                    }
                    continue;
                }
                if (began)
                {
                    Tell("OnTriggerEnter2D", a, b);
                }
                Tell("OnTriggerStay2D", a, b);
            }
            foreach ((Collider2D a, Collider2D b) in touching.Except(now))
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Tell("OnTriggerExit2D", a, b);
                }
            }
            touching = now;
        }

        /// <summary>
        /// A touch of a destroyed object sends no further messages.
        /// </summary>
        private static bool Live(Collider2D a, Collider2D b) => !a.gameObject.destroyed && !b.gameObject.destroyed;

        private static void Tell(string methodName, Collider2D a, Collider2D b)
        {
            if (Live(a, b))
            {
                a.gameObject.SendMessage(methodName, b);
                b.gameObject.SendMessage(methodName, a);
            }
        }
    }
}
