// Stand-in for the Unity engine's NavMeshAgent: walks straight to its destination at its speed, facing the way it goes.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Component
    {
        public float speed = 3.5f;
        public Vector3 velocity { get; private set; }
        Vector3? destination;

        public void SetDestination(Vector3 target) => destination = target;

        void Update()
        {
            if (destination == null) return;
            Vector3 way = destination.Value - transform.position;
            if (way.magnitude <= speed * Time.deltaTime)
            {
                transform.position = destination.Value;
                velocity = Vector3.zero;
                return;
            }
            velocity = way.normalized * speed;
            transform.LookAt(transform.position + new Vector3(way.x, 0, way.z));
            transform.position += velocity * Time.deltaTime;
        }
    }
}
