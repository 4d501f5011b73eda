// Stands in for the Unity engine (Unity 4 API), which can't be had here: plain box physics. Every
// collider is a box of its size around its object, turned with nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Collider : Behaviour {
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);
		internal Vector3 min { get { return transform.position - size * 0.5f; } }
		internal Vector3 max { get { return transform.position + size * 0.5f; } }
		/// <summary>Whether this box meets the box from lo to hi; a point is a box with lo = hi.</summary>
		internal bool Touches(Vector3 lo, Vector3 hi) {
			Vector3 mn = min, mx = max;
			for (int i = 0; i < 3; i++)
				if (hi[i] < mn[i] || lo[i] > mx[i])
					return false;
			return true;
		}
	}

	public class BoxCollider : Collider { }
	public class SphereCollider : Collider { }
	public class CapsuleCollider : Collider { }

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics {
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static Collider[] Colliders() {
			return Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
		}

		/// <summary>The nearest collider on the ray within maxDistance; colliders that hold the
		/// origin are skipped, so a ray from inside an object does not hit that object.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			foreach (Collider c in Colliders().Where(c => !c.Touches(origin, origin))) {
				Vector3 lo = c.min, hi = c.max;
				float near = 0, far = maxDistance;
				for (int i = 0; i < 3 && near <= far; i++) {
					if (d[i] == 0) {
						if (origin[i] < lo[i] || origin[i] > hi[i])
							far = -1;
						continue;
					}
					float a = (lo[i] - origin[i]) / d[i], b = (hi[i] - origin[i]) / d[i];
					near = Mathf.Max(near, Mathf.Min(a, b));
					far = Mathf.Min(far, Mathf.Max(a, b));
				}
				if (near <= far) {
					maxDistance = near;
					hitInfo = new RaycastHit { collider = c, distance = near };
				}
			}
			return hitInfo.collider != null;
		}

		/// <summary>A physics step: a touching pair of which one is a trigger gets OnTriggerEnter on
		/// both objects the first time, then OnTriggerStay while they touch.</summary>
		internal static void Step() {
			Collider[] all = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++) {
					Collider a = all[i], b = all[j];
					if (!(a.isTrigger || b.isTrigger) || !a.Touches(b.min, b.max))
						continue;
					string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
					now.Add((a, b));
					Tell(a, message, b);
					Tell(b, message, a);
				}
			touching = now;
		}

		static void Tell(Collider c, string message, Collider other) {
			foreach (MonoBehaviour m in c.gameObject.components.OfType<MonoBehaviour>().ToArray())
				if (Engine.Live(m))
					m.Send(message, other);
		}
	}
}
