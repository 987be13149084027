// Stands in for Unity (UnityEngine): colliders as axis-aligned boxes and rigidbodies with no collision response.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public Vector3 center, size = Vector3.one;

        internal bool Overlaps(Collider other)
        {
            var (a, halfA) = Box();
            var (b, halfB) = other.Box();
            return System.Math.Abs(a.x - b.x) < halfA.x + halfB.x && System.Math.Abs(a.y - b.y) < halfA.y + halfB.y && System.Math.Abs(a.z - b.z) < halfA.z + halfB.z;
        }

        /// <summary>The box's centre and half size in the world, scaled by the object's scale.</summary>
        (Vector3, Vector3) Box()
        {
            var scale = transform.lossyScale;
            return (transform.position + Vector3.Scale(scale, center), Vector3.Scale(scale, size) * 0.5f);
        }
    }

    public class BoxCollider : Collider { }
    public class MeshCollider : Collider { }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        internal Vector3? moveTo;
        /// <summary>Applied at the next physics step.</summary>
        public void MovePosition(Vector3 position) => moveTo = position;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
    }
}
