// Stand-in for the Unity engine (not Unity itself): rigidbodies that move by their velocity, colliders, no collision detection.
namespace UnityEngine;

public class Rigidbody : Component
{
    public Vector3 velocity { get; set; }
    public Vector3 angularVelocity { get; set; }
    public float drag { get; set; }
    public float angularDrag { get; set; } = 0.05f;
    public bool isKinematic { get; set; }
    Vector3 accel;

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
    /// <summary>
    /// Only stored: nothing here raises OnTriggerEnter or OnTriggerExit, which Unity sends on
    /// overlap.
    /// </summary>
    public bool isTrigger { get; set; }
}
public class BoxCollider : Collider { }

// Built by the host and delivered with SendMessage("OnCollisionEnter", collision).
public class Collision
{
    public Collider collider { get; set; }
    public Vector3 relativeVelocity { get; set; }
    public GameObject gameObject => collider != null ? collider.gameObject : null;
    public Collision(Collider collider, Vector3 relativeVelocity = default) { this.collider = collider; this.relativeVelocity = relativeVelocity; }
}

public static class Physics
{
    internal static void Step(float dt) { foreach (var b in Engine.bodies.ToArray()) b.Step(dt); }
}
