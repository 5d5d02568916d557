// Stand-in for the OpenGL ES binding that the phone build used: only the members that CubesForm,
// Dice and BitmapTexture call, each a DllImport into Mesa's libEGL.so.1 and libGLESv1_CM.so.1,
// which do the drawing.
using System;
using System.Runtime.InteropServices;

#pragma warning disable 169, 649

namespace OpenGLES
{
	public struct EGLDisplay { private IntPtr handle; }
	public struct EGLSurface { private IntPtr handle; }
	public struct EGLConfig { private IntPtr handle; }

	public struct EGLContext
	{
		private IntPtr handle;
		public static readonly EGLContext None;
	}

	public struct EGLNativeDisplayType
	{
		private IntPtr handle;
		public static readonly EGLNativeDisplayType Default;
	}

	public static class EGL10
	{
		public const int RedSize = 0x3024;
		public const int GreenSize = 0x3023;
		public const int BlueSize = 0x3022;
		public const int DepthSize = 0x3025;
		public const int SampleBuffers = 0x3032;
		public const int SurfaceType = 0x3033;
		public const int PbufferBit = 0x0001;
		public const int WindowBit = 0x0004;
		public const int None = 0x3038;
	}

	public static class egl
	{
		private const string Library = "libEGL.so.1";

		[DllImport(Library, EntryPoint = "eglGetDisplay")]
		public static extern EGLDisplay GetDisplay(EGLNativeDisplayType displayId);

		[DllImport(Library, EntryPoint = "eglInitialize")]
		public static extern bool Initialize(EGLDisplay display, out int major, out int minor);

		[DllImport(Library, EntryPoint = "eglChooseConfig")]
		public static extern bool ChooseConfig(EGLDisplay display, int[] attribList, [Out] EGLConfig[] configs, int configSize, out int numConfig);

		[DllImport(Library, EntryPoint = "eglCreateWindowSurface")]
		public static extern EGLSurface CreateWindowSurface(EGLDisplay display, EGLConfig config, IntPtr window, int[] attribList);

		[DllImport(Library, EntryPoint = "eglCreateContext")]
		public static extern EGLContext CreateContext(EGLDisplay display, EGLConfig config, EGLContext shareContext, int[] attribList);

		[DllImport(Library, EntryPoint = "eglMakeCurrent")]
		public static extern bool MakeCurrent(EGLDisplay display, EGLSurface draw, EGLSurface read, EGLContext context);

		[DllImport(Library, EntryPoint = "eglSwapBuffers")]
		public static extern bool SwapBuffers(EGLDisplay display, EGLSurface surface);

		[DllImport(Library, EntryPoint = "eglDestroySurface")]
		public static extern bool DestroySurface(EGLDisplay display, EGLSurface surface);

		[DllImport(Library, EntryPoint = "eglDestroyContext")]
		public static extern bool DestroyContext(EGLDisplay display, EGLContext context);

		[DllImport(Library, EntryPoint = "eglTerminate")]
		public static extern bool Terminate(EGLDisplay display);
	}

	public static class GL
	{
		public const int GL_DEPTH_BUFFER_BIT = 0x0100;
		public const int GL_COLOR_BUFFER_BIT = 0x4000;
		public const int GL_TRIANGLE_STRIP = 0x0005;
		public const int GL_TEXTURE_2D = 0x0DE1;
		public const int GL_DEPTH_TEST = 0x0B71;
		public const int GL_VERTEX_ARRAY = 0x8074;
		public const int GL_TEXTURE_COORD_ARRAY = 0x8078;
		public const int GL_NICEST = 0x1102;
		public const int GL_PERSPECTIVE_CORRECTION_HINT = 0x0C50;
		public const int GL_AMBIENT = 0x1200;
		public const int GL_DIFFUSE = 0x1201;
		public const int GL_POSITION = 0x1203;
		public const int GL_UNSIGNED_BYTE = 0x1401;
		public const int GL_FLOAT = 0x1406;
		public const int GL_MODELVIEW = 0x1700;
		public const int GL_PROJECTION = 0x1701;
		public const int GL_RGBA = 0x1908;
		public const int GL_SMOOTH = 0x1D01;
		public const int GL_LINEAR = 0x2601;
		public const int GL_TEXTURE_MAG_FILTER = 0x2800;
		public const int GL_TEXTURE_MIN_FILTER = 0x2801;
		public const int GL_LIGHT0 = 0x4000;
	}

	public static unsafe class gl
	{
		private const string Library = "libGLESv1_CM.so.1";

		[DllImport(Library, EntryPoint = "glClearColor")]
		public static extern void ClearColor(float red, float green, float blue, float alpha);

		[DllImport(Library, EntryPoint = "glClearDepthf")]
		public static extern void ClearDepthf(float depth);

		[DllImport(Library, EntryPoint = "glClear")]
		public static extern void Clear(int mask);

		[DllImport(Library, EntryPoint = "glShadeModel")]
		public static extern void ShadeModel(int mode);

		[DllImport(Library, EntryPoint = "glEnable")]
		public static extern void Enable(int capability);

		[DllImport(Library, EntryPoint = "glDisable")]
		public static extern void Disable(int capability);

		[DllImport(Library, EntryPoint = "glHint")]
		public static extern void Hint(int target, int mode);

		[DllImport(Library, EntryPoint = "glLightfv")]
		public static extern void Lightfv(int light, int name, float* parameters);

		[DllImport(Library, EntryPoint = "glViewport")]
		public static extern void Viewport(int x, int y, int width, int height);

		[DllImport(Library, EntryPoint = "glMatrixMode")]
		public static extern void MatrixMode(int mode);

		[DllImport(Library, EntryPoint = "glLoadIdentity")]
		public static extern void LoadIdentity();

		[DllImport(Library, EntryPoint = "glFrustumf")]
		public static extern void Frustumf(float left, float right, float bottom, float top, float zNear, float zFar);

		[DllImport(Library, EntryPoint = "glPushMatrix")]
		public static extern void PushMatrix();

		[DllImport(Library, EntryPoint = "glPopMatrix")]
		public static extern void PopMatrix();

		[DllImport(Library, EntryPoint = "glTranslatef")]
		public static extern void Translatef(float x, float y, float z);

		[DllImport(Library, EntryPoint = "glRotatef")]
		public static extern void Rotatef(float angle, float x, float y, float z);

		[DllImport(Library, EntryPoint = "glEnableClientState")]
		public static extern void EnableClientState(int array);

		[DllImport(Library, EntryPoint = "glDisableClientState")]
		public static extern void DisableClientState(int array);

		[DllImport(Library, EntryPoint = "glVertexPointer")]
		public static extern void VertexPointer(int size, int type, int stride, float* pointer);

		[DllImport(Library, EntryPoint = "glTexCoordPointer")]
		public static extern void TexCoordPointer(int size, int type, int stride, float* pointer);

		[DllImport(Library, EntryPoint = "glDrawArrays")]
		public static extern void DrawArrays(int mode, int first, int count);

		[DllImport(Library, EntryPoint = "glGenTextures")]
		public static extern void GenTextures(int count, uint* textures);

		[DllImport(Library, EntryPoint = "glBindTexture")]
		public static extern void BindTexture(int target, uint texture);

		[DllImport(Library, EntryPoint = "glTexParameteri")]
		public static extern void TexParameteri(int target, int name, int parameter);

		[DllImport(Library, EntryPoint = "glTexImage2D")]
		public static extern void TexImage2D(int target, int level, int internalFormat, int width, int height, int border, int format, int type, byte* pixels);
	}
}
