using System;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DiamondCubes.Tests
{
	/// <summary>
	/// Builds the real CubesForm as Main does (its EGL surface on an X window, so the tests run
	/// under Xvfb) and reaches its private members by reflection. Each test closes its form.
	/// </summary>
	public abstract class FormTest : IDisposable
	{
		private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

		protected readonly CubesForm form = new CubesForm();

		protected Dice[] Dices
		{
			get { return Field<Dice[]>("dices"); }
		}

		protected T Field<T>(string name)
		{
			return (T)typeof(CubesForm).GetField(name, Private).GetValue(form);
		}

		protected void Call(string name)
		{
			MethodInfo method = typeof(CubesForm).GetMethod(name, Private);
			object[] arguments = method.GetParameters().Length == 0 ? null : new object[] { form, EventArgs.Empty };
			method.Invoke(form, arguments);
		}

		public void Dispose()
		{
			form.Close();
		}
	}
}
