using System.Windows.Forms;

namespace DiamondCubes
{
	static class Program
	{
		static void Main()
		{
			Application.Run(new CubesForm());
		}
	}
}
