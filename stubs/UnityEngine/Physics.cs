// A plain stand-in for the Unity engine: vectors and the 2D physics that the game's scripts use.
using System;
using System.Globalization;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z = 0) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : default;

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			var toTarget = target - current;
			return toTarget.magnitude <= maxDistanceDelta ? target : current + toTarget.normalized * maxDistanceDelta;
		}

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
	}

	// Only carried: nothing here turns.
	public struct Quaternion {
	}

	// Mass 1: each frame the forces change the velocity and the velocity moves the object.
	public class Rigidbody2D : Component {
		public float angularVelocity;
		internal Vector3 velocity, force;

		public void AddForce(Vector3 force) => this.force += force;

		internal void Step(float deltaTime) {
			velocity += force * deltaTime;
			force = default;
			transform.position += velocity * deltaTime;
		}
	}

	// A box of the given size around its object.
	public class Collider2D : Component {
		public Vector3 size = new Vector3(1, 1);

		internal bool Overlaps(Collider2D other) {
			var apart = other.transform.position - transform.position;
			return Math.Abs(apart.x) < (size.x + other.size.x) / 2 && Math.Abs(apart.y) < (size.y + other.size.y) / 2;
		}
	}
}
