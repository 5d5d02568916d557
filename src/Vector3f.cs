using System;

namespace DiamondCubes
{
	/// <summary>
	/// A point or a speed in 3D. A value type, so the form can change one axis of a die's Speed
	/// in place.
	/// </summary>
	public struct Vector3f
	{
		public float X;
		public float Y;
		public float Z;

		public static readonly Vector3f Zero = new Vector3f(0, 0, 0);

		public Vector3f(float x, float y, float z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public float Length
		{
			get { return (float)Math.Sqrt(X*X + Y*Y + Z*Z); }
		}

		public Vector3f Normalize()
		{
			return Scale(1 / Length);
		}

		public float DotProduct(Vector3f v)
		{
			return X*v.X + Y*v.Y + Z*v.Z;
		}

		public Vector3f Scale(float factor)
		{
			return new Vector3f(X*factor, Y*factor, Z*factor);
		}

		public static Vector3f operator +(Vector3f a, Vector3f b)
		{
			return new Vector3f(a.X+b.X, a.Y+b.Y, a.Z+b.Z);
		}

		public static Vector3f operator -(Vector3f a, Vector3f b)
		{
			return new Vector3f(a.X-b.X, a.Y-b.Y, a.Z-b.Z);
		}

		public static Vector3f operator *(Vector3f v, float factor)
		{
			return v.Scale(factor);
		}
	}
}
