using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Xunit;

/// <summary>Runs the game as its user does: the host program, fed typed commands, in a home
/// folder of its own so that saves start empty (or hold what an earlier run of the test wrote).</summary>
public sealed class Host : IDisposable
{
	public readonly string Home = Directory.CreateTempSubdirectory ("game-home").FullName;
	Process session;

	public string SaveFolder { get { return Path.Combine (Home, ".config", "unity3d", "game"); } }

	ProcessStartInfo Start (string workingDirectory)
	{
		var start = new ProcessStartInfo ("dotnet", Path.Combine (AppContext.BaseDirectory, "host.dll")) {
			RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false,
			WorkingDirectory = workingDirectory ?? Home,
		};
		start.Environment["HOME"] = Home;
		return start;
	}

	/// <summary>The run's output; it fails the test where a script threw.</summary>
	public string Run (string commands, string workingDirectory = null)
	{
		using (var process = Process.Start (Start (workingDirectory))) {
			var output = process.StandardOutput.ReadToEndAsync ();
			process.StandardInput.Write (commands.Replace ("; ", "\n") + "\n");
			process.StandardInput.Close ();
			Assert.True (process.WaitForExit (120000), "the host did not end");
			Assert.DoesNotContain ("error in ", output.Result);
			return output.Result;
		}
	}

	/// <summary>A run the test steers as it goes, as a user who looks before the next move: each
	/// call types more commands into the same run and gives their output.</summary>
	public string Send (string commands)
	{
		session = session ?? Process.Start (Start (null));
		session.StandardInput.Write (commands.Replace ("; ", "\n") + "\nshow end-of-commands\n");
		session.StandardInput.Flush ();
		var output = new StringBuilder ();
		while (true) {
			var line = session.StandardOutput.ReadLineAsync ();
			Assert.True (line.Wait (120000), "the host did not answer");
			if (line.Result == null || line.Result == "no object end-of-commands") break;
			output.AppendLine (line.Result);
		}
		Assert.DoesNotContain ("error in ", output.ToString ());
		return output.ToString ();
	}

	public void Dispose ()
	{
		if (session != null) {
			session.StandardInput.Close ();
			if (!session.WaitForExit (10000)) session.Kill ();
			session.Dispose ();
		}
		Directory.Delete (Home, true);
	}
}
