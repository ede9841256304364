// Stand-in for the Unity engine (not Unity itself): rigidbodies that move by their velocity, colliders, no collision detection.
namespace UnityEngine;

public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

public class Rigidbody : Component
{
    public Vector3 velocity { get; set; }
    public Vector3 angularVelocity { get; set; }
    public float drag { get; set; }
    public float angularDrag { get; set; } = 0.05f;
    public float mass { get; set; } = 1f;
    public bool useGravity { get; set; } = true;
    public bool isKinematic { get; set; }
    public Vector3 centerOfMass { get; set; }
    public Vector3 position { get => transform.position; set => transform.position = value; }
    public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
    Vector3 accel;

    public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
    {
        if (mode == ForceMode.Force) accel += f / mass;
        else if (mode == ForceMode.Acceleration) accel += f;
        else velocity += mode == ForceMode.Impulse ? f / mass : f;
    }
    public void AddRelativeForce(Vector3 f, ForceMode mode = ForceMode.Force) => AddForce(transform.rotation * f, mode);
    public void MovePosition(Vector3 p) => transform.position = p;
    public void MoveRotation(Quaternion r) => transform.rotation = r;

    // One step: forces, damping as PhysX (v /= 1 + drag*dt), then motion. Gravity is not applied (there is no ground).
    internal void Step(float dt)
    {
        if (isKinematic || destroyed || !gameObject.activeInHierarchy) { accel = Vector3.zero; return; }
        velocity = (velocity + accel * dt) / (1f + drag * dt);
        angularVelocity = angularVelocity / (1f + angularDrag * dt);
        accel = Vector3.zero;
        if (velocity.sqrMagnitude > 0) transform.position += velocity * dt;
        float m = angularVelocity.magnitude;
        if (m > 1e-6f) transform.rotation = Quaternion.AngleAxis(m * dt * Mathf.Rad2Deg, angularVelocity / m) * transform.rotation;
    }
}

public class Collider : Component
{
    public bool enabled { get; set; } = true;
    public bool isTrigger { get; set; }
    public Rigidbody attachedRigidbody => gameObject.GetComponentInParent<Rigidbody>();
}
public class BoxCollider : Collider
{
    public Vector3 center { get; set; }
    public Vector3 size { get; set; } = Vector3.one;
}
public class SphereCollider : Collider
{
    public Vector3 center { get; set; }
    public float radius { get; set; } = 0.5f;
}
public class MeshCollider : Collider { public bool convex { get; set; } }

// Built by the host and delivered with SendMessage("OnCollisionEnter", collision).
public class Collision
{
    public Collider collider { get; set; }
    public Vector3 relativeVelocity { get; set; }
    public GameObject gameObject => collider != null ? collider.gameObject : null;
    public Transform transform => collider != null ? collider.transform : null;
    public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
    public Collision() { }
    public Collision(Collider collider, Vector3 relativeVelocity = default) { this.collider = collider; this.relativeVelocity = relativeVelocity; }
}

// No collision world: a ray hits nothing.
public static class Physics
{
    public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = -5) => false;
    internal static void Step(float dt) { foreach (var b in Engine.bodies.ToArray()) b.Step(dt); }
}
