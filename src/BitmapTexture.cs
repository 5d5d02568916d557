using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using OpenGLES;

namespace DiamondCubes
{
	/// <summary>
	/// A GL texture made from an image embedded in this assembly. Its sides must be powers of two
	/// for OpenGL ES 1.
	/// </summary>
	public class BitmapTexture
	{
		/// <summary>
		/// The GL texture name that Dice.Render binds.
		/// </summary>
		public readonly uint Name;

		private BitmapTexture(uint name)
		{
			Name = name;
		}

		public static unsafe BitmapTexture LoadResource(string resourceName)
		{
			System.IO.Stream stream = typeof(BitmapTexture).Assembly.GetManifestResourceStream(resourceName);
			if (stream == null)
			{
				throw new ArgumentException("No embedded resource " + resourceName + ".");
			}
			using (stream)
			using (Bitmap bitmap = new Bitmap(stream))
			{
				BitmapData data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height),
					ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
				byte[] pixels = new byte[bitmap.Width * bitmap.Height * 4];
				Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
				bitmap.UnlockBits(data);

				// GDI+ keeps each pixel as B, G, R, A; OpenGL ES takes R, G, B, A.
				for (int i = 0; i < pixels.Length; i += 4)
				{
					byte blue = pixels[i];
					pixels[i] = pixels[i + 2];
					pixels[i + 2] = blue;
				}

				uint name;
				gl.GenTextures(1, &name);
				gl.BindTexture(GL.GL_TEXTURE_2D, name);
				// No mipmaps are made, so the default minifying filter would leave the texture
				// incomplete.
				gl.TexParameteri(GL.GL_TEXTURE_2D, GL.GL_TEXTURE_MIN_FILTER, GL.GL_LINEAR);
				gl.TexParameteri(GL.GL_TEXTURE_2D, GL.GL_TEXTURE_MAG_FILTER, GL.GL_LINEAR);
				fixed (byte* p_pixels = pixels)
				{
					gl.TexImage2D(GL.GL_TEXTURE_2D, 0, GL.GL_RGBA, bitmap.Width, bitmap.Height, 0,
						GL.GL_RGBA, GL.GL_UNSIGNED_BYTE, p_pixels);
				}
				return new BitmapTexture(name);
			}
		}
	}
}
