// A stand-in for Unity's engine: bodies, box colliders, contacts, rays and the top-down camera.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	// A mass of 1 and no gravity.
	public class Rigidbody : Component {
		public Vector3 velocity;
		bool kinematic;

		// A body made kinematic loses its velocity.
		public bool isKinematic {
			get { return kinematic; }
			set {
				if (value) velocity = Vector3.zero;
				kinematic = value;
			}
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) {
			if (kinematic) return;
			bool overTime = mode == ForceMode.Force || mode == ForceMode.Acceleration;
			velocity = velocity + (overTime ? force * Time.fixedDeltaTime : force);
		}
		/// <summary>
		/// The position is ignored, so the force turns nothing, unlike Unity, where a force off the
		/// centre of mass also adds torque.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) { AddForce(force, mode); }
	}

	// An axis-aligned box.
	public class Collider : Behaviour {
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;
		/// <summary>
		/// The box ignores the transform's rotation and scale, which Unity's box colliders follow.
		/// </summary>
		internal Vector3 min { get { return transform.position + center - size / 2; } }
		internal Vector3 max { get { return transform.position + center + size / 2; } }
	}

	public struct ContactPoint {
		public Vector3 point;
	}

	public class Collision {
		public Collider collider;
		public Rigidbody rigidbody { get { return collider.rigidbody; } }
		public ContactPoint[] contacts;
	}

	public struct Ray {
		public Vector3 origin, direction;
		/// <summary>
		/// The direction is kept as given, where Unity's Ray normalizes it, so Raycast measures
		/// maxDistance in lengths of this direction.
		/// </summary>
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
	}

	public struct LayerMask {
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public static class Physics {
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders() {
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in Engine.objects)
				if (go.live && go.collider != null && go.collider.enabled) all.Add(go.collider);
			return all;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			foreach (Collider c in Colliders()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				// enter starts at 0, so a ray whose origin lies inside a box hits that box at
				// distance 0; Unity's Raycast skips colliders that the ray starts inside.
				float enter = 0, exit = maxDistance;
				for (int axis = 0; axis < 3; axis++) {
					float o = Axis(ray.origin, axis), d = Axis(ray.direction, axis), lo = Axis(c.min, axis), hi = Axis(c.max, axis);
					if (Math.Abs(d) < 1e-6f) { if (o < lo || o > hi) exit = -1; continue; }
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter <= exit && enter <= nearest) {
					nearest = enter;
					hitInfo.collider = c;
					hitInfo.point = ray.origin + ray.direction * enter;
				}
			}
			return hitInfo.collider != null;
		}

		static float Axis(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

		internal static void Reset() { touching.Clear(); }

		// One step: bodies move by their velocity; colliders that begin to overlap get their messages.
		internal static void Step() {
			foreach (GameObject go in Engine.objects) {
				Rigidbody body = go.rigidbody;
				if (go.live && body != null && !body.isKinematic) go.transform.position = go.transform.position + body.velocity * Time.fixedDeltaTime;
			}
			List<Collider> all = Colliders();
			touching.RemoveWhere(pair => !all.Contains(pair.Item1) || !all.Contains(pair.Item2));
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					if (a.rigidbody == null && b.rigidbody == null) continue;
					Vector3 lo = Max(a.min, b.min), hi = Min(a.max, b.max);
					if (lo.x >= hi.x || lo.y >= hi.y || lo.z >= hi.z) { touching.Remove((a, b)); continue; }
					// Only enter messages are sent; Unity also sends Stay messages while colliders
					// touch and Exit messages once they part.
					if (!touching.Add((a, b))) continue;
					if (a.isTrigger || b.isTrigger) {
						a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
						b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
						continue;
					}
					Vector3 overlap = hi - lo;
					int axis = overlap.x <= overlap.y && overlap.x <= overlap.z ? 0 : overlap.y <= overlap.z ? 1 : 2;
					Bounce(a, b, axis);
					Bounce(b, a, axis);
					ContactPoint[] contacts = { new ContactPoint { point = (lo + hi) / 2 } };
					a.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = b, contacts = contacts }, SendMessageOptions.DontRequireReceiver);
					b.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = a, contacts = contacts }, SendMessageOptions.DontRequireReceiver);
				}
		}

		// The moving body's velocity is reflected on the axis of least overlap, when it heads into the other.
		static void Bounce(Collider mover, Collider other, int axis) {
			Rigidbody body = mover.rigidbody;
			if (body == null || body.isKinematic) return;
			float toOther = Axis(other.min + other.max - mover.min - mover.max, axis);
			Vector3 v = body.velocity;
			if (axis == 0 && v.x * toOther > 0) v.x = -v.x;
			if (axis == 1 && v.y * toOther > 0) v.y = -v.y;
			if (axis == 2 && v.z * toOther > 0) v.z = -v.z;
			body.velocity = v;
		}

		static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Math.Max(a.x, b.x), Math.Max(a.y, b.y), Math.Max(a.z, b.z)); }
		static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Min(a.z, b.z)); }
	}

	// Looks straight down on the x-z plane: screen x runs along x, screen y along z, scale pixels to a unit.
	public class Camera : Behaviour {
		const float scale = 40;
		public static Camera main {
			get {
				GameObject go = GameObject.FindWithTag("MainCamera");
				return go == null ? null : go.GetComponent(typeof(Camera)) as Camera;
			}
		}

		public Ray ScreenPointToRay(Vector3 position) {
			Vector3 eye = transform.position;
			return new Ray(new Vector3(eye.x + (position.x - Screen.width / 2f) / scale, eye.y, eye.z + (position.y - Screen.height / 2f) / scale), Vector3.down);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 eye = transform.position;
			return new Vector3(Screen.width / 2f + (position.x - eye.x) * scale, Screen.height / 2f + (position.z - eye.z) * scale, eye.y - position.y);
		}
	}
}
