using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using Cell = System.ValueTuple<int, int>;

/// <summary>Match-3 levels as Ann plays them: her saves (she has seen the story) are written
/// before the run, she starts the level from the house, and she reads the board by looking at
/// each cell (show X Y).</summary>
public class Match3Tests
{
	const string ToLevel = "wait 10; click 0 0; wait 5; click sm_start_buton; wait 4; click h_button_start; wait 3";
	const string Tools = "show m3_button_break; show m3_button_freeze; show m3_button_lightning";
	/// <summary>A host with Ann's saves (no hints, no points yet), some values changed (e.g. "level=1").</summary>
	static Host Ann (string changes = "")
	{
		var host = new Host ();
		Saves.Write (host, "hints=0 allPoints=0 studyCount=1000 " + changes);
		return host;
	}

	static string At (Cell p, int x0 = -232, int y0 = -280) { return $"{x0 + 48 * p.Item1} {y0 + 48 * p.Item2}"; }

	/// <summary>The gem at each cell, by its kind (or the texture it was given); a cell whose
	/// nearest gem sits elsewhere, or that a wall covers, has none. The cells still to break go
	/// into breakable.</summary>
	static Dictionary<Cell, string> Board (Host host, int cols = 12, int rows = 12, int x0 = -232, int y0 = -280, HashSet<Cell> breakable = null)
	{
		var look = from c in Enumerable.Range (0, cols) from r in Enumerable.Range (0, rows) select "show " + At ((c, r), x0, y0);
		var output = host.Send (string.Join ("; ", look));
		var board = new Dictionary<Cell, string> ();
		Func<Match, Cell> cell = m => ((int.Parse (m.Groups[1].Value) - x0) / 48, (int.Parse (m.Groups[2].Value) - y0) / 48);
		foreach (Match m in Regex.Matches (output, @"(-?\d+) (-?\d+): (\w+)\(Clone\)/plane/gem position \((-?[\d.]+), (-?[\d.]+),.*? texture (\S+)"))
			if (m.Groups[1].Value + ".0" == m.Groups[4].Value && m.Groups[2].Value + ".0" == m.Groups[5].Value)
				board[cell (m)] = m.Groups[6].Value == "none" ? m.Groups[3].Value : m.Groups[6].Value;
		foreach (Match m in Regex.Matches (output, @"(-?\d+) (-?\d+): cell\(Clone\) position"))
			breakable?.Add (cell (m));
		foreach (Match m in Regex.Matches (output, @"(-?\d+) (-?\d+): cell_block\d\(Clone\) position"))
			board.Remove (cell (m));
		return board;
	}

	/// <summary>The cells in three or more like gems in a row or a column (bombs match nothing).</summary>
	static HashSet<Cell> Runs (Dictionary<Cell, string> b)
	{
		var runs = new HashSet<Cell> ();
		foreach (var (c, r) in b.Keys)
			foreach (var (dc, dr) in new[] { (1, 0), (0, 1) }) {
				int n = 1;
				while (b.TryGetValue ((c + dc * n, r + dr * n), out var g) && g == b[(c, r)] && !g.StartsWith ("GemBomb")) n++;
				if (n >= 3) for (int i = 0; i < n; i++) runs.Add ((c + dc * i, r + dr * i));
			}
		return runs;
	}

	/// <summary>Each swap of neighbours that makes a run, with the run.</summary>
	static IEnumerable<(Cell a, Cell b, HashSet<Cell> run)> Swaps (Dictionary<Cell, string> b)
	{
		foreach (var a in b.Keys)
			foreach (var o in new Cell[] { (a.Item1 + 1, a.Item2), (a.Item1, a.Item2 + 1) })
				if (b.ContainsKey (o)) {
					var run = Runs (new Dictionary<Cell, string> (b) { [a] = b[o], [o] = b[a] });
					if (run.Contains (a) || run.Contains (o)) yield return (a, o, run);
				}
	}

	/// <summary>The longest line (up to 10) of like gems, each a neighbour of the last, through
	/// cells the filter takes.</summary>
	static List<Cell> Chain (Dictionary<Cell, string> b, Func<Cell, bool> through)
	{
		var best = new List<Cell> ();
		Action<List<Cell>> grow = null;
		grow = path => {
			if (path.Count > best.Count) best = path.ToList ();
			var (c, r) = path[path.Count - 1];
			foreach (var q in new Cell[] { (c + 1, r), (c - 1, r), (c, r + 1), (c, r - 1) })
				if (best.Count < 10 && !path.Contains (q) && through (q) && b.TryGetValue (q, out var g) && g == b[path[0]]) { path.Add (q); grow (path); path.RemoveAt (path.Count - 1); }
		};
		foreach (var p in b.Keys.Where (through).Where (p => !b[p].StartsWith ("GemBomb"))) grow (new List<Cell> { p });
		return best;
	}

	static string Drag (IEnumerable<Cell> path, int x0 = -232) { return "drag " + string.Join (" ", path.Select (p => At (p, x0))); }

	static int Score (Host host) { return int.Parse (Regex.Match (host.Send ("show pointsCount"), "text \"(\\d+)\"").Groups[1].Value); }

	static string Saved (Host host) { return File.ReadAllText (Path.Combine (host.SaveFolder, "Ann.xml")); }

	[Fact]
	public void InChainModeADragRoundASquareBackToItsFirstGemClearsAllFour ()
	{
		using (var host = Ann ("level=1 match3Mode=3")) {
			host.Send (ToLevel + "; wait 4");
			// four like gems in a square, low in a column that no wall or corner cuts (a new board until one has it)
			Cell? square = null;
			var board = Board (host);
			for (int i = 0; i < 10 && square == null; i++) {
				square = board.Keys.Where (p => p.Item1 >= 2 && p.Item1 <= 8 && p.Item2 <= 7).OrderBy (p => p.Item2)
					.Where (p => new Cell[] { (p.Item1 + 1, p.Item2), (p.Item1 + 1, p.Item2 + 1), (p.Item1, p.Item2 + 1) }.All (q => board[q] == board[p])).Select (p => (Cell?)p).FirstOrDefault ();
				if (square == null) {
					host.Send ("click m3_button_back; wait 0.5; click m3_window_Exit/window_Exit/restart; wait 7");
					board = Board (host);
				}
			}
			var (x, y) = square.Value;
			host.Send (Drag (new Cell[] { (x, y), (x + 1, y), (x + 1, y + 1), (x, y + 1), (x, y) }) + "; wait 2");
			// both gems of the square's left column went, so the ones above fell two rows
			var after = Board (host);
			Assert.Equal (Enumerable.Range (y + 2, 10 - y).Select (r => board[(x, r)]), Enumerable.Range (y, 10 - y).Select (r => after[(x, r)]));
		}
	}

	[Fact]
	public void ALevelStartsFullWithTheSavedLevelsBoardAndNoRun ()
	{
		using (var host = Ann ("level=1")) {
			Assert.Contains ("scene: match3_scene", host.Send (ToLevel));
			var board = Board (host);
			Assert.Equal (12 * 12 - 8, board.Count); // less the blocked corners of level 2
			Assert.DoesNotContain ((0, 0), board.Keys);
			Assert.Empty (Runs (board));
			Assert.Equal (0, Score (host));
		}
	}

	[Fact]
	public void ASwapOfNeighboursThatMakesARunClearsItScoresAndRefills ()
	{
		using (var host = Ann ("level=1")) {
			host.Send (ToLevel + "; wait 4");
			var cells = new HashSet<Cell> ();
			var board = Board (host, breakable: cells);
			var sound = "; wait 0.1; show music_sounds_match3/gems1; show music_sounds_match3/other";
			// a gem and then one two cells away: no swap
			var far = board.Keys.First (p => board.ContainsKey ((p.Item1 + 2, p.Item2)));
			var output = host.Send ($"click {At (far)}; click {At ((far.Item1 + 2, far.Item2))}" + sound);
			Assert.DoesNotContain ("playing", output);
			Assert.Equal (board, Board (host));
			// neighbours that make no run: swapped and swapped back
			var dull = board.Keys.Where (p => Math.Abs (p.Item1 - far.Item1 - 2) + Math.Abs (p.Item2 - far.Item2) > 1 && board.ContainsKey ((p.Item1 + 1, p.Item2)))
				.First (p => !Swaps (board).Any (s => s.a == p && s.b == (p.Item1 + 1, p.Item2)));
			Assert.Matches ("other: .* playing audio15", host.Send ($"click {At (dull)}; click {At ((dull.Item1 + 1, dull.Item2))}" + sound + "; wait 1"));
			Assert.Equal (board, Board (host));
			var (a, b, run) = Swaps (board).OrderByDescending (s => s.run.Count (cells.Contains)).First ();
			Assert.Contains ("playing audio14", host.Send ($"click {At (a)}; click {At (b)}" + sound + "; wait 3"));
			Assert.True (Score (host) >= 25 * run.Count (cells.Contains)); // each cell under the run breaks
			var after = Board (host);
			Assert.Equal (board.Count, after.Count);
			Assert.Empty (Runs (after));
		}
	}

	[Fact]
	public void MatchesBreakCellsDarkCellsAndWallsAndADoubleClickedBombGoesOff ()
	{
		using (var host = Ann ("level=14")) {
			host.Send (ToLevel + "; wait 4");
			var broken = "; show music_sounds_match3/cell1; show music_sounds_match3/cell_broke1; show music_sounds_match3/cell_broke3; show music_sounds_match3/bomb1";
			for (int i = 0; i < 100 && Regex.Matches (host.Send (broken), "playing").Count < 4; i++) {
				var board = Board (host, 14, 12, -280);
				var bomb = board.Where (g => g.Value == "GemBomb01").Select (g => (Cell?)g.Key).FirstOrDefault ();
				if (bomb.HasValue) {
					host.Send ($"click {At (bomb.Value, -280)}; click {At (bomb.Value, -280)}; wait 2");
					continue;
				}
				var (a, b, run) = Swaps (board).OrderByDescending (s => s.run.Count).First ();
				host.Send ($"click {At (a, -280)}; click {At (b, -280)}; wait 1.5");
			}
			Assert.Equal (4, Regex.Matches (host.Send (broken), "playing").Count);
		}
	}

	[Fact]
	public void TheHintPointsAtAGemToMoveAndTheClockRestsFiveSeconds ()
	{
		using (var host = Ann ("level=1")) {
			host.Send (ToLevel + "; wait 4");
			var board = Board (host);
			var hint = Regex.Match (host.Send ("click m3_button_clock; wait 0.5; show p_hint(Clone)"), @"p_hint\(Clone\): position \((-?\d+)\.0, (-?\d+)\.0");
			Cell gem = ((int.Parse (hint.Groups[1].Value) + 232) / 48, (int.Parse (hint.Groups[2].Value) + 280) / 48);
			Assert.Contains (Swaps (board), s => s.a == gem || s.b == gem);
			// a click while it rests is refused: it is ready again five seconds after the first
			Assert.Contains ("bonus_hint_locked", host.Send ("wait 1; click m3_button_clock; show m3_button_clock"));
			Assert.Contains ("bonus_hint_active", host.Send ("wait 4; show m3_button_clock"));
		}
	}

	[Fact]
	public void InChainModeADragThroughThreeLikeGemsClearsThemAndTwoAreNoChain ()
	{
		using (var host = Ann ("level=1 match3Mode=3")) {
			host.Send (ToLevel + "; wait 4");
			var cells = new HashSet<Cell> ();
			var board = Board (host, breakable: cells);
			Assert.Equal (4, board.Values.Distinct ().Count ());
			host.Send (Drag (Chain (board, cells.Contains).Take (2)) + "; wait 2");
			Assert.Equal (board, Board (host));
			Assert.Equal (0, Score (host));
			var chain = Chain (board, cells.Contains);
			host.Send (Drag (chain) + "; wait 2");
			Assert.True (Score (host) >= 25 * chain.Count); // each cell under the chain breaks
		}
	}

	[Fact]
	public void TheToolsUnlockByLevelAndWorkOnlyOnceCharged ()
	{
		using (var host = Ann ("level=5 Bonus=1 studyBonus=3")) {
			var output = host.Send (ToLevel + "; wait 4; show m3_button_freeze; show m3_button_lightning");
			Assert.Matches ("m3_button_freeze: .* texture bonus_swap_locked", output);
			Assert.Matches ("m3_button_lightning: .* texture bonus_locked", output);
			Assert.Contains ("Bonus=\"2\"", Saved (host));
		}
		// level 15: walls and dark cells keep the level going while the tools charge
		using (var host = Ann ("level=14 match3Mode=3 Bonus=3 studyBonus=3")) {
			host.Send (ToLevel + "; wait 4");
			Assert.Contains ("no object p_bonusBreakCursor(Clone)", host.Send ("click m3_button_break; wait 0.5; show p_bonusBreakCursor(Clone)"));
			// chains of five and more charge break and swap, every gem cleared charges lightning
			for (int i = 0; i < 150 && Regex.Matches (host.Send (Tools), "texture bonus_[a-z]+ ").Count < 3; i++)
				host.Send (Drag (Chain (Board (host, 14, 12, -280), p => true), -280) + "; wait 1.5");
			Assert.Equal (3, Regex.Matches (host.Send (Tools), "texture bonus_[a-z]+ ").Count);
			var sound = "; wait 0.1; show music_sounds_match3/bonus";
			// break: the gem clicked goes
			Assert.Contains ("p_bonusBreakCursor(Clone): position", host.Send ("click m3_button_break; wait 0.5; show p_bonusBreakCursor(Clone)"));
			var board = Board (host, 14, 12, -280);
			var gem = board.Keys.First (p => !board[p].StartsWith ("GemBomb"));
			var output = host.Send ($"click {At (gem, -280)}" + sound + "; show p_bonusBreakCursor(Clone); wait 2");
			Assert.Contains ("playing audio56", output);
			Assert.Contains ("no object p_bonusBreakCursor(Clone)", output);
			// swap: the gems of the kind picked second take the kind picked first
			board = Board (host, 14, 12, -280);
			var other = board.Keys.First (p => board[p] != board[gem] && !board[p].StartsWith ("GemBomb"));
			Assert.Contains ("playing audio59", host.Send ($"click m3_button_freeze; wait 0.5; click {At (gem, -280)}; wait 0.5; click {At (other, -280)}" + sound + "; wait 2"));
			// lightning strikes ten gems
			Assert.Contains ("playing audio64", host.Send ("click m3_button_lightning" + sound + "; wait 2"));
			var spent = host.Send (Tools);
			foreach (var tool in new[] { "break", "swap", "lightning" }) Assert.Contains ($"texture bonus_{tool}_locked", spent);
		}
	}

	[Fact]
	public void ClearingEveryCellWinsSavesTheNextLevelAndTheStatisticsOkGoesOn ()
	{
		using (var host = Ann ("allPoints=1900 fwPoints=500")) {
			host.Send (ToLevel + "; wait 6; click m3_window_Exit/window_Modes/relaxed; wait 1");
			for (int i = 0; i < 100 && !host.Send ("show darkScreen/text").Contains ("text_levelComplete"); i++) {
				var cells = new HashSet<Cell> ();
				var board = Board (host, 14, 8, -280, -184, cells);
				if (cells.Count == 0) continue; // the last one just broke
				Func<Cell, int> away = p => cells.Min (c => Math.Abs (c.Item1 - p.Item1) + Math.Abs (c.Item2 - p.Item2));
				Func<Cell, Cell> partner = p => board[p] != "GemBomb03" ? p : new Cell[] { (p.Item1 + 1, p.Item2), (p.Item1 - 1, p.Item2), (p.Item1, p.Item2 + 1), (p.Item1, p.Item2 - 1) }.FirstOrDefault (q => board.ContainsKey (q) && !board[q].StartsWith ("GemBomb"));
				// a bomb on or beside a cell goes off (a double click; the colour bomb swaps), else
				// the swap whose run breaks most cells, or drops new gems onto them, or comes nearest
				var bomb = board.Keys.Where (p => board[p].StartsWith ("GemBomb") && away (p) <= 1 && board.ContainsKey (partner (p))).Select (p => (Cell?)p).FirstOrDefault ();
				var (a, b, run) = bomb.HasValue ? (bomb.Value, partner (bomb.Value), null) : Swaps (board).OrderByDescending (s => s.run.Count (cells.Contains))
					.ThenByDescending (s => s.run.Count (p => cells.Any (c => c.Item1 == p.Item1 && p.Item2 <= c.Item2))).ThenBy (s => s.run.Min (away)).First ();
				host.Send ($"click {At (a, -280, -184)}; click {At (b, -280, -184)}; wait 1.5");
			}
			var score = Score (host);
			Assert.Contains ("level=\"1\"", Saved (host));
			Assert.Contains ($"allPoints=\"{1900 + score}\"", Saved (host));
			// a tenth of the gems cleared adds to the fireworks points she had
			Assert.True (int.Parse (Regex.Match (Saved (host), "fwPoints=\"(\\d+)\"").Groups[1].Value) >= 504);
			var output = host.Send ("wait 8; show m3_window_statistics/countTotal; show m3_window_statistics/text/countC");
			Assert.Contains ($"texture none text \"{score}\"", output);
			Assert.Matches ("countC: .* text \"x(4\\d)\"", output); // the 40 cells, and any born since
			Assert.Contains ("scene: house_loc_scene", host.Send ("click m3_window_statistics/back; wait 3")); // 2000 points buy the first part
		}
	}

	[Fact]
	public void WhenTheTimeRunsOutTryReplaysAndBackGoesToTheHouse ()
	{
		using (var host = Ann ()) {
			var timed = "; wait 6; click m3_window_Exit/window_Modes/timed; wait 340";
			Assert.Contains ("texture none", host.Send (ToLevel + timed + "; show darkScreen/text"));
			Assert.Contains ("texture text_timeOver", host.Send ("wait 15; show darkScreen/text"));
			Assert.Contains ("scene: nextLevel_scene", host.Send ("click m3_window_tryAgain/try; wait 3"));
			Assert.Contains ("level=\"0\"", Saved (host));
			Assert.Contains ("scene: house_loc_scene", host.Send (timed + "; wait 15; click m3_window_tryAgain/back; wait 3"));
		}
	}

	[Fact]
	public void TheExitWindowResumesSwitchesModesRestartsAndExits ()
	{
		using (var host = Ann ("level=1")) {
			host.Send (ToLevel + "; wait 4");
			var board = Board (host);
			var (a, b, run) = Swaps (board).First ();
			// while the window is open the board takes no move
			host.Send ($"click m3_button_back; wait 0.5; click {At (a)}; click {At (b)}; wait 1");
			Assert.Equal (board, Board (host));
			Assert.Contains ("playing audio14", host.Send ($"click m3_window_Exit/window_Exit/resume; wait 0.5; click {At (a)}; click {At (b)}; wait 0.1; show music_sounds_match3/gems1"));
			host.Send ("wait 2; click m3_button_back; wait 0.5; click m3_window_Exit/window_Exit/mode; wait 0.5; click m3_window_Exit/window_Modes/timed; wait 0.5");
			host.Send ("click m3_button_back; wait 0.5; click m3_window_Exit/window_GameModes/mixed; wait 0.5");
			Assert.Contains ("match3Mode=\"1\"", Saved (host));
			Assert.Contains ("scene: match3_scene", host.Send ("click m3_button_back; wait 0.5; click m3_window_Exit/window_Exit/restart; wait 3"));
			Assert.Contains ("timeMode=\"1\"", Saved (host));
			host.Send ("wait 4; click m3_button_back; wait 0.5; click m3_window_Exit/window_GameModes/chain; wait 3");
			Assert.Contains ("match3Mode=\"3\"", Saved (host));
			Assert.Equal (4, Board (host).Values.Distinct ().Count ());
			Assert.Contains ("scene: house_loc_scene", host.Send ("wait 4; click m3_button_back; wait 0.5; click m3_window_Exit/window_Exit/exit; wait 3"));
		}
	}

	[Fact]
	public void PauseAndHowToPlayHoldTheBoardUntilAClickOrOk ()
	{
		using (var host = Ann ("level=1")) {
			host.Send (ToLevel + "; wait 4");
			var board = Board (host);
			var (a, b, run) = Swaps (board).First ();
			var move = $"click {At (a)}; click {At (b)}; wait 0.1; show music_sounds_match3/gems1";
			Assert.Contains ("texture text_pause", host.Send ("wait 2; click darkScreen/btn_pause; wait 0.5; show darkScreen/text"));
			// the click that ends the pause does nothing else: the exit window does not open
			Assert.DoesNotContain ("playing", host.Send ("click m3_button_back; wait 0.5; show music_sounds_match3/other"));
			host.Send ("click m3_button_question; wait 0.5");
			Assert.DoesNotContain ("playing", host.Send (move));
			Assert.Contains ("playing audio10", host.Send ("click m3_window_howPlay/next; wait 1.5; show music_sounds_match3/windows"));
			Assert.Contains ("playing audio14", host.Send ("click m3_window_howPlay/next; wait 1.5; click m3_window_howPlay/ok; wait 0.5; " + move));
		}
	}

	[Fact]
	public void TheSoundsAndTheMusicPlayAtTheOptionsVolumes ()
	{
		using (var host = Ann ("level=1 musicM3=2 music=40 sound=80")) {
			var output = host.Send (ToLevel + "; wait 9; show music_sounds_match3/music; click m3_button_back; show music_sounds_match3/buttons; show music_sounds_match3/other");
			Assert.Contains ("playing audio48_m volume 0.40\n", output);
			Assert.Contains ("playing audio2 volume 0.80\n", output);
			Assert.Contains ("playing audio4 volume 0.24\n", output);
			// the pause brings the music down to 0.3 of its volume
			Assert.Contains ("playing audio48_m volume 0.12\n", host.Send ("click m3_window_Exit/window_Exit/resume; wait 1; click darkScreen/btn_pause; wait 3; show music_sounds_match3/music"));
		}
	}

	[Fact]
	public void TheLightningCanStrikeTheLastColumnAndTheLastRow ()
	{
		// level 15: walls and dark cells keep the level going while the lightning charges again
		using (var host = Ann ("level=14 match3Mode=3 Bonus=3 studyBonus=3")) {
			host.Send (ToLevel + "; wait 4");
			var edge = string.Join ("; ", from c in Enumerable.Range (0, 14) from r in Enumerable.Range (0, 12) where c == 13 || r == 11 select "show " + At ((c, r), -280));
			// a strike leaves its mark on the gem's spot; a lightning strikes 10 of some 140 gems,
			// 13 of them on the edge, so ten lightnings all miss it about once in 20000 runs
			for (int i = 0, lightnings = 0; i < 400 && lightnings < 10 && !host.Send (edge).Contains ("bonusLightning(Clone)"); i++)
				if (host.Send ("show m3_button_lightning").Contains ("texture bonus_lightning ")) {
					host.Send ("click m3_button_lightning; wait 2");
					lightnings++;
				} else host.Send (Drag (Chain (Board (host, 14, 12, -280), p => true), -280) + "; wait 1.5");
			Assert.Contains ("bonusLightning(Clone)", host.Send (edge));
		}
	}

	[Fact]
	public void TheLightningRightAfterTheBreakStillStrikesAndSounds ()
	{
		using (var host = Ann ("level=14 match3Mode=3 Bonus=3 studyBonus=3")) {
			host.Send (ToLevel + "; wait 4");
			// the gem picked for the break goes 0.1 s later; a lightning in between strikes ten
			// gems of its own (most lightnings draw a spot they skip, such as a blocked corner)
			int rounds = 0;
			for (int i = 0; i < 300 && rounds < 3; i++)
				if (Regex.Matches (host.Send ("show m3_button_break; show m3_button_lightning"), "texture bonus_[a-z]+ ").Count == 2) {
					var board = Board (host, 14, 12, -280);
					var gem = board.Keys.First (p => !board[p].StartsWith ("GemBomb"));
					Assert.Contains ("playing audio64", host.Send ($"click m3_button_break; wait 0.5; click {At (gem, -280)}; click m3_button_lightning; wait 0.1; show music_sounds_match3/bonus; wait 2"));
					rounds++;
				} else host.Send (Drag (Chain (Board (host, 14, 12, -280), p => true), -280) + "; wait 1.5");
			Assert.Equal (3, rounds);
		}
	}
}
