// Stand-in for the Simple Waypoint System's minimalMove (an AI car's waypoint mover): once StartMove is called,
// each Update moves the object along its waypoints (world positions) at `speed` units a second, facing where it
// goes, and stops at the last one or loops. ChangeSpeed(0) halts it in place; a later ChangeSpeed resumes.
using UnityEngine;

namespace SWS
{
	public class minimalMove : MonoBehaviour
	{
		public Vector3[] waypoints;
		public float speed = 5f;
		public bool onStart;            // start moving by itself in Start
		public bool loop;               // after the last waypoint go on to the first
		public bool orientToPath = true;

		// Read-only state: the waypoint headed for, and whether the object is on its way.
		public int currentPoint;
		public bool moving;

		void Start() { if (onStart) StartMove(); }

		public void StartMove()
		{
			if (waypoints == null || waypoints.Length == 0) return;
			currentPoint = 0;
			moving = true;
		}

		public void ChangeSpeed(float value) { speed = value; }

		void Update()
		{
			if (!moving || speed <= 0f || waypoints == null || waypoints.Length == 0) return;
			float step = speed * Time.deltaTime;
			Vector3 pos = transform.position, start = pos;
			for (int guard = 0; step > 0f && moving && guard < 4 * waypoints.Length + 4; guard++)
			{
				Vector3 d = waypoints[currentPoint] - pos;
				float dist = d.magnitude;
				if (dist > step) { pos = pos + d * (step / dist); step = 0f; break; }
				pos = waypoints[currentPoint];
				step -= dist;
				if (++currentPoint >= waypoints.Length)
				{
					if (loop) currentPoint = 0;
					else { currentPoint = waypoints.Length - 1; moving = false; }
				}
			}
			transform.position = pos;
			if (orientToPath && (pos - start).magnitude > 1e-5f) transform.LookAt(pos + (pos - start));
		}
	}
}
