// Stand-in for Unity's physics (UnityEngine): a plain rigid body that flies, spins, falls onto a table at height 0,
// bounces, loses speed and comes to rest, and the vector arithmetic that the scripts use.
using System;

namespace UnityEngine
{
	public class Collision { }

	public class Rigidbody : Component
	{
		const float step = 1.0f / Engine.framesPerSecond;
		// Unity's default cap on spin, in radians a second.
		const float maxAngularVelocity = 7;

		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }

		public void AddForce(float x, float y, float z) => velocity = velocity + new Vector3(x, y, z) * step;

		public void AddTorque(float x, float y, float z)
		{
			angularVelocity = angularVelocity + new Vector3(x, y, z) * step;
			if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity * (maxAngularVelocity / angularVelocity.magnitude);
		}

		/// <summary>
		/// One physics step; a body at rest stays where it is.
		/// </summary>
		internal void Move()
		{
			if (velocity.Equals(Vector3.zero) && angularVelocity.Equals(Vector3.zero)) return;
			velocity = velocity - Vector3.up * (9.81f * step);
			transform.position = transform.position + velocity * step;
			if (!angularVelocity.Equals(Vector3.zero)) transform.Rotate(angularVelocity, angularVelocity.magnitude * step * 180 / MathF.PI);
			if (transform.position.y > 0) return;
			// On the table: it bounces back with less speed and spin, and rests once it is slow.
			transform.position = new Vector3(transform.position.x, 0, transform.position.z);
			velocity = new Vector3(velocity.x / 2, -velocity.y * 0.4f, velocity.z / 2);
			angularVelocity = angularVelocity * 0.5f;
			if (velocity.sqrMagnitude < 1) velocity = angularVelocity = Vector3.zero;
			foreach (MonoBehaviour behaviour in gameObject.components.FindAll(c => c is MonoBehaviour)) Engine.Send(behaviour, "OnCollisionEnter", new Collision());
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);

		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => MathF.Sqrt(sqrMagnitude);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

		/// <summary>
		/// The angle between two directions, in degrees.
		/// </summary>
		public static float Angle(Vector3 from, Vector3 to) =>
			MathF.Acos(Math.Clamp((from.x * to.x + from.y * to.y + from.z * to.z) / (from.magnitude * to.magnitude), -1, 1)) * 180 / MathF.PI;

		public override bool Equals(object other) => other is Vector3 v && x == v.x && y == v.y && z == v.z;
		public override int GetHashCode() => HashCode.Combine(x, y, z);
	}
}
