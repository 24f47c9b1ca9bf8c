// Stand-in for Unity's 2D/3D physics types (plain stand-in, nothing is simulated): a Rigidbody2D keeps
// its velocity and the forces added to it; colliders are switches; the host raises the trigger and
// collision messages itself (Host.Send) and builds the Collision2D it passes.
namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public sealed class Rigidbody2D : Component
    {
        public float mass { get; set; } = 1f;
        public Vector2 velocity { get; set; }

        // Sum of the forces added in Force mode (Unity clears it each physics step; the host does).
        public Vector2 totalForce { get; set; }

        // An impulse changes the velocity at once; a force is kept for the physics step the host plays.
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse)
                velocity = velocity + force * (1f / mass);
            else
                totalForce = totalForce + force;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider { }

    public class Collider2D : Behaviour { }

    public class Collision2D
    {
        public Collision2D(GameObject other) { gameObject = other; }

        public GameObject gameObject { get; private set; }
    }
}
