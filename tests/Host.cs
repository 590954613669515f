using System;
using System.Diagnostics;
using System.IO;
using Xunit;

/// <summary>Runs the game as its user does: the host program, fed typed commands, in a home
/// folder of its own so that saves start empty (or hold what an earlier run of the test wrote).</summary>
public sealed class Host : IDisposable
{
	public readonly string Home = Directory.CreateTempSubdirectory ("game-home").FullName;

	public string SaveFolder { get { return Path.Combine (Home, ".config", "unity3d", "game"); } }

	/// <summary>The run's output; it fails the test where a script threw.</summary>
	public string Run (string commands, string workingDirectory = null)
	{
		var start = new ProcessStartInfo ("dotnet", Path.Combine (AppContext.BaseDirectory, "host.dll")) {
			RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false,
			WorkingDirectory = workingDirectory ?? Home,
		};
		start.Environment["HOME"] = Home;
		using (var process = Process.Start (start)) {
			var output = process.StandardOutput.ReadToEndAsync ();
			process.StandardInput.Write (commands.Replace ("; ", "\n") + "\n");
			process.StandardInput.Close ();
			Assert.True (process.WaitForExit (120000), "the host did not end");
			Assert.DoesNotContain ("error in ", output.Result);
			return output.Result;
		}
	}

	public void Dispose () { Directory.Delete (Home, true); }
}
