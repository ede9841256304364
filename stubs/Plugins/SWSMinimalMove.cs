// Stand-in for the Simple Waypoint System's minimalMove (an AI car's waypoint mover): once StartMove is called,
// each Update moves the object along its waypoints (world positions) at `speed` units a second, facing where it
// goes, and stops at the last one. ChangeSpeed(0) halts it in place; a later ChangeSpeed resumes.
using UnityEngine;

namespace SWS
{
	public class minimalMove : MonoBehaviour
	{
		public Vector3[] waypoints;
		public float speed = 5f;

		// the waypoint headed for, and whether the object is on its way
		int currentPoint;
		bool moving;

		public void StartMove()
		{
			if (waypoints == null || waypoints.Length == 0) return;
			currentPoint = 0;
			moving = true;
		}

		public void ChangeSpeed(float value) { speed = value; }

		void Update()
		{
			if (!moving || speed <= 0f) return;
			float step = speed * Time.deltaTime;
			Vector3 pos = transform.position, start = pos;
			while (step > 0f && moving)
			{
				Vector3 d = waypoints[currentPoint] - pos;
				float dist = d.magnitude;
				if (dist > step) { pos = pos + d * (step / dist); break; }
				pos = waypoints[currentPoint];
				step -= dist;
				if (++currentPoint >= waypoints.Length) { currentPoint = waypoints.Length - 1; moving = false; }
			}
			transform.position = pos;
			if ((pos - start).magnitude > 1e-5f) transform.LookAt(pos + (pos - start));
		}
	}
}
