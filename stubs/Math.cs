// A plain stand-in for the Unity engine: vectors and rotations, with System.Numerics doing the
// arithmetic. As in the engine, forward is +z, and a turn by +90 about y takes forward to +x.
using System;
using Numerics = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward { get { return new Vector3 (0, 0, 1); } }

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static float Distance (Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return MathF.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
		}
	}

	public struct Quaternion
	{
		readonly Numerics.Quaternion value;

		Quaternion (Numerics.Quaternion value)
		{
			this.value = value;
		}

		public static Quaternion identity { get { return new Quaternion (Numerics.Quaternion.Identity); } }

		internal Quaternion inverse { get { return new Quaternion (Numerics.Quaternion.Inverse (value)); } }

		// degrees; z first, then x, then y, as in the engine
		public static Quaternion Euler (float x, float y, float z)
		{
			float radians = MathF.PI / 180;
			return new Quaternion (Numerics.Quaternion.CreateFromYawPitchRoll (y * radians, x * radians, z * radians));
		}

		// forward along the direction, up along y
		public static Quaternion LookRotation (Vector3 forward)
		{
			float yaw = MathF.Atan2 (forward.x, forward.z);
			float pitch = -MathF.Atan2 (forward.y, MathF.Sqrt (forward.x * forward.x + forward.z * forward.z));
			return new Quaternion (Numerics.Quaternion.CreateFromYawPitchRoll (yaw, pitch, 0));
		}

		public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
		{
			return new Quaternion (Numerics.Quaternion.Slerp (a.value, b.value, Math.Clamp (t, 0, 1)));
		}

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (a.value * b.value);
		}

		public static Vector3 operator * (Quaternion rotation, Vector3 point)
		{
			Numerics.Vector3 turned = Numerics.Vector3.Transform (new Numerics.Vector3 (point.x, point.y, point.z), rotation.value);
			return new Vector3 (turned.X, turned.Y, turned.Z);
		}
	}
}
