// Stand-in for the Unity 4 engine API (not Unity itself): NavMeshAgent and NavMesh (no navigation mesh: the agent walks straight to its destination, queries answer with the given point).
namespace UnityEngine
{
    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
    }

    public static class NavMesh
    {
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int allowedMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }

    // Walks its object straight toward the destination at its speed each frame, from
    // SetDestination until Stop.
    public class NavMeshAgent : MonoBehaviour
    {
        bool moving;

        public int walkableMask { get; set; } = -1;
        public Vector3 destination { get; set; }
        public float speed { get; set; }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            moving = true;
            return true;
        }

        public void Stop() { moving = false; }

        void Update()
        {
            if (moving)
                transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
        }
    }
}
