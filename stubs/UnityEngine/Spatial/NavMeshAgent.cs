// Stand-in for the Unity engine's NavMeshAgent and NavMeshHit: there is no navigation mesh, so the walkable surface
// is the solid still colliders (floors, stairs, platforms), a destination is taken down onto the one under it, and a
// path is the straight line from where the agent stands to that point, measured on the floor; the agent climbs or
// goes down evenly along it to the destination's height (stairs to another level).
using System;

namespace UnityEngine {
	public struct NavMeshHit {
		public Vector3 position;
	}

	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		const float AngularSpeed = 120f;   // degrees a second, Unity's default
		public bool updatePosition = true, updateRotation = true;
		public int walkableMask = -1;
		bool hasPath_, stopped, destSet;
		Vector3 dest, velocity_;

		public bool hasPath { get { return hasPath_; } }
		public Vector3 velocity { get { return velocity_; } }
		// The last destination asked for (kept after the path ends or is reset); the agent's place before any.
		public Vector3 destination { get { return destSet ? dest : transform.position; } }
		public Vector3 pathEndPosition { get { return destination; } }

		const float StepHeight = 0.5f;   // a destination this little under a surface is still taken onto it

		public bool SetDestination(Vector3 target) {
			RaycastHit ground;
			dest = Physics.Ground(target + Vector3.up * StepHeight, out ground) ? ground.point : target;
			destSet = hasPath_ = true;
			stopped = false;
			return true;
		}
		// Halts on the path; the path stays until ResetPath or a new destination, which walks again.
		public void Stop() { stopped = true; velocity_ = Vector3.zero; }
		public void ResetPath() { hasPath_ = stopped = false; velocity_ = Vector3.zero; }

		// Follows the path maxDistance (on the floor) ahead: true, at the path's end, when the path ends sooner.
		public bool SamplePathPosition(int areaMask, float maxDistance, out NavMeshHit hit) {
			Vector3 p = transform.position, to = hasPath_ ? Flat(dest - p) : Vector3.zero;
			float left = to.magnitude, d = Math.Min(left, maxDistance);
			hit = new NavMeshHit { position = left > 0f ? p + (dest - p) * (d / left) : p };
			return left <= maxDistance;
		}

		static Vector3 Flat(Vector3 v) { v.y = 0f; return v; }

		void Update() {
			velocity_ = Vector3.zero;
			float dt = Time.deltaTime;
			if (!hasPath_ || stopped || !updatePosition || dt <= 0f) return;
			Vector3 p = transform.position, to = Flat(dest - p);
			float left = to.magnitude;
			if (left > 1e-4f) {
				Vector3 dir = to.normalized;
				float step = Math.Min(speed * dt, left);
				Vector3 q = p + dir * step;
				q.y = p.y + (dest.y - p.y) * (step / left);
				transform.position = q;
				velocity_ = dir * (step / dt);
				if (updateRotation) transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(dir), AngularSpeed * dt);
				left -= step;
			}
			if (left <= 1e-4f) hasPath_ = false;
		}
	}
}
