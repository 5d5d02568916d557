// Stand-in for the phone's G-sensor and navigation wheel, which are devices. The G-sensor reads
// "X Y Z" from the text file named by DIAMONDCUBES_GSENSOR at every GetGVector, so that a person
// can shake the phone; without it the phone lies still. The wheel raises nothing.
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

#pragma warning disable 67

namespace Sensors
{
	public struct GVector
	{
		public double X;
		public double Y;
		public double Z;

		public GVector(double x, double y, double z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public double Length
		{
			get { return Math.Sqrt(X*X + Y*Y + Z*Z); }
		}
	}

	public delegate void NavSensorMoveHandler(double rotationsPerSecond, double radialDelta);

	public class HTCGSensor : IDisposable
	{
		public GVector GetGVector()
		{
			string path = Environment.GetEnvironmentVariable("DIAMONDCUBES_GSENSOR");
			string[] xyz = path != null && File.Exists(path)
				? File.ReadAllText(path).Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
				: new string[0];
			if (xyz.Length < 3)
			{
				return new GVector(0, 0, -9.8);
			}
			return new GVector(double.Parse(xyz[0], CultureInfo.InvariantCulture),
				double.Parse(xyz[1], CultureInfo.InvariantCulture),
				double.Parse(xyz[2], CultureInfo.InvariantCulture));
		}

		public void Dispose()
		{
		}
	}

	public class HTCNavSensor : IDisposable
	{
		public event NavSensorMoveHandler Rotated;

		public HTCNavSensor(Control owner)
		{
		}

		public void Dispose()
		{
		}
	}
}
