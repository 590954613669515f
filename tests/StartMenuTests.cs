/*
 * Tests of the start menu: creating, rejecting, choosing and deleting profiles, the options
 * window, naming houses, exit and the Start button's delay. Players and Player write
 * PlayerOptions.xml and player files directly, and At and Texts read positions and texts back out
 * of the printed log of "show" lines. Several tests call host.Run twice on one host, so the second
 * run starts from the files the first one saved, as after a restart. A y of 200 for
 * EnterYourName/window_all is used as the sign that the name window is open.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class StartMenuTests
{
	/// <summary>From the loading screen to the first frames of the start menu.</summary>
	const string Start = "wait 10; click 0 0; wait 2.1; ";
	/// <summary>The start menu, past its first two seconds.</summary>
	const string Menu = Start + "wait 2; ";
	/// <summary>Deletes the name field's "Enter Name".</summary>
	static readonly string Erase = string.Concat (Enumerable.Repeat ("key Backspace; ", 10));

	/// <summary>
	/// Fills the ten slots in order from players and writes "noName" in the rest; names past the
	/// tenth are dropped, and last becomes lastPlayer.
	/// </summary>
	static void Players (Host host, string last, params string[] players)
	{
		Directory.CreateDirectory (host.SaveFolder);
		var slots = string.Concat (Enumerable.Range (0, 10).Select (i => " player" + i + "=\"" + (i < players.Length ? players[i] : "noName") + "\""));
		File.WriteAllText (Path.Combine (host.SaveFolder, "PlayerOptions.xml"), "<PlayerOptions><options music=\"50\" sound=\"70\" hints=\"1\" fullScreen=\"1\" cursor=\"1\" /><players" + slots + " /><last lastPlayer=\"" + last + "\" /></PlayerOptions>");
	}

	/// <summary>A player file: rows 2 to 6 and 32 as given, the others 0 (read by position).</summary>
	static void Player (Host host, string name, string house2 = "Need Name", int movie = 1, int houseHave = 0, int survey = 2700)
	{
		// zeros("r", 7, 25) gives r7 to r31, each "0"; this file has the same attribute counts as
		// the ones Saves writes (31 main, 42 shop, 16 ach).
		System.Func<string, int, int, string> zeros = (prefix, from, count) => string.Concat (Enumerable.Range (from, count).Select (i => " " + prefix + i + "=\"0\""));
		File.WriteAllText (Path.Combine (host.SaveFolder, name + ".xml"), "<data><main house2=\"" + house2 + "\" house3=\"Need Name\" movie=\"" + movie + "\" lastHouse=\"0\" houseHave=\"" + houseHave + "\"" + zeros ("r", 7, 25) + " survey=\"" + survey + "\" /><shop" + zeros ("s", 0, 42) + " /><ach" + zeros ("a", 0, 16) + " /></data>");
	}

	static string Saved (Host host, string file) { return File.ReadAllText (Path.Combine (host.SaveFolder, file)); }

	/// <summary>The position the last `show NAME` printed.</summary>
	static float[] At (string output, string name)
	{
		// Last keeps the most recent show, so a later show of the same name overrides an earlier
		// one; a short name also matches as a suffix of a path such as
		// window_Players/text_player2, and Last throws if there is no match.
		var m = Regex.Matches (output, Regex.Escape (name) + @": position \((-?[\d.]+), (-?[\d.]+), (-?[\d.]+)\)").Last ();
		// InvariantCulture makes "200.0" parse with a dot as the decimal point whatever the
		// machine's culture.
		return Enumerable.Range (1, 3).Select (i => float.Parse (m.Groups[i].Value, CultureInfo.InvariantCulture)).ToArray ();
	}

	static string[] Texts (string output, string name)
	{
		// Returns one text per matching show, in log order, which lets tests compare the whole
		// sequence.
		return Regex.Matches (output, Regex.Escape (name) + ": position .* text \"(.*)\"").Select (m => m.Groups[1].Value).ToArray ();
	}

	[Fact]
	public void OnAFirstRunTheNameWindowOpensAndTheTypedNameBecomesTheProfile ()
	{
		using (var host = new Host ()) {
			// The window is shown at 1 s and at 1.3 s; only the second is expected to have settled
			// at y 200.
			var output = host.Run (Start + "wait 1; show EnterYourName/window_all; wait 0.3; show EnterYourName/window_all; " + Erase + "type Ann; click window_all/OK; wait 0.5; show text_welcome");
			var ys = Regex.Matches (output, @"window_all: position \([\d.]+, ([\d.]+),").Select (m => m.Groups[1].Value).ToArray ();
			Assert.NotEqual ("200.0", ys[0]);
			Assert.Equal ("200.0", ys[1]);
			Assert.Equal ("Welcome, Ann", Texts (output, "text_welcome").Single ());
			Assert.Contains ("player0=\"Ann\"", Saved (host, "PlayerOptions.xml"));
			Assert.Contains ("lastPlayer=\"Ann\"", Saved (host, "PlayerOptions.xml"));
			Assert.True (File.Exists (Path.Combine (host.SaveFolder, "Ann.xml")));
		}
	}

	[Fact]
	public void RejectedNamesShowTheirWarningAndWriteNothing ()
	{
		using (var host = new Host ()) {
			Players (host, "Ann", "Ann");
			Player (host, "Ann");
			Player (host, "Zed");
			// Each check presses OK, reads the warning 0.2 s later, then waits 3 s before the next
			// edit.
			var check = "click window_all/OK; wait 0.2; show window_all/warning; wait 3; ";
			// The five checks see "Enter Name", then an empty field, then "Ann", then "Zed/", then
			// "Zed".
			var output = host.Run (Menu + "click text_clickHere; wait 0.5; click window_Players/plus; wait 0.5; " + check + Erase + check
				+ "type Ann; " + check + "key Backspace; key Backspace; key Backspace; type Zed/; " + check + "key Backspace; " + check);
			// Zed is in no slot, but Zed.xml exists, and the expected warning is the same as for
			// Ann.
			Assert.Equal (new[] { "", "", "This name already exists.", "You can not use this name.", "This name already exists." }, Texts (output, "window_all/warning"));
			Assert.DoesNotContain ("file written", output);
		}
	}

	[Fact]
	public void AFullListAsksToDeleteAProfileInsteadOfOpeningTheNameWindow ()
	{
		using (var host = new Host ()) {
			// All ten slots are taken, so plus must warn rather than open the name window.
			Players (host, "P0", Enumerable.Range (0, 10).Select (i => "P" + i).ToArray ());
			var output = host.Run (Menu + "click text_clickHere; wait 0.5; click window_Players/plus; wait 0.5; show window_Players/warning; show EnterYourName/window_all");
			Assert.Equal ("Please delete one of the profiles to create a new one.", Texts (output, "window_Players/warning").Single ());
			Assert.NotEqual (200, At (output, "EnterYourName/window_all")[1]);
		}
	}

	[Fact]
	public void ATypedNameTwiceOverCollapsesAndALongNameIsCutToTenCharacters ()
	{
		using (var host = new Host ()) {
			// "AnnAnn" is expected to be saved as "Ann", and the eleven letters of "Christopher"
			// to be cut to "Christophe", in slot 1.
			host.Run (Start + "wait 1.5; " + Erase + "type AnnAnn; click window_all/OK; wait 0.5; click text_clickHere; wait 0.5; click window_Players/plus; wait 0.5; "
				+ Erase + "type Christopher; click window_all/OK; wait 0.5");
			Assert.Contains ("player0=\"Ann\" player1=\"Christophe\"", Saved (host, "PlayerOptions.xml"));
		}
	}

	[Fact]
	public void APlayerIsChosenFromTheListLoadedAndDeleted ()
	{
		using (var host = new Host ()) {
			Players (host, "Ann", "Ann", "Bob");
			Player (host, "Ann");
			Player (host, "Bob", house2: "Tower", houseHave: 1);
			// A row's text stands above its anchor: the user clicks a little above it.
			var first = host.Run (Menu + "show window_Players/text_player2; show window_Players/text_player3");
			// Bob is the second name, shown in row text_player2; text_player3 is an empty row.
			var bob = At (first, "text_player2");
			var empty = At (first, "text_player3");
			var clickBob = "click " + bob[0] + " " + (bob[1] + 10) + "; ";
			// OK on an empty row keeps Ann. Choosing Bob loads his house name, Tower. Deleting Bob
			// removes Bob.xml and frees his slot, and plus then opens the name window.
			var output = host.Run (Menu + "click text_clickHere; wait 0.5; click " + empty[0] + " " + (empty[1] + 10) + "; click window_Players/OK; wait 0.5; show text_welcome; "
				+ clickBob + "click window_Players/OK; wait 0.5; show text_welcome; click sm_button_houses; wait 0.5; show window_Houses/name02; click window_Houses/Cancel; wait 0.5; "
				+ "click text_clickHere; wait 0.5; " + clickBob + "click window_Players/minus; wait 0.5; click window_delete/OK; wait 0.5; click window_Players/plus; wait 0.5; show EnterYourName/window_all");
			Assert.Equal (new[] { "Welcome, Ann", "Welcome, Bob" }, Texts (output, "text_welcome"));
			Assert.Equal ("Tower", Texts (output, "window_Houses/name02").Single ());
			Assert.False (File.Exists (Path.Combine (host.SaveFolder, "Bob.xml")));
			Assert.Contains ("player0=\"Ann\" player1=\"noName\"", Saved (host, "PlayerOptions.xml"));
			Assert.Equal (200, At (output, "EnterYourName/window_all")[1]);
		}
	}

	[Fact]
	public void OptionsAreSavedByOKAndReadBackAfterARestart ()
	{
		using (var host = new Host ()) {
			Players (host, "Ann", "Ann");
			Player (host, "Ann");
			// Dragging music 30 from 50 gives 80, and dragging sounds -500 from 70 stops at 0; the
			// three toggles turn their options from 1 to 0. The first options OK is pressed while
			// the credits are open.
			var output = host.Run (Menu + "click sm_button_options; wait 0.5; drag window_options/music 30 0; drag window_options/sounds -500 0; click window_options/full_screen; "
				+ "click window_options/show_hints; click window_options/special_cursor; click window_options/credits; wait 0.5; click window_options/OK; wait 0.5; "
				+ "click window_credits/OK; wait 0.5; click window_options/OK; wait 0.5");
			// The whole run is expected to save PlayerOptions.xml once.
			Assert.Single (Regex.Matches (output, "file written: PlayerOptions.xml"));
			Assert.Contains ("music=\"80\" sound=\"0\" hints=\"0\" fullScreen=\"0\" cursor=\"0\"", Saved (host, "PlayerOptions.xml"));
			var names = new[] { "window_options", "music", "sounds", "show_hints", "full_screen", "special_cursor" };
			// Builds "show window_options; show window_options/music; ..." for the second run,
			// which reads the saved options back.
			var again = host.Run (Menu + string.Concat (names.Select (n => "show " + (n == names[0] ? n : "window_options/" + n) + "; ")));
			var window = At (again, "window_options");
			// Both slider offsets fit value minus 100: 80 gives -20 and 0 gives -100.
			Assert.Equal (-20, At (again, "window_options/music")[0] - window[0]);
			Assert.Equal (-100, At (again, "window_options/sounds")[0] - window[0]);
			// Each of the three toggles turned off is expected at z 10.
			Assert.All (names.Skip (3), n => Assert.Equal (10, At (again, "window_options/" + n)[2]));
		}
	}

	[Fact]
	public void AnUnlockedHouseIsChosenNamedAndKeptALockedOneIsNot ()
	{
		using (var host = new Host ()) {
			Players (host, "Ann", "Ann");
			// houseHave=1 unlocks house 2 only, so myHouse3 shows its locked texture.
			Player (host, "Ann", houseHave: 1);
			var output = host.Run (Menu + "click sm_button_houses; wait 0.5; show window_Houses/myHouse3; click window_Houses/myHouse3; wait 0.5; click window_Houses/myHouse2; wait 0.5; "
				+ "show window_name; " + Erase + "type Villa; click window_name/OK; wait 0.5; show window_Houses/name02; show window_Houses; show window_Houses/active");
			Assert.Matches ("myHouse3: position .* texture button_MyHouses_locked", output);
			// Cuts the log from the click on the locked house to the click on house 2 to show that
			// no save happened in between.
			var locked = output.Substring (output.IndexOf ("> click window_Houses/myHouse3"));
			Assert.DoesNotContain ("file written", locked.Substring (0, locked.IndexOf ("> click window_Houses/myHouse2")));
			Assert.Equal (-210, At (output, "window_name")[1]);
			Assert.Equal ("Villa", Texts (output, "window_Houses/name02").Single ());
			// The active marker is expected at the window's x, and lastHouse is saved as 1; the
			// second run shows that this survives a restart.
			Assert.Equal (0, At (output, "window_Houses/active")[0] - At (output, "window_Houses")[0]);
			Assert.Contains ("house2=\"Villa\" house3=\"Need Name\" movie=\"1\" lastHouse=\"1\"", Saved (host, "Ann.xml"));
			var again = host.Run (Menu + "show window_Houses; show window_Houses/active");
			Assert.Equal (0, At (again, "window_Houses/active")[0] - At (again, "window_Houses")[0]);
		}
	}

	[Fact]
	public void WithTwoHousesOwnedTheNameGoesToTheHouseWhosePromptOpened ()
	{
		using (var host = new Host ()) {
			Players (host, "Ann", "Ann");
			// With two houses owned, only house 2's prompt was opened, so house 3 must keep "Need
			// Name".
			Player (host, "Ann", houseHave: 2);
			var output = host.Run (Menu + "click sm_button_houses; wait 0.5; click window_Houses/myHouse2; wait 0.5; " + Erase + "type Villa; click window_name/OK; wait 0.5; show window_Houses/name02; show window_Houses/name03");
			Assert.Equal ("Villa", Texts (output, "window_Houses/name02").Single ());
			Assert.Equal ("Need Name", Texts (output, "window_Houses/name03").Single ());
			Assert.Contains ("house2=\"Villa\" house3=\"Need Name\"", Saved (host, "Ann.xml"));
		}
	}

	[Fact]
	public void ANewProfileStartsFromTheDefaultsAfterAnotherWasMadeAndOneLoaded ()
	{
		using (var host = new Host ()) {
			Players (host, "Bob", "Bob");
			Player (host, "Bob", house2: "Tower", houseHave: 1);
			var bob = At (host.Run (Menu + "show window_Players/text_player1"), "text_player1");
			var create = "click text_clickHere; wait 0.5; click window_Players/plus; wait 0.5; " + Erase;
			// Bob is loaded between creating Ann and creating Cid, so Cid must get default rows,
			// movie 0 and no house name, rather than Bob's.
			host.Run (Menu + create + "type Ann; click window_all/OK; wait 0.5; click text_clickHere; wait 0.5; click " + bob[0] + " " + (bob[1] + 10) + "; click window_Players/OK; wait 0.5; "
				+ create + "type Cid; click window_all/OK; wait 0.5");
			Assert.Contains ("house2=\"Need Name\" house3=\"Need Name\" movie=\"0\" lastHouse=\"0\" houseHave=\"0\"", Saved (host, "Cid.xml"));
			Assert.Contains ("house2=\"Tower\"", Saved (host, "Bob.xml"));
		}
	}

	[Fact]
	public void ExitCancelsOrQuitsOpeningTheLinkFromBelvaRa ()
	{
		using (var host = new Host ()) {
			Players (host, "Ann", "Ann");
			Player (host, "Ann");
			File.WriteAllText (Path.Combine (host.Home, "BelvaRa.xml"), "<links><link>https://example.org/more</link></links>");
			// Ann owns no house, so name02 reads "Locked". After exit's OK, the last show prints
			// no position for the exit button, and the link from BelvaRa.xml is opened.
			var output = host.Run (Menu + "click sm_button_exit; wait 0.5; click window_exit/Cancel; wait 0.5; click sm_button_houses; wait 0.5; show window_Houses/name02; "
				+ "click window_Houses/Cancel; wait 0.5; click sm_button_exit; wait 0.5; click window_exit/OK; wait 0.5; show sm_button_exit");
			Assert.Equal ("Locked", Texts (output, "window_Houses/name02").Single ());
			Assert.Contains ("open url: https://example.org/more", output);
			Assert.DoesNotContain ("sm_button_exit: position", output);
		}
	}

	[Theory]
	[InlineData (0, 2700, "story_scene")]
	[InlineData (1, 2700, "house_loc_scene")]
	[InlineData (1, 0, "survey_scene")]
	public void StartIgnoresItsFirstTwoSecondsThenLeadsToTheNextScene (int movie, int survey, string scene)
	{
		using (var host = new Host ()) {
			Players (host, "Ann", "Ann");
			Player (host, "Ann", movie: movie, survey: survey);
			// The first click, about 2.1 s into the menu, should do nothing; the second leads on
			// to the next scene.
			var output = host.Run (Start + "click sm_start_buton; wait 2.5; click sm_start_buton; wait 1.9; show sm_start_buton; wait 0.2");
			// The scene line must come after the show's echo, so the scene changes only during the
			// last 0.2 s; a missing scene gives -1 and fails too.
			Assert.True (output.IndexOf ("scene: " + scene) > output.IndexOf ("> show sm_start_buton"), output);
		}
	}
}
