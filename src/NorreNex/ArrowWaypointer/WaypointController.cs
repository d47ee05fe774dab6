using UnityEngine;

namespace NorreNex.ArrowWaypointer
{
    /// <summary>
    /// Checkpoint controller of the custom levels. It hands each of its child waypoints this
    /// controller and its number, keeps the current waypoint and turns the "Waypoint Arrow" toward
    /// it; after the last one the level is won.
    /// </summary>
    public class WaypointController : MonoBehaviour
    {
        private Waypoint[] waypoints;
        private GameObject arrow;
        private int currentWaypoint;

        void Awake()
        {
            waypoints = GetComponentsInChildren<Waypoint>(true);
            for (int i = 0; i < waypoints.Length; i++)
            {
                waypoints[i].waypointController = this;
                waypoints[i].waypointNumber = i;
            }
            arrow = GameObject.Find("Waypoint Arrow");
        }

        void Update()
        {
            if (arrow != null && currentWaypoint < waypoints.Length)
            {
                arrow.transform.LookAt(waypoints[currentWaypoint].transform);
            }
        }

        public void DeactivateArrow()
        {
            if (arrow != null)
            {
                arrow.SetActive(false);
            }
        }

        public void ActivateArrow()
        {
            if (arrow != null)
            {
                arrow.SetActive(true);
            }
        }

        public void ChangeTarget()
        {
            currentWaypoint++;
        }

        public bool IsLatesPoint()
        {
            return currentWaypoint >= waypoints.Length - 1;
        }

        public void WinPlayer()
        {
            FindObjectOfType<AdapterAttacks>().ISWin();
        }
    }
}
