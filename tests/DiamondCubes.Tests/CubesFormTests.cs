/*
 * Each test gets a fresh CubesForm from FormTest and drives it through private fields and handlers
 * by reflection, then checks the state the form leaves. Timer and frame handlers are called
 * directly, so dice motion, sensor throws and the rattle are tested without a message loop. The
 * sensor test passes readings through the file that the stub G-sensor reads. Because that
 * environment variable is process-wide, this test depends on FormTest's assembly setting that
 * turns off parallel runs.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using OpenGLES;
using Xunit;

namespace DiamondCubes.Tests
{
	public class CubesFormTests : FormTest
	{
		[Fact]
		public void StartLaysTwoDiceAtRestWithSixTextures()
		{
			Dice[] dices = Dices;
			Assert.Equal(2, dices.Length);
			Assert.Equal(new Vector3f(0, 4.5f, -19), dices[0].Location);
			Assert.Equal(new Vector3f(0, 2, -19), dices[1].Location);
			Assert.Equal(0, dices[0].XRotation);
			Assert.Equal(90, dices[1].XRotation);
			Assert.Equal(90, dices[1].YRotation);
			Assert.All(dices, d => Assert.Equal(Vector3f.Zero, d.Speed));
			Assert.All(Field<BitmapTexture[]>("diceFaces"), t => Assert.NotEqual(0u, t.Name));
		}

		[Fact]
		public void TapThrowsTheDiceAndTheySettleOnAFace()
		{
			// OnClick is protected on Control, so reflection invokes it to stand in for a tap
			// without a running message loop.
			typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(form, new object[] { EventArgs.Empty });
			Assert.All(Dices, d => Assert.True(d.Speed.Length > 0));

			for (int frame = 0; frame < 300; frame++)
			{
				Call("DrawGLScene");
			}
			Assert.All(Dices, d =>
			{
				Assert.Equal(Vector3f.Zero, d.Speed);
				// A remainder of zero means the die rests flat on a face, so 180 passes and 45
				// fails.
				Assert.Equal(0, d.XRotation % 90);
				Assert.Equal(0, d.YRotation % 90);
			});
		}

		[Fact]
		public void StrongInPlaneShakeThrowsTheDiceAndAStillPhoneDoesNot()
		{
			string reading = Path.GetTempFileName();
			Environment.SetEnvironmentVariable("DIAMONDCUBES_GSENSOR", reading);
			try
			{
				// This matches the stub's reading when no file is given, a phone lying still, so
				// nothing may be thrown.
				File.WriteAllText(reading, "0 0 -9.8");
				Call("gTimer_Tick");
				Assert.All(Dices, d => Assert.Equal(Vector3f.Zero, d.Speed));

				// This vector has a length of about 21.2, all in X and Y, which the test expects
				// to count as a shake.
				File.WriteAllText(reading, "15 15 0");
				Call("gTimer_Tick");
				Assert.All(Dices, d => Assert.True(d.Speed.Length > 0));
			}
			finally
			{
				// Clearing the variable returns later tests in this process to the still reading.
				Environment.SetEnvironmentVariable("DIAMONDCUBES_GSENSOR", null);
				File.Delete(reading);
			}
		}

		[Fact]
		public void PickingFourDiceInTheMenuGivesFourAndChecksOnlyIt()
		{
			Field<MenuItem>("dices4Menu").PerformClick();

			Assert.Equal(4, Dices.Length);
			foreach (string item in new[] { "dices1Menu", "dices2Menu", "dices3Menu", "dices4Menu", "dices5Menu" })
			{
				Assert.Equal(item == "dices4Menu", Field<MenuItem>(item).Checked);
			}
		}

		[Fact]
		public void RattlePlaysOnlyWhileADieIsFastAndSoundIsEnabled()
		{
			Call("soundTimer_Tick");
			Assert.False(Field<bool>("noiseInProgress"));

			// With only this die moving, the next tick is expected to start the rattle.
			Dices[0].Speed = new Vector3f(1, 0, 0);
			Call("soundTimer_Tick");
			Assert.True(Field<bool>("noiseInProgress"));
			Assert.InRange(Field<Timer>("soundTimer").Interval, 400, 699);

			MenuItem sound = Field<MenuItem>("soundMenuItem");
			sound.PerformClick();
			Assert.False(sound.Checked);
			Call("soundTimer_Tick");
			Assert.False(Field<bool>("noiseInProgress"));
		}

		[Fact]
		public void ClosingReleasesTheEglSurfaceContextAndDisplay()
		{
			form.Close();

			Assert.True(form.IsDisposed);
			// Once terminated, the display no longer knows the surface.
			Assert.False(egl.DestroySurface(Field<EGLDisplay>("myDisplay"), Field<EGLSurface>("mySurface")));

			// A failed texture load closes the form before InitializeSensors has run.
			CubesForm failed = new CubesForm();
			// Clearing the field by reflection gives the form a failed start's missing sensor
			// without making a texture load fail.
			typeof(CubesForm).GetField("myNavSensor", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(failed, null);
			failed.Close();
			Assert.True(failed.IsDisposed);
		}
	}
}
