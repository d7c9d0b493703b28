using System;
using System.IO;
using Xunit;
using Zenject;

// The engine's flags and the console are shared by all tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zaltanix.Tests
{
	static class TestHost
	{
		/// <summary>What the action printed to the console and to its error stream.</summary>
		public static (string Out, string Error) Capture (Action action)
		{
			var (output, error) = (new StringWriter(), new StringWriter());
			var (oldOutput, oldError) = (Console.Out, Console.Error);
			Console.SetOut(output);
			Console.SetError(error);
			try
			{
				action();
			}
			finally
			{
				Console.SetOut(oldOutput);
				Console.SetError(oldError);
			}
			return (output.ToString(), error.ToString());
		}

		/// <summary>Runs an installer as the scene's context does.</summary>
		public static void Install (DiContainer container, MonoInstaller installer)
		{
			container.Inject(installer);
			installer.InstallBindings();
		}
	}
}
