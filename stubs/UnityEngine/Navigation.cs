// Stand-in for the Unity 4 engine API (not Unity itself): NavMeshAgent and NavMesh (no navigation mesh: the agent holds what is set, queries answer with the given point).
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

    public class NavMeshAgent : Behaviour
    {
        public int walkableMask { get; set; } = -1;
        public Vector3 destination { get; set; }
        public bool isStopped { get; set; }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        public void Stop() { isStopped = true; }
    }
}
