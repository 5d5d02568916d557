using Xunit;

namespace DiamondCubes.Tests
{
	public class RulesTests : FormTest
	{
		[Fact]
		public void TouchingDiceEndApartWithTheirSpeedsAlongTheLineSwapped()
		{
			Dice[] dices = Dices;
			dices[0].Location = new Vector3f(0, 0, -19);
			dices[1].Location = new Vector3f(1.2f, 1.6f, -19);
			dices[0].Speed = new Vector3f(1, 0, 0);
			dices[1].Speed = Vector3f.Zero;

			Call("DetectCollisions");

			// The line between them is (0.6, 0.8): the resting die takes the moving one's 0.6
			// along it, and the moving one keeps only its part across it.
			Assert.Equal(2.3f, (dices[1].Location - dices[0].Location).Length, 4);
			Assert.Equal(0.36f, dices[1].Speed.X, 4);
			Assert.Equal(0.48f, dices[1].Speed.Y, 4);
			Assert.Equal(0.64f, dices[0].Speed.X, 4);
			Assert.Equal(-0.48f, dices[0].Speed.Y, 4);
		}

		[Fact]
		public void ADiePastAWallTurnsBackOnlyWhileMovingOut()
		{
			Dice[] dices = Dices;
			dices[0].Location = new Vector3f(5, 0, -19);
			dices[0].Speed = new Vector3f(1, 0, 0);
			dices[1].Location = new Vector3f(-5, 0, -19);
			dices[1].Speed = new Vector3f(1, 0, 0);

			Call("DrawGLScene");

			// 98 % of the speed turns back, then the frame's 10 % friction applies.
			Assert.Equal(-0.98f * 0.9f, dices[0].Speed.X, 4);
			Assert.Equal(0.9f, dices[1].Speed.X, 4);
		}
	}
}
