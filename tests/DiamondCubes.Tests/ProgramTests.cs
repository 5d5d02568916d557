using System.Diagnostics;
using System.IO;
using Xunit;

namespace DiamondCubes.Tests
{
	public class ProgramTests
	{
		/// <summary>
		/// The program's own timers throw the dice and make the rattle, which Mono plays on a
		/// worker thread: a fault there ends the whole program.
		/// </summary>
		[Fact]
		public void TheProgramKeepsRunningWhileShakenDiceRattle()
		{
			string reading = Path.GetTempFileName();
			File.WriteAllText(reading, "15 15 0");
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + typeof(CubesForm).Assembly.Location + "\"");
			start.UseShellExecute = false;
			start.EnvironmentVariables["DIAMONDCUBES_GSENSOR"] = reading;
			using (Process program = Process.Start(start))
			{
				bool ended = program.WaitForExit(5000);
				if (!ended)
				{
					program.Kill();
				}
				File.Delete(reading);
				Assert.False(ended);
			}
		}
	}
}
