/*
 * Each test writes Ann's saves through Saves.Write with a few attributes overridden, runs a
 * command script that starts with the walk into the house, then checks the printed log and the
 * Ann.xml the game wrote back. In that log, "show NAME" prints a line with position, texture,
 * animation or playing volume, a scene change prints "scene:", and a save prints "file written:".
 * The regexes join events with (.|\n)* so that order across lines is checked, not just presence.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The fountain, the trophy room, the survey and the helpers kept across scene loads,
/// reached from a saved player who has seen the story and the house's hints.</summary>
public class ScenesTests
{
	/// <summary>
	/// The trailing "; " lets each test append its own commands straight after the house is
	/// reached.
	/// </summary>
	const string ToHouse = Saves.ToHouse + "; ";

	[Fact]
	public void TheFountainPlacesTheNewCrystalAndItsButtonsWork ()
	{
		using (var host = new Host ()) {
			// One crystal is earned but not placed, so the test expects crystal_02 to be placed,
			// crystal_03 to stay hidden, and crystalUsed to be saved as 2.
			Saves.Write (host, "crystalHave=2 crystalUsed=1");
			// Clicking button_fountain opens page w_fountain_1, OK moves it to w_fountain_2, and
			// back returns to the house.
			var output = host.Run (ToHouse + "click h_button_fountain; wait 6; show crystal_02; show crystal_03; click button_fountain; show window_description; click window_description/OK; show window_description; click button_back; wait 3");
			Assert.Contains ("scene: fountain_scene", output);
			Assert.Matches (@"crystal_02: position \([^)]*\) texture none text(.|\n)*crystal_03: position \([^)]*\) texture none \(hidden\)", output);
			Assert.Contains ("crystalUsed=\"2\"", Saves.Player (host));
			Assert.Matches ("window_description: animation w_fountain_1(.|\n)*window_description: animation w_fountain_2(.|\n)*scene: house_loc_scene", output);
		}
	}

	[Fact]
	public void WithNoNewCrystalTheFountainOnlyShowsItsDescription ()
	{
		using (var host = new Host ()) {
			Saves.Write (host);
			// With the default saves, crystalHave and crystalUsed are both 0, so no crystal is
			// shown and no description opens on its own.
			var output = host.Run (ToHouse + "click h_button_fountain; wait 6; show window_description; show crystal_01");
			Assert.Contains ("window_description: animation w_fountain_1", output);
			Assert.Matches (@"crystal_01: position \([^)]*\) texture none \(hidden\)", output);
			Assert.DoesNotContain ("file written: Ann.xml", output);
		}
		using (var host = new Host ()) { // more than 25 earned, all 25 placed: nothing more flies
			Saves.Write (host, "crystalHave=30 crystalUsed=25");
			var output = host.Run (ToHouse + "click h_button_fountain; wait 6; show crystal_25; show window_description");
			Assert.Matches (@"crystal_25: position \([^)]*\) texture none text", output);
			Assert.DoesNotContain ("animation w_fountain", output);
			Assert.DoesNotContain ("file written: Ann.xml", output);
		}
	}

	[Fact]
	public void TheRoomRevealsNewTrophiesAfterItsFirstVisitTutorial ()
	{
		using (var host = new Host ()) {
			// The test expects houses3 to go from 1 to 2 once revealed, while clock, already 2, is
			// expected in place from the start.
			Saves.Write (host, "houses3=1 clock=2");
			var output = host.Run (ToHouse + "click door; wait 4.5; show h_studying/window; show p_clock; show p_3houses; click h_studying/OK; wait 3; show p_3houses; show p_money; click button_back; wait 3");
			Assert.Contains ("scene: room_scene", output);
			Assert.Matches (@"h_studying/window: position \([^)]*\) texture study_trophyRoom", output);
			Assert.Matches (@"p_clock: position \([\d.]+, -206\.6", output);
			// p_3houses starts off screen at y 2222 and, once the tutorial's OK is clicked, is
			// expected at y -8; p_money, not earned, stays at 2222.
			Assert.Matches (@"p_3houses: position \([\d.]+, 2222\.0(.|\n)*p_3houses: position \([\d.]+, -8\.0", output);
			Assert.Matches (@"p_money: position \([\d.]+, 2222\.0", output);
			Assert.Matches ("houses3=\"2\".*clock=\"2\"", Saves.Player (host));
			Assert.Contains ("studyRoom=\"1\"", Saves.Player (host));
			Assert.EndsWith ("scene: house_loc_scene\n", output);
		}
	}

	[Fact]
	public void OnALaterVisitTheRoomRevealsWithoutTheTutorial ()
	{
		using (var host = new Host ()) {
			// studyRoom=1 marks the tutorial as seen, so the study window keeps texture none;
			// money=1 is expected to fly from 2222 to 140 within the one second between the two
			// shows.
			Saves.Write (host, "studyRoom=1 money=1");
			var output = host.Run (ToHouse + "click door; wait 4; show p_money; wait 1; show p_money; show h_studying/window");
			Assert.Matches (@"p_money: position \([\d.]+, 2222\.0(.|\n)*p_money: position \([\d.]+, 140\.0", output);
			Assert.Matches (@"h_studying/window: position \([^)]*\) texture none", output);
			Assert.Contains ("money=\"2\"", Saves.Player (host));
		}
	}

	[Fact]
	public void TheSurveyComesAfterThePlayTimeAndItsClickQuitsWithTheLink ()
	{
		using (var host = new Host ()) {
			Saves.Write (host, "survey=6");
			// BelvaRa.xml in the home folder supplies the link expected when the survey quits.
			File.WriteAllText (Path.Combine (host.Home, "BelvaRa.xml"), "<link>http://survey.example/</link>");
			// the house loads ~2 s into the last wait of ToHouse: 6 s counted in 5 s steps run out at ~10 s, 2 s of fade
			var output = host.Run (ToHouse + "wait 6; show h_darkScreen; wait 3.5; click 0 0; wait 2.5; show mus_surv/music; click 0 0; show mus_surv/clickHere; wait 1.9; show mus_surv/music; wait 1");
			// The literal \n joins require the save and the switch to survey_scene to fall inside
			// the wait 3.5, right after the dark screen's closing animation.
			Assert.Matches ("h_darkScreen: animation dark_screen_animCloser\n> wait 3.5\nfile written: Ann.xml\nscene: survey_scene\n> click 0 0", output);
			Assert.Contains ("survey=\"0\"", Saves.Player (host));
			// the click in the first second does nothing; the next fades out and quits 2 s later
			Assert.Matches (@"mus_surv/music: position [^\n]* playing \S+ volume 0\.50\n> click 0 0(.|\n)*mus_surv/clickHere: position [^\n]* playing \S+ volume 0\.70(.|\n)*mus_surv/music: position [^\n]* playing \S+ volume 0\.00\n> wait 1\nopen url: http://survey.example/", output);
		}
	}

	[Fact]
	public void TheHelpersFadeEachSceneShowTheDoorCursorAndFadeTheMusic ()
	{
		using (var host = new Host ()) {
			Saves.Write (host);
			// The show commands run before the door is clicked capture the opening fade, the music
			// and the door position.
			var output = host.Run (ToHouse + "show h_darkScreen; show music_sounds/music; show door; click door; show cursor; show h_darkScreen; wait 1.9; show music_sounds/music; wait 2.1; show music_sounds_room/music; show h_darkScreen");
			Assert.Matches (@"h_darkScreen: animation dark_screen_animCloser\n(.|\n)*music_sounds/music: position [^\n]* playing \S+ volume 0\.50\n", output);
			var door = Regex.Match (output, @"door: position \(([\d.]+),").Groups[1].Value;
			// The door cursor is expected 11 units right of the printed door x at y 999: a door at
			// 300.0 gives "cursor: position (311.0, 999.0, 0.0)".
			Assert.Contains ("cursor: position (" + (float.Parse (door) + 11).ToString ("0.0") + ", 999.0, 0.0)", output);
			// After the door click, the cursor animates, the screen fades out and the house music
			// falls to volume 0.00 within 1.9 s.
			Assert.Matches (@"cursor: animation cursor_anim\n(.|\n)*h_darkScreen: animation dark_screen_animCloserBack\n(.|\n)*music_sounds/music: position [^\n]* playing \S+ volume 0\.00\n", output);
			Assert.Matches (@"scene: room_scene(.|\n)*music_sounds_room/music: position [^\n]* playing \S+ volume 0\.50\n(.|\n)*h_darkScreen: animation dark_screen_animCloser\n", output);
		}
		using (var host = new Host ()) { // the system cursor chosen: no door cursor
			// cursor=0 selects the system cursor, so entering the room must print no cursor
			// animation.
			Saves.Write (host, "cursor=0");
			var output = host.Run (ToHouse + "click door; show cursor; wait 3");
			Assert.Contains ("scene: room_scene", output);
			Assert.DoesNotContain ("cursor: animation", output);
		}
	}
}
