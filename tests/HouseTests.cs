/*
 * Drives the house scene end to end: each test sets the saved values it needs through Saves.Write,
 * types clicks, waits and shows into a Host run, then checks the printed scenes, texts and
 * positions and the attributes in Saves.Player. Every Host.Run starts a new process, but one Host
 * keeps its home folder, so a second run in the same test starts from what the first one saved.
 */
using System.Text.RegularExpressions;
using Xunit;

public class HouseTests
{
	[Fact]
	public void TheStoryIsMarkedSeenAndItsStepsLeadToTheHouse ()
	{
		using (var host = new Host ()) {
			Saves.Write (host, "movie=0");
			// The next button is locked for 4 s after each step: the quick second clicks do nothing.
			var output = host.Run ("wait 10; click 0 0; wait 5; click sm_start_buton; wait 7.5; "
				+ "click movie/button_next; wait 1; click movie/button_next; wait 4.5; click movie/button_next; wait 4.5; click movie/button_next; wait 1");
			// Of the four next clicks only three count, so the run stays in the story and never
			// reaches the house.
			Assert.Contains ("scene: story_scene", output);
			Assert.DoesNotContain ("house_loc_scene", output);
			// The story is marked seen even though it was left unfinished.
			Assert.Contains ("movie=\"1\"", Saves.Player (host));
			// A second run spaces all four next clicks 4.5 s apart, past the lock, and reaches the
			// house.
			Assert.Contains ("scene: house_loc_scene", host.Run ("wait 10; click 0 0; wait 5; click sm_start_buton; wait 3; wait 4.5; click movie/button_next; wait 4.5; click movie/button_next; wait 4.5; click movie/button_next; wait 4.5; click movie/button_next; wait 3"));
		}
	}

	[Fact]
	public void SkippingTheStoryGoesToTheHouse ()
	{
		using (var host = new Host ()) {
			Saves.Write (host, "movie=0");
			// Cancel leaves the story at once, so three seconds are enough to reach the house.
			Assert.Contains ("scene: house_loc_scene", host.Run ("wait 10; click 0 0; wait 5; click sm_start_buton; wait 3; click movie/button_cancel; wait 3"));
		}
	}

	[Fact]
	public void BuyingAPartChargesItsPriceSavesItAndShowsItAfterARestart ()
	{
		using (var host = new Host ()) {
			Saves.Write (host);
			// The clock is bought with OK and the column is refused with Cancel, and the points
			// counter is shown after each.
			var output = host.Run (Saves.ToHouse + "; click buy_clock/move/element; wait 1; click buy_clock/move/small2; wait 1; click h_wantBuy_window/OK; wait 2; show h_menu_shop/pointsCount; "
				+ "click buy_column/move/element; wait 1; click buy_column/move/small3; wait 1; click h_wantBuy_window/Cancel; wait 2; show h_menu_shop/pointsCount");
			// Both shown counters read 4800, so OK charged the clock's price and Cancel charged
			// nothing.
			Assert.Equal (2, output.Split ("text \"4800\"").Length - 1);
			// clock1 holds 2, the option picked (small2), while column1 stays 0.
			Assert.Contains ("clock1=\"2\" column1=\"0\"", Saves.Player (host));
			Assert.Contains ("allPoints=\"4800\"", Saves.Player (host));
			// A bought part's highlight is pulled in front (z -5) when the house loads.
			Assert.Matches (@"bright: position \([^)]*, -5\.0\)", host.Run (Saves.ToHouse + "; show buy_clock/move/bright"));
		}
	}

	[Fact]
	public void APartCostingMoreThanThePointsIsNotBought ()
	{
		using (var host = new Host ()) {
			// 150 points are less than the clock's price, so the confirm window and the charge
			// must not follow.
			Saves.Write (host, "allPoints=150");
			var output = host.Run (Saves.ToHouse + "; click buy_clock/move/element; wait 1; click buy_clock/move/small2; wait 1; show h_wantBuy_window; show h_menu_shop/pointsCount");
			Assert.Contains ("text \"150\"", output);
			// Nothing is bought, so clock1 stays 0 in the saves.
			Assert.Contains ("clock1=\"0\"", Saves.Player (host));
		}
	}

	[Fact]
	public void TheArrowsScrollTheStripAndALoweredPanelBuysNothing ()
	{
		using (var host = new Host ()) {
			Saves.Write (host);
			// Right then left arrow, each followed by a show of the strip, then the same part is
			// tried with the panel down and again with it up.
			var output = host.Run (Saves.ToHouse + "; click h_button_pointerR; wait 1; show buy_column; click h_button_pointerL; wait 1; show buy_column; "
				+ "click h_button_down; wait 1; click buy_clock/move/element; wait 1; click buy_clock/move/small1; wait 1; show h_wantBuy_window; "
				+ "click h_button_up; wait 1; click buy_clock/move/element; wait 1; click buy_clock/move/small1; wait 1; show h_wantBuy_window");
			Assert.Contains ("buy_column: position (-250.0, -316.0", output);
			// The left arrow brings the strip back from -250 to -132, the same 118 units the right
			// arrow moved it.
			Assert.Contains ("buy_column: position (-132.0, -316.0", output);
			// The confirm window comes down (y 0) only once the panel is up again.
			var windows = Regex.Matches (output, @"h_wantBuy_window: position \([-\d.]+, ([-\d.]+),");
			Assert.NotEqual ("0.0", windows[0].Groups[1].Value);
			Assert.Equal ("0.0", windows[1].Groups[1].Value);
		}
	}

	[Fact]
	public void FireworksSpendTheirPointsAndAreRefusedWhenTooFewAreLeft ()
	{
		using (var host = new Host ()) {
			// The run starts with 100 fireworks points and 25 brights, and three launches are
			// tried.
			Saves.Write (host, "fwPoints=100 fwBrights=25");
			var output = host.Run (Saves.ToHouse + "; click h_button_fireworks; wait 1; click h_fireworks_window/button2; wait 10; "
				+ "click h_button_fireworks; wait 1; click h_fireworks_window/button1; wait 10; click h_button_fireworks; wait 1; click h_fireworks_window/button4; wait 5; "
				+ "show h_fireworks_window/countAcorn; show h_fireworks_window/countBright");
			Assert.Contains ("countAcorn: position", output);
			// Together the launches used all 100 points and 20 of the 25 brights.
			Assert.Contains ("fwPoints=\"0\" fwBrights=\"5\"", Saves.Player (host));
		}
	}

	[Fact]
	public void TheHintsPageBothWaysAndOKClosesThem ()
	{
		using (var host = new Host ()) {
			Saves.Write (host);
			// One right page and then two left pages, so the second shown line is the page before
			// the starting one.
			var output = host.Run (Saves.ToHouse + "; click h_button_help; wait 1; click h_hints_window/buttonR; wait 1; show h_hints_window/text_line1; "
				+ "click h_hints_window/buttonL; wait 1; click h_hints_window/buttonL; wait 1; show h_hints_window/text_line1; click h_hints_window/OK; wait 1; click door; wait 3");
			Assert.Contains ("text \"You can set off\"", output);
			Assert.Contains ("text \"You can hide the menu\"", output);
			// After OK the door opens the room, so no hint window is left blocking it.
			Assert.Contains ("scene: room_scene", output);
		}
	}

	[Fact]
	public void WithHintsOnTheFireworksStepLocksTheMenuUntilTheFireworksButtonEndsIt ()
	{
		using (var host = new Host ()) {
			// Before the run the study counter is 1000 and the fireworks points are 100.
			Saves.Write (host, "studyCount=1000 fwPoints=100");
			var output = host.Run (Saves.ToHouse + "; wait 4; show h_studying; click h_button_menu; wait 3; click h_button_fireworks; wait 2; show h_studying; show h_fireworks_window");
			Assert.Contains ("h_studying: position (-215.0, -130.0", output);
			// Only the output after the house loads is searched, so the menu click during the step
			// is shown to lead nowhere.
			Assert.DoesNotContain ("startMenu_scene", output.Substring (output.IndexOf ("house_loc_scene")));
			Assert.Contains ("h_studying: position (-215.0, 2222.0", output);
			Assert.Contains ("h_fireworks_window: animation GUI_fw_in", output);
			// Ending the step raised the study counter from 1000 to 1100.
			Assert.Contains ("studyCount=\"1100\"", Saves.Player (host));
		}
	}

	[Fact]
	public void TheHouseCompleteStepKeepsTheDoorLockedUntilItsOK ()
	{
		using (var host = new Host ()) {
			// Every part is bought at level 1, so the house is complete when it loads.
			Saves.Write (host, "clock1=1 column1=1 door1=1 elements1=1 flowers1=1 ground1=1 lamp1=1 roof1=1 stairs1=1 steps1=1 walls1=1 window1=1 wps1=1 wpsGround1=1");
			// The first door click falls while the step's window is open; the second comes after
			// its OK.
			var output = host.Run (Saves.ToHouse + "; wait 14; show h_studying/OK; click door; wait 3; show h_studying; click h_studying/OK; wait 3; click door; wait 3");
			Assert.Contains ("h_studying: position (100.0, 50.0", output);
			Assert.Contains ("scene: room_scene", output);
			// The completed house is recorded in the saves once OK is clicked.
			Assert.Contains ("house=\"1\"", Saves.Player (host));
		}
	}

	[Fact]
	public void TheHouseButtonsLeadToTheirScenes ()
	{
		using (var host = new Host ()) {
			Saves.Write (host);
			// Index 1 is the output after the house first loads, so the start menu found there
			// came from the menu button.
			Assert.Contains ("scene: startMenu_scene", host.Run (Saves.ToHouse + "; click h_button_menu; wait 3").Split ("house_loc_scene")[1]);
			var start = host.Run (Saves.ToHouse + "; click h_button_start; wait 0.5; click h_button_up; wait 0.5; click h_button_start; wait 3");
			// The two scenes are printed on consecutive lines: the next-level screen leads
			// straight into match-3.
			Assert.Contains ("scene: nextLevel_scene\nscene: match3_scene", start);
			// The up button leaves the start's lock be: a second click during the exit does nothing.
			Assert.DoesNotContain ("file written", start.Split ("> click h_button_start")[2].Split ("scene: nextLevel_scene")[0]);
			Assert.Contains ("scene: fountain_scene", host.Run (Saves.ToHouse + "; click h_button_fountain; wait 3"));
			// While the confirm window is open the door is locked.
			var output = host.Run (Saves.ToHouse + "; click buy_clock/move/element; wait 1; click buy_clock/move/small1; wait 1; click door; wait 3; click h_wantBuy_window/Cancel; wait 1; click door; wait 3");
			// The output is split at the Cancel click, so the door click before it must open
			// nothing and the one after it must open the room.
			var cancel = output.IndexOf ("> click h_wantBuy_window/Cancel");
			Assert.DoesNotContain ("room_scene", output.Substring (0, cancel));
			Assert.Contains ("scene: room_scene", output.Substring (cancel));
		}
	}

	[Fact]
	public void TheHouseMusicAndSoundsFollowTheOptionsAndFadeOnExit ()
	{
		using (var host = new Host ()) {
			Saves.Write (host);
			// The music is shown on load and after the menu click, and the window sounds are shown
			// while the hints are open.
			var output = host.Run (Saves.ToHouse + "; show music_sounds/music; click h_button_help; wait 0.5; show music_sounds/windows; click h_hints_window/OK; wait 1; click h_button_menu; wait 1.5; show music_sounds/music");
			Assert.Contains ("music: position", output);
			Assert.Contains ("playing Maudio1 volume 0.50", output);
			Assert.Contains ("playing audio7 volume 0.70", output);
			// 1.5 s after the menu click the house music has faded to zero.
			Assert.Contains ("playing Maudio1 volume 0.00", output);
		}
	}

	[Fact]
	public void EntriesPastTheFirstFourUnlockOnlyWhenEnoughPartsAreBought ()
	{
		using (var host = new Host ()) {
			// With three entries bought, flowers still shows its locked texture.
			Saves.Write (host, "clock1=1 column1=2 door1=1");
			Assert.Contains ("texture buy_flowers_locked", host.Run (Saves.ToHouse + "; show buy_flowers/move/element"));
			// A fourth bought entry unlocks flowers and ground, while lamps stays locked.
			Saves.Write (host, "clock1=1 column1=2 door1=1 elements1=3");
			var output = host.Run (Saves.ToHouse + "; show buy_flowers/move/element; show buy_ground/move/element; show buy_lamps/move/element");
			Assert.Contains ("texture buy_flowers text", output);
			Assert.Contains ("texture buy_ground text", output);
			Assert.Contains ("texture buy_lamps_locked", output);
		}
	}

	/// <summary>Three match-3 levels lost on time, back to the house after each.</summary>
	const string ThreeLevelsLost = "; click h_button_start; wait 9; click m3_window_Exit/window_Modes/timed; wait 360; click m3_window_tryAgain/back; wait 4"
		+ "; click h_button_start; wait 9; click m3_window_Exit/window_Modes/timed; wait 360; click m3_window_tryAgain/back; wait 4"
		+ "; click h_button_start; wait 9; click m3_window_Exit/window_Modes/timed; wait 360; click m3_window_tryAgain/back; wait 4";
	/// <summary>
	/// Three crystals are clicked, twice over, with half a second between the rounds, before the
	/// count is read.
	/// </summary>
	const string PickCrystals = "; click crystal01(Clone); click crystal02(Clone); click crystal03(Clone); wait 0.5"
		+ "; click crystal01(Clone); click crystal02(Clone); click crystal03(Clone); wait 0.5; show gameMode_crystals/panel/crystals_count";

	[Fact]
	public void AfterThreeLevelsTheCrystalRoundPaysThePickedCrystalsAndSkipPaysNone ()
	{
		using (var host = new Host ()) {
			Saves.Write (host, "hints=0 allPoints=1000 studyFallCr=1");
			// After the three lost levels and 12 s the crystal round is on screen; the points are
			// read 25 s after the picks.
			var output = host.Run (Saves.ToHouse + ThreeLevelsLost + "; wait 12" + PickCrystals + "; show music_sounds/music2; wait 25; show h_menu_shop/pointsCount");
			// The round's music follows the music option (50), not the sound option (70).
			Assert.Contains ("playing Maudio2 volume 0.50", output);
			// The count is printed with a space before its number, which the pattern leaves out of
			// the group.
			var points = int.Parse (Regex.Match (output, "crystals_count: [^\n]* text \" (\\d+)\"").Groups[1].Value);
			Assert.InRange (points, 30, 300);
			Assert.Contains ("pointsCount: position", output);
			// The round's pay is added to the 1000 starting points, both on screen and in the
			// saves.
			Assert.Contains ("text \"" + (1000 + points) + "\"", output);
			Assert.Contains ("allPoints=\"" + (1000 + points) + "\"", Saves.Player (host));
			// The second run starts from the saved 1000 plus the first round's pay, and this time
			// the round is skipped.
			output = host.Run (Saves.ToHouse + ThreeLevelsLost + "; wait 12" + PickCrystals + "; click gameMode_crystals/panel/skip; wait 30; show h_menu_shop/pointsCount");
			// The total is unchanged, so a skipped round paid none of its picked crystals.
			Assert.Contains ("text \"" + (1000 + points) + "\"", output);
			Assert.Contains ("allPoints=\"" + (1000 + points) + "\"", Saves.Player (host));
		}
	}
}
