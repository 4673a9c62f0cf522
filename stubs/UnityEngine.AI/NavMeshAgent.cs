// Stand-in for the Unity engine's NavMeshAgent: walks straight (no navigation mesh) toward its destination at speed,
// facing where it goes, stopping at stoppingDistance. Not Unity's source; written from the game's calls.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed { get; set; } = 3.5f;
        public float stoppingDistance { get; set; }
        public Vector3 desiredVelocity { get; private set; }
        [System.NonSerialized] internal bool hasPath;
        [System.NonSerialized] Vector3 destination;

        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled) return false;
            destination = target;
            hasPath = true;
            return true;
        }

        internal static void MoveAll(float dt)
        {
            foreach (GameObject go in FrameLoop.objects.ToArray())
            {
                if (!FrameLoop.IsLive(go)) continue;
                NavMeshAgent a = go.GetComponent<NavMeshAgent>();
                if (a != null && a.isActiveAndEnabled) a.Move(dt);
            }
        }

        void Move(float dt)
        {
            desiredVelocity = Vector3.zero;
            if (!hasPath) return;
            Vector3 pos = transform.position;
            Vector3 to = new Vector3(destination.x - pos.x, 0f, destination.z - pos.z);
            float dist = to.magnitude;
            if (dist <= stoppingDistance || dist < 1e-4f) return;
            desiredVelocity = to / dist * speed;
            transform.rotation = Quaternion.LookRotation(to);
            transform.position = pos + to / dist * Mathf.Min(speed * dt, dist - stoppingDistance);
        }
    }
}
