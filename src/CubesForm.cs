/*
 * Runs a dice-tossing game drawn with OpenGL ES into a Windows Forms window; tapping the form or
 * shaking the device throws the dice. The constructor builds the dice, then sets up EGL, textures,
 * lighting, sensors and the projection, in that order. A 40 ms update timer turns G-sensor
 * readings into dice speed and invalidates the form. OnPaint then renders and advances the
 * simulation in DrawGLScene, which bounces dice off the walls, slows and snaps them, and separates
 * colliding pairs. A second 40 ms timer throws dice on strong sideways shakes, and a sound timer
 * plays a clatter while any die moves fast.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Sensors;
using OpenGLES;

namespace DiamondCubes
{
	public class CubesForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Timer updateTimer;

		private EGLDisplay myDisplay;
		private EGLSurface mySurface;
		private EGLContext myContext;

		/// <summary>
		/// Six face textures, shared by every Dice that ResetGame creates; LoadTextures fills these
		/// slots in place.
		/// </summary>
		BitmapTexture[] diceFaces = new BitmapTexture[6];

		private Dice[] dices;

		Random rnd = new Random();

		float[] bgColor = new float[] { 0.1f, 0.9f, 0.9f, 0.2f };

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem exitMenuItem;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem soundMenuItem;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem dices1Menu;
		private System.Windows.Forms.MenuItem dices2Menu;
		private System.Windows.Forms.MenuItem dices3Menu;
		private System.Windows.Forms.MenuItem dices4Menu;
		private System.Windows.Forms.MenuItem dices5Menu;
		/// <summary>
		/// Created when the field is initialized, so the timers can read it before
		/// InitializeSensors runs; DestroySensors disposes it.
		/// </summary>
		HTCGSensor myGSensor = new HTCGSensor();
		private System.Windows.Forms.Timer gTimer;
		private System.Windows.Forms.Timer soundTimer;
		/// <summary>
		/// Set by makeNoise and cleared on each soundTimer tick; while set, throwDices leaves the
		/// current sound interval alone.
		/// </summary>
		bool noiseInProgress;

		private HTCNavSensor myNavSensor;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.updateTimer = new System.Windows.Forms.Timer();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.exitMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.soundMenuItem = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.dices1Menu = new System.Windows.Forms.MenuItem();
			this.dices2Menu = new System.Windows.Forms.MenuItem();
			this.dices3Menu = new System.Windows.Forms.MenuItem();
			this.dices4Menu = new System.Windows.Forms.MenuItem();
			this.dices5Menu = new System.Windows.Forms.MenuItem();
			this.gTimer = new System.Windows.Forms.Timer();
			this.soundTimer = new System.Windows.Forms.Timer();
			this.SuspendLayout();
			// 
			// updateTimer
			// 
			this.updateTimer.Enabled = true;
			this.updateTimer.Interval = 40;
			this.updateTimer.Tick += new System.EventHandler(this.updateTimer_Tick);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.exitMenuItem);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			// 
			// exitMenuItem
			// 
			this.exitMenuItem.Text = "Exit";
			this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.MenuItems.Add(this.soundMenuItem);
			this.menuItem2.MenuItems.Add(this.menuItem4);
			this.menuItem2.Text = "Settings";
			// 
			// soundMenuItem
			// 
			this.soundMenuItem.Checked = true;
			this.soundMenuItem.Text = "Sound Enabled";
			this.soundMenuItem.Click += new System.EventHandler(this.soundMenuItem_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.MenuItems.Add(this.dices1Menu);
			this.menuItem4.MenuItems.Add(this.dices2Menu);
			this.menuItem4.MenuItems.Add(this.dices3Menu);
			this.menuItem4.MenuItems.Add(this.dices4Menu);
			this.menuItem4.MenuItems.Add(this.dices5Menu);
			this.menuItem4.Text = "Number of dices";
			// 
			// dices1Menu
			// 
			this.dices1Menu.Text = "1";
			this.dices1Menu.Click += new System.EventHandler(this.dicesMenuSelected);
			// 
			// dices2Menu
			// 
			this.dices2Menu.Checked = true;
			this.dices2Menu.Text = "2";
			this.dices2Menu.Click += new System.EventHandler(this.dicesMenuSelected);
			// 
			// dices3Menu
			// 
			this.dices3Menu.Text = "3";
			this.dices3Menu.Click += new System.EventHandler(this.dicesMenuSelected);
			// 
			// dices4Menu
			// 
			this.dices4Menu.Text = "4";
			this.dices4Menu.Click += new System.EventHandler(this.dicesMenuSelected);
			// 
			// dices5Menu
			// 
			this.dices5Menu.Text = "5";
			this.dices5Menu.Click += new System.EventHandler(this.dicesMenuSelected);
			// 
			// gTimer
			// 
			this.gTimer.Interval = 40;
			this.gTimer.Tick += new System.EventHandler(this.gTimer_Tick);
			// 
			// soundTimer
			// 
			this.soundTimer.Interval = 700;
			this.soundTimer.Tick += new System.EventHandler(this.soundTimer_Tick);
			// 
			// CubesForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.Location = new System.Drawing.Point(0, 0);
			this.Menu = this.mainMenu1;
			this.Name = "CubesForm";
			this.Text = "Diamond Cubes";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Click += new System.EventHandler(this.OnClick);
			this.ResumeLayout(false);
		}
		#endregion

		public CubesForm()
		{ 
			InitializeComponent();
			// ResetGame runs before InitGL, so each Dice is handed the diceFaces array before
			// LoadTextures fills it. ResizeGLScene comes last because it needs the context that
			// InitGL makes current.
			ResetGame(2);
			InitGL();
			
			InitializeSensors();
			ResizeGLScene();
		}

		private void ResetGame(int numberOfDices)
		{
			// Dice are spaced 2.5 units apart on Y, starting at 4.5 (five dice reach -5.5). That
			// is more than the 2.2 collision distance and inside the ±5.6 walls, so no pair starts
			// out overlapping.
			dices = new Dice[numberOfDices];
			for (int i = 0; i < numberOfDices; i++)
			{
				dices[i] = new Dice(0, 4.5f - 2.5f * i, -19, diceFaces);
				dices[i].XRotation = i*90;
				dices[i].YRotation = i*90;
				dices[i].Speed = Vector3f.Zero;
			}
			
			// Windows Forms timers tick on the UI thread, so no tick can run until the constructor
			// returns to the message loop.
			gTimer.Enabled = true;
			updateTimer.Enabled = true;
			soundTimer.Enabled = true;
		}
		
		unsafe private void InitGL()
		{
			myDisplay = egl.GetDisplay(EGLNativeDisplayType.Default);
			
			// Get the int values that represents the EGLDisplay setup.
			int major, minor;
			egl.Initialize(myDisplay, out major, out minor);

			// Need a config to create a surface.
			EGLConfig[] configs = new EGLConfig[10];
			// Requests a 16-bit RGB565 colour buffer with a 16-bit depth buffer and multisampling;
			// the first of up to 10 matching configs is used.
			int[] att_list = new int[] {
									   EGL10.RedSize, 5,
									   EGL10.GreenSize, 6,
									   EGL10.BlueSize, 5,
									   EGL10.DepthSize, 16,
									   EGL10.SampleBuffers, 1,
									   EGL10.SurfaceType, EGL10.PbufferBit | EGL10.WindowBit,
									   EGL10.None, EGL10.None };
			int num_configs;
			
			if (!egl.ChooseConfig(
				myDisplay,          // Display we created configuration for.
				att_list,           // Attribute settings that we want to use.
				configs,            // Receiver for the configs.
				configs.Length,     // The amount of configs we can receive.
				out num_configs     // How many configs was returned.
				) || (num_configs < 1))
			{
				throw new InvalidOperationException("Unable to choose config.");
			}
			EGLConfig myConfig = configs[0];
			// Using the config we now can get our surface and context.
			mySurface = egl.CreateWindowSurface(myDisplay, myConfig, Handle, null);
			myContext = egl.CreateContext(myDisplay, myConfig, EGLContext.None, null);
			egl.MakeCurrent(myDisplay, mySurface, mySurface, myContext);

			LoadTextures();

			gl.ClearColor(0.1f, 0.3f, 0.1f, 1.0f);

			gl.ShadeModel(GL.GL_SMOOTH);
			gl.ClearDepthf( 1.0f );
			gl.Enable (GL.GL_DEPTH_TEST);

			gl.Hint (GL.GL_PERSPECTIVE_CORRECTION_HINT,  GL.GL_NICEST);
		
			gl.MatrixMode(GL.GL_MODELVIEW);
			gl.LoadIdentity();
			
			// setup the light
			float[] light0_position = {0.75f, 0.75f, 0.75f, 1.0f};
			float[] light0_ambient = {1.0f, 1.0f, 1.0f, 1.0f};
			float[] light0_diffuse = {3.0f, 3.0f, 3.0f, 1.0f};

			// The arrays are pinned because Lightfv takes raw pointers. A position w of 1 makes
			// LIGHT0 a point light at that spot.
			fixed (float* p_position = light0_position, p_ambient = light0_ambient, p_diffuse = light0_diffuse)
			{
				gl.Lightfv(GL.GL_LIGHT0, GL.GL_AMBIENT, p_ambient);
				gl.Lightfv(GL.GL_LIGHT0, GL.GL_DIFFUSE, p_diffuse);
				gl.Lightfv(GL.GL_LIGHT0, GL.GL_POSITION, p_position);

				gl.Enable(GL.GL_LIGHT0);
			}
		}

		private void ResizeGLScene()
		{
			gl.Viewport(ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Width, ClientRectangle.Height);
		
			gl.MatrixMode(GL.GL_PROJECTION);
			gl.LoadIdentity();
		
			// The aspect ratio comes from the client size, so the frustum widens with the window
			// and the dice keep their shape.
			gluPerspective(50.0f, (float) ClientSize.Width / (float) ClientSize.Height, 0.1f, 30.0f);
			
			gl.MatrixMode(GL.GL_MODELVIEW);
			gl.LoadIdentity();
		}

		private void gluPerspective(float fovy, float aspect, float zNear, float zFar)
		{
			float Left, Right, Top, Bottom;

			// Halving fovy and converting it to radians gives the half-angle: for 50 degrees and
			// zNear 0.1, tan(25°) ≈ 0.466, so Top ≈ 0.0466 and Bottom ≈ -0.0466, and Left and
			// Right are those values times the aspect.
			float yTopBottom = zNear * (float)Math.Tan(fovy * Math.PI / 360.0);
			Top = yTopBottom;
			Bottom = -yTopBottom;
			Left = Bottom * aspect;
			Right = Top * aspect;

			gl.Frustumf(Left, Right, Bottom, Top, zNear, zFar);
		}


		private bool LoadTextures()
		{
			try
			{
				for (int i = 0; i < 6; i++)
				{
					// Loads embedded resources numbered 1 through 6 into slots 0 through 5. A
					// failure shows a message and closes the form.
					diceFaces[i] = BitmapTexture.LoadResource( String.Format("DiamondCubes.dice-red-{0}.png",i+1));
				}
			}
			catch(Exception ex)
			{
				ShowErrorMessage("Error during load of textures.",ex);
				return false;
			}
			return true;
		}
	
		/// <summary>
		/// Left empty so Windows Forms does not erase the window before the GL frame is swapped in.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Each paint also advances the simulation, so motion speed follows the rate at which
			// updateTimer invalidates the form.
			DrawGLScene();
			egl.SwapBuffers(myDisplay, mySurface);
		}

		private void DrawGLScene()
		{
			gl.Clear(GL.GL_COLOR_BUFFER_BIT | GL.GL_DEPTH_BUFFER_BIT);
			
			// reset modelview
			gl.LoadIdentity();

			// draw textures
			gl.Enable (GL.GL_TEXTURE_2D);

			gl.LoadIdentity();
			for (int i = 0; i < dices.Length; i++)
			{
				dices[i].Render();
			}
			
			gl.Disable (GL.GL_TEXTURE_2D);
			
			// detect bounces from walls
			for (int i = 0; i < dices.Length; i++)
			{
				// A wall reverses only a die that is still moving outward, keeping 98% of its
				// speed. A die already past a wall and heading back is not flipped again.
				if (dices[i].Location.X < -4.5f && dices[i].Speed.X < 0)
				{
					dices[i].Speed.X *= -0.98f;					
				}
				if (dices[i].Location.X > 4.50f && dices[i].Speed.X > 0)
				{
					dices[i].Speed.X *= -0.98f;
				}
				if (dices[i].Location.Y < -5.6 && dices[i].Speed.Y < 0)
				{
					dices[i].Speed.Y *= -0.98f;
				}
				if (dices[i].Location.Y > 5.6 && dices[i].Speed.Y > 0)
				{
					dices[i].Speed.Y *= -0.98f;
				}

				// Below 0.25 the die stops, and its rotations snap to the nearest multiple of 90
				// so a face points straight ahead: for example, 130 gives (130+45)/90*90 = 90.
				// Above that, speed falls by 10% each frame.
				if (Math.Abs(dices[i].Speed.Length) < 0.25f) 
				{
					dices[i].Speed = Vector3f.Zero;
					dices[i].XRotation = ((int)dices[i].XRotation+45) / 90 * 90;
					dices[i].YRotation = ((int)dices[i].YRotation+45) / 90 * 90;
				}
				else
				{
					dices[i].Speed = dices[i].Speed * 0.9f;
				}

				// adjust angular speed
				dices[i].XRotation += 45 * dices[i].Speed.X;
				if (dices[i].XRotation > 360)
					dices[i].XRotation -= 360;

				dices[i].YRotation += 45 * dices[i].Speed.Y;
				if (dices[i].YRotation > 360)
					dices[i].YRotation -= 360;

				dices[i].ZRotation += 45 * dices[i].Speed.Z;
				if (dices[i].ZRotation > 360)
					dices[i].ZRotation -= 360;

				// update location
				dices[i].Location += dices[i].Speed;

				// Runs a full pairwise pass after each die moves.
				DetectCollisions();		
			}
		}

		bool checkCollision(Dice dice1, Dice dice2)
		{
			// Treats dice as spheres whose centres are less than 2.2 units apart.
			if ((dice1.Location-dice2.Location).Length < 2.2f)
			{
				return true;
			}
			return false;
		}

		void DetectCollisions()
		{
			for (int i = 0; i < dices.Length; i++)
			{
				for (int j = 0; j < dices.Length; j++)
				{
					if (j != i)
					{
						if (checkCollision(dices[i],dices[j]))
						{
							// n points from die i to die j. The pair is pushed to 1.15 units
							// either side of its midpoint, so the 2.3-unit gap exceeds the 2.2
							// threshold.
							Vector3f collisionPlane = dices[j].Location-dices[i].Location;
							Vector3f n = collisionPlane.Normalize();
							Vector3f ot = new Vector3f(-n.Y, n.X, n.Z);
							
							Vector3f C = (dices[i].Location+dices[j].Location).Scale(0.5f);
							dices[j].Location = C+n.Scale(1.15f);
							dices[i].Location = C-n.Scale(1.15f);

							// The dice exchange their speed components along n and keep their own
							// components along ot, which is n turned 90 degrees in the XY plane.
							float jvn = n.DotProduct(dices[j].Speed);
							float jvt = ot.DotProduct(dices[j].Speed);
							float ivn = n.DotProduct(dices[i].Speed);
							float ivt = ot.DotProduct(dices[i].Speed);

							Vector3f newJvn = n.Scale(ivn);
							Vector3f newJvt = ot.Scale(jvt);
							Vector3f newIvn = n.Scale(jvn);
							Vector3f newIvt = ot.Scale(ivt);

							dices[j].Speed = newJvn+newJvt;
							dices[i].Speed = newIvn+newIvt;

							// FX - to avoid situation when both have the same speed - add small offset to X axis
							if (dices[j].Speed.X == dices[i].Speed.X)
							{
								dices[j].Speed.X += 0.21f;
							}

						}
					}
				}
			}
		}

		private void ShowErrorMessage(string message, Exception ex)
		{
			MessageBox.Show(message, "Diamond Cubes - Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
			Close();
		}
		
		private void InitializeSensors()
		{
			myNavSensor = new HTCNavSensor(this);
			myNavSensor.Rotated += new NavSensorMoveHandler(myNavSensor_Rotated);
		}

		private void DestroySensors()
		{
			myGSensor.Dispose();
			// A failed texture load closes the form before InitializeSensors has run.
			if (myNavSensor != null)
			{
				myNavSensor.Dispose();
			}
		}
	
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (!egl.DestroySurface(myDisplay, mySurface))
			{
				throw new Exception("Error while destroying surface.");
			}
			if (!egl.DestroyContext(myDisplay, myContext))
			{
				throw new Exception("Error while destroying context.");
			}
			if (!egl.Terminate(myDisplay))
			{
				throw new Exception("Error while terminating display.");
			}

			DestroySensors();
			base.OnClosing (e);
		}

		// touching form throws the dices
		private void OnClick(object sender, System.EventArgs e)
		{
			// Random.Next excludes the upper bound, so the fake G-vector has components in 11–19,
			// 10–19 and 12–19. throwDices ignores Z.
			GVector gVec = new GVector(rnd.Next(11,20),rnd.Next(10,20),rnd.Next(12,20));
			throwDices(gVec);
		}

		private void updateTimer_Tick(object sender, System.EventArgs e)
		{
			// Get current G-sensor values
			GVector gVec = myGSensor.GetGVector();
			// Only readings stronger than 12 add speed. Each die gets a random share, from zero up
			// to a fifth of the X and Y readings.
			if (gVec.Length > 12)
			{
				// adjust dice speed
				for (int i = 0; i < dices.Length; i++)
				{
					dices[i].Speed += new Vector3f(
						(float)(gVec.X/5.0f*rnd.NextDouble())
						,(float)(gVec.Y/5.0f*rnd.NextDouble())
						,0);
						
				} 
			}

			// update display event
			Invalidate();
		}

		private void myNavSensor_Rotated(double rotationsPerSecond, double radialDelta)
		{
			
		}

		private float ZRotationFromVector(Vector3f v)
		{
			// Returns the angle in degrees, from 0 to 360, between v and the +X axis in the XY
			// plane: for (0,-1,0), acos gives 90, and the negative Y turns it into 270.
			float rot = (float)(Math.Acos(v.Normalize().DotProduct(new Vector3f(1,0,0)))/Math.PI*180);
			if (v.Y < 0) rot = 360-rot;
			return rot;
		}

	
		private void dicesMenuSelected(object sender, System.EventArgs e)
		{
			// Only the item that raised the event stays checked, so exactly one of the five
			// ResetGame calls runs.
			dices1Menu.Checked = (sender == dices1Menu);
			dices2Menu.Checked = (sender == dices2Menu);
			dices3Menu.Checked = (sender == dices3Menu);
			dices4Menu.Checked = (sender == dices4Menu);
			dices5Menu.Checked = (sender == dices5Menu);

			if (dices1Menu.Checked) ResetGame(1);
			if (dices2Menu.Checked) ResetGame(2);
			if (dices3Menu.Checked) ResetGame(3);
			if (dices4Menu.Checked) ResetGame(4);
			if (dices5Menu.Checked) ResetGame(5);
		}

		private void soundMenuItem_Click(object sender, System.EventArgs e)
		{
			soundMenuItem.Checked = !soundMenuItem.Checked;
		}

		private void exitMenuItem_Click(object sender, System.EventArgs e)
		{
			if( MessageBox.Show("Would you like to quit the game?",
				"Diamond Cubes", 
				MessageBoxButtons.YesNo, 
				MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == 
				DialogResult.Yes )
			{
				this.Close();
			}
		}

		private void gTimer_Tick(object sender, System.EventArgs e)
		{
			GVector gVec = myGSensor.GetGVector();
			// A squared in-plane magnitude above 20 means X and Y together exceed about 4.47,
			// which keeps Z-only shakes from throwing the dice.
			double powsum = Math.Pow(gVec.X,2)+Math.Pow(gVec.Y,2);

			// makeAction (throw dices) when speed on X or Y (i.e. in the plane of the screen - not Z)
			// is big enough:
			if (powsum > 20 && gVec.Length > 11)
			{
				throwDices(gVec);
			}
		}

		private void throwDices(GVector gVec)
		{
			// adjust dice speed
			for (int i = 0; i < dices.Length; i++)
			{
				dices[i].Speed += new Vector3f(
					(float)(gVec.X/5.0f*rnd.NextDouble())
					,(float)(gVec.Y/5.0f*rnd.NextDouble())
					,0);
						
			}
			// An interval of 10 makes the sound timer fire almost at once. If a sound is already
			// playing, the longer interval set by makeNoise is kept.
			if (!noiseInProgress)
				soundTimer.Interval = 10;
		}
		
		private void soundTimer_Tick(object sender, System.EventArgs e)
		{
			noiseInProgress = false;
			
			// check if speed exist
			bool isSpeed = false;
			for (int i = 0; i < dices.Length; i++)
			{
				// Sound plays only if some die is faster than 0.8, which is well above the 0.25 at
				// which DrawGLScene stops dice.
				if (dices[i].Speed.Length > 0.8)
				{
					isSpeed = true;
					break;
				}
			}
			
			// make noise
			if (isSpeed && soundMenuItem.Checked) makeNoise();
		}

		private void makeNoise()
		{
			Type type = this.GetType();
			System.Reflection.Assembly assembly = type.Assembly;
			// The resource name is built from the form's namespace, so it follows any namespace
			// change.
			System.IO.Stream stream = assembly.GetManifestResourceStream(type.Namespace + ".dice.wav");
			System.Media.SoundPlayer sndPlayer = new System.Media.SoundPlayer(stream);
			// Load reads the whole stream before Play starts, which is why the stream can be
			// closed right after Play.
			sndPlayer.Load();
			sndPlayer.Play();
			stream.Close();

			// set next noise interval
			soundTimer.Interval = 400 + rnd.Next(300);
			noiseInProgress = true;
		}
	}
}
