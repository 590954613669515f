/*
 * Checks the loading screen in fresh runs: the progress bar, a click that opens the start menu
 * only once the bar is full, and the sound card warning.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

public class LoadingTests
{
	[Fact]
	public void TheBarFillsAndAClickAfterItOpensTheStartMenu ()
	{
		using (var host = new Host ()) {
			var output = host.Run ("wait 6; show progressLine_up_plane; wait 4; show progressLine_up_plane; click 0 0; wait 3");
			// The bar's x is negative after 6 s and reaches 130 after 10 s.
			var xs = Regex.Matches (output, @"progressLine_up_plane: position \((-?[\d.]+),");
			Assert.True (float.Parse (xs[0].Groups[1].Value) < 0, output);
			Assert.Equal ("130.0", xs[1].Groups[1].Value);
			Assert.Contains ("scene: startMenu_scene", output);
			Assert.True (File.Exists (Path.Combine (host.SaveFolder, "PlayerOptions.xml")));
		}
	}

	[Fact]
	public void AClickBeforeTheBarIsFullDoesNothing ()
	{
		using (var host = new Host ())
			Assert.DoesNotContain ("startMenu_scene", host.Run ("wait 3; click 0 0; wait 10"));
	}

	[Fact]
	public void TheSoundCardWarningShowsOnlyWhenNoOutputDeviceAnswers ()
	{
		using (var host = new Host ()) {
			// Counts the ALSA playback devices, files named pcm*p under /dev/snd.
			var devices = Directory.Exists ("/dev/snd") ? Directory.GetFiles ("/dev/snd", "pcm*p").Length : 0;
			var output = host.Run ("wait 1; show soundCard");
			Assert.Contains ("soundCard: position", output);
			// The warning is hidden exactly when a device exists.
			Assert.Equal (devices > 0, output.Contains ("(hidden)"));
		}
	}
}
