using OpenGLES;

namespace DiamondCubes
{
	/// <summary>
	/// One die: a textured cube of side 2 at Location, turned by three rotations in degrees.
	/// The form moves it by Speed each frame.
	/// </summary>
	public class Dice
	{
		public Vector3f Location;
		public Vector3f Speed;
		public float XRotation;
		public float YRotation;
		public float ZRotation;

		// The form's own array, which it fills with textures after the dice are made.
		private BitmapTexture[] faces;

		// Four corners a face, as a triangle strip seen from outside: bottom left, bottom right,
		// top left, top right. Faces 1 to 6 are front, top, right, left, bottom and back, so
		// opposite faces add up to 7.
		private static float[] vertices = new float[] {
			-1,-1, 1,   1,-1, 1,  -1, 1, 1,   1, 1, 1,
			-1, 1, 1,   1, 1, 1,  -1, 1,-1,   1, 1,-1,
			 1,-1, 1,   1,-1,-1,   1, 1, 1,   1, 1,-1,
			-1,-1,-1,  -1,-1, 1,  -1, 1,-1,  -1, 1, 1,
			-1,-1,-1,   1,-1,-1,  -1,-1, 1,   1,-1, 1,
			 1,-1,-1,  -1,-1,-1,   1, 1,-1,  -1, 1,-1 };

		// The image's first row is texture row 0, so the top corners take t = 0.
		private static float[] texCoords = new float[] {
			0,1, 1,1, 0,0, 1,0,  0,1, 1,1, 0,0, 1,0,  0,1, 1,1, 0,0, 1,0,
			0,1, 1,1, 0,0, 1,0,  0,1, 1,1, 0,0, 1,0,  0,1, 1,1, 0,0, 1,0 };

		public Dice(float x, float y, float z, BitmapTexture[] faces)
		{
			Location = new Vector3f(x, y, z);
			this.faces = faces;
		}

		public unsafe void Render()
		{
			gl.PushMatrix();
			gl.Translatef(Location.X, Location.Y, Location.Z);
			gl.Rotatef(XRotation, 1, 0, 0);
			gl.Rotatef(YRotation, 0, 1, 0);
			gl.Rotatef(ZRotation, 0, 0, 1);

			gl.EnableClientState(GL.GL_VERTEX_ARRAY);
			gl.EnableClientState(GL.GL_TEXTURE_COORD_ARRAY);
			fixed (float* p_vertices = vertices, p_texCoords = texCoords)
			{
				gl.VertexPointer(3, GL.GL_FLOAT, 0, p_vertices);
				gl.TexCoordPointer(2, GL.GL_FLOAT, 0, p_texCoords);
				for (int i = 0; i < 6; i++)
				{
					gl.BindTexture(GL.GL_TEXTURE_2D, faces[i].Name);
					gl.DrawArrays(GL.GL_TRIANGLE_STRIP, i * 4, 4);
				}
			}
			gl.DisableClientState(GL.GL_TEXTURE_COORD_ARRAY);
			gl.DisableClientState(GL.GL_VERTEX_ARRAY);

			gl.PopMatrix();
		}
	}
}
