// Stand-in for the Unity engine (UnityEngine): bounds and colliders as plain values; no physics runs.
namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
    }

    public class Collider : Component { }
}
