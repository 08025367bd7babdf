// Stand-in for the Unity engine's 2D physics components (UnityEngine.Rigidbody2D, Collider2D,
// CircleCollider2D, Joint2D, Collision2D): there is no simulation, so they hold their settings and
// every reaction force and torque is zero.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
    }

    public class Collider2D : Behaviour
    {
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody { get; set; }
        public bool enableCollision { get; set; }
        public float breakForce { get; set; } = float.PositiveInfinity;
        public float breakTorque { get; set; } = float.PositiveInfinity;

        public Rigidbody2D attachedRigidbody
        {
            get { return gameObject?.GetComponent<Rigidbody2D>(); }
        }

        public Vector2 reactionForce
        {
            get { return Vector2.zero; }
        }

        public float reactionTorque
        {
            get { return 0f; }
        }

        public Vector2 GetReactionForce(float timeStep)
        {
            return reactionForce;
        }

        public float GetReactionTorque(float timeStep)
        {
            return reactionTorque;
        }
    }
}
