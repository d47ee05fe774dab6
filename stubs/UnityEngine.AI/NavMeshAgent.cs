// Stand-in for Unity's navigation agent: with no navmesh, each frame it moves its transform straight
// toward the destination until within stoppingDistance.
using System.Linq;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public Vector3 destination;
        bool hasPath;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            if (!gameObjectField.GetComponents<NavMeshMover>().Any()) gameObjectField.AddComponent<NavMeshMover>();
            return true;
        }

        internal void Move()
        {
            if (!hasPath || !enabled) return;
            Transform t = transform;
            if (Vector3.Distance(t.position, destination) <= stoppingDistance) return;
            t.position = Vector3.MoveTowards(t.position, destination, speed * Time.deltaTime);
        }
    }

    // Hidden helper that gives the agent its per-frame update.
    internal class NavMeshMover : MonoBehaviour
    {
        void Update()
        {
            foreach (NavMeshAgent a in GetComponents<NavMeshAgent>()) a.Move();
        }
    }
}
