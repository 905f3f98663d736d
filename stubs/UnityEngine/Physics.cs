// Stand-in for the Unity engine's physics (UnityEngine), plain: bodies moved by gravity and
// velocity, box colliders around their object's position, OnTriggerEnter when two begin to overlap.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	public enum RigidbodyConstraints { None, FreezeAll }

	public class Rigidbody : Component {
		public bool isKinematic, useGravity = true;
		public float mass = 1;
		public Vector3 velocity, angularVelocity;
		public RigidbodyConstraints constraints;

		public void AddForce (Vector3 force, ForceMode mode = ForceMode.Force) { velocity += Change(force, mode); }
		public void AddRelativeForce (float x, float y, float z) { AddForce(transform.rotation * new Vector3(x, y, z)); }
		public void AddRelativeTorque (Vector3 torque, ForceMode mode = ForceMode.Force) { angularVelocity += Change(transform.rotation * torque, mode); }

		Vector3 Change (Vector3 f, ForceMode mode) {
			if (isKinematic)
				return Vector3.zero;
			if (mode == ForceMode.Force || mode == ForceMode.Impulse)
				f = f / mass;
			return mode == ForceMode.Force || mode == ForceMode.Acceleration ? f * Time.deltaTime : f;
		}
	}

	public class Collider : Component {
		public Vector3 size = Vector3.one;

		internal bool Overlaps (Collider other) {
			// Boxes here stay axis-aligned and ignore rotation and scale, while Unity's
			// BoxCollider turns and scales with its transform.
			Vector3 d = transform.position - other.transform.position, s = (size + other.size) / 2;
			return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
		}
	}

	public static class LayerMask {
		static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Coin" };
		public static int NameToLayer (string name) { return Array.IndexOf(layers, name); }
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Step (float dt) {
			foreach (var body in Live<Rigidbody>())
				if (!body.isKinematic && body.constraints != RigidbodyConstraints.FreezeAll) {
					if (body.useGravity)
						body.velocity += gravity * dt;
					body.transform.position += body.velocity * dt;
					body.transform.rotation = Quaternion.Euler(body.angularVelocity * (dt * Mathf.Rad2Deg)) * body.transform.rotation;
				}
			var colliders = Live<Collider>();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					if (!a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy || !a.Overlaps(b))
						continue;
					now.Add((a, b));
					// Any newly overlapping pair gets OnTriggerEnter on both sides here, with no
					// trigger flag or Rigidbody needed. Unity sends it only when one of the pair
					// is a trigger and one has a Rigidbody.
					if (!touching.Contains((a, b))) {
						Trigger(a, b);
						Trigger(b, a);
					}
				}
			touching = now;
		}

		/// <summary>Reaches every MonoBehaviour of the object, disabled ones too, as in Unity.</summary>
		static void Trigger (Collider self, Collider other) {
			foreach (var b in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
				Engine.Call(b, "OnTriggerEnter", other);
		}

		static List<T> Live<T> () where T : Component {
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToList();
		}
	}
}
