using System.Windows.Forms;

namespace DiamondCubes
{
	static class Program
	{
		static void Main()
		{
			CubesForm form = new CubesForm();
			// A form that closed itself while starting (its textures failed) is not run.
			if (!form.IsDisposed)
			{
				Application.Run(form);
			}
		}
	}
}
