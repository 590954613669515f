/*
 * Builds the match-3 board from the current level layout and scans it for runs of three or more
 * equal gems. setupCellsGrid lays the background, target and block objects and records blocked
 * rows per column. setupGrid fills `grid` with random gem names and redraws until `lookForMatches`
 * finds no ready-made run and `lookForPossibles` accepts the board; only then does it create the
 * gem sprites. setupGridChaine fills the board and creates the sprites in one pass, without that
 * check. lookForMatches collects runs into `matchGemIndList`, turns runs of four or more into
 * `BombList` entries, and resets `selectGems` to its sentinel.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections;

public partial class match3 : MonoBehaviour
{
	/// <summary>
	/// Each layer sits at the same x/y, x*spacing+offsetX and y*spacing+offsetY, and is told apart
	/// by z depth: field_cell 650, cell 550, cellDark 545, gem 500 (set elsewhere) and blocks 450.
	/// In MoveCountMode no cell, dark or block objects are made and cellsLeft is not raised, but
	/// field_cell still is.
	/// </summary>
	public virtual void setupCellsGrid()
	{
		cellArray = new Array();
		cellDarkArray = new Array();
		BlockedArray = new Array();
		cellBlocksArray = new Array();
		for (int x = 0; x < fieldCols; x++) {
			cellArray.Push(new Array());
			cellDarkArray.Push(new Array());
			BlockedArray.Push(new Array());
			cellBlocksArray.Push(new Array());
			for (int y = 0; y < fieldRows; y++) {
				if (!Equals(((IList)levels.currentLevelcell[x])[y], "empty") && !Equals(((IList)levels.currentLevelcell[x])[y], "blocked") && MoveCountMode == false) {
					cellSprite = Resources.Load("match3/cell") as GameObject;
					((Array)cellArray[x])[y] = Instantiate(cellSprite, new Vector3(x * spacing + offsetX, y * spacing + offsetY, 550), Quaternion.Euler(90, 180, 0)) as GameObject;
					// cellsLeft counts every created cell, and addSymbols only scores once it
					// reaches zero.
					cellsLeft++;
					if (Equals(((IList)levels.currentLevelcell[x])[y], "cell3")) {
						cellSprite = Resources.Load("match3/cellDark") as GameObject;
						((Array)cellDarkArray[x])[y] = Instantiate(cellSprite, new Vector3(x * spacing + offsetX, y * spacing + offsetY, 545), Quaternion.Euler(90, 180, 0)) as GameObject;
					} else
						((Array)cellDarkArray[x])[y] = null;
				} else if (Equals(((IList)levels.currentLevelcell[x])[y], "empty") || Equals(((IList)levels.currentLevelcell[x])[y], "blocked") || MoveCountMode == true) {
					((Array)cellArray[x])[y] = null;
					((Array)cellDarkArray[x])[y] = null;
				}
				if (Equals(((IList)levels.currentLevelcell[x])[y], "cell1") && MoveCountMode == false) {
					cellSprite = Resources.Load("match3/cell_block1") as GameObject;
					((Array)cellBlocksArray[x])[y] = Instantiate(cellSprite, new Vector3(x * spacing + offsetX, y * spacing + offsetY, 450), Quaternion.Euler(90, 180, 0)) as GameObject;
				} else if (Equals(((IList)levels.currentLevelcell[x])[y], "cell2") && MoveCountMode == false) {
					cellSprite = Resources.Load("match3/cell_block2") as GameObject;
					((Array)cellBlocksArray[x])[y] = Instantiate(cellSprite, new Vector3(x * spacing + offsetX, y * spacing + offsetY, 450), Quaternion.Euler(90, 180, 0)) as GameObject;
				} else
					((Array)cellBlocksArray[x])[y] = null;
				if (!Equals(((IList)levels.currentLevelcell[x])[y], "blocked")) {
					cellSprite = Resources.Load("match3/field_cell") as GameObject;
					Instantiate(cellSprite, new Vector3(x * spacing + offsetX, y * spacing + offsetY, 650), Quaternion.Euler(90, 180, 0));

				}

	
				// Each column's list starts with the placeholder 99, which the first qualifying
				// blocked row overwrites.
				if (((Array)BlockedArray[x]).length == 0)
					((Array)BlockedArray[x]).Push(99);
	
	
				// A blocked row is recorded only when it lies above row 2 and below the column's
				// HeightArray value; blocked rows at or above that height add 99 instead, and
				// blocked rows 0 to 2 add nothing. For example, blocked rows 4 and 5 with height 8
				// give [4,5].
				if (Equals(((IList)levels.currentLevelcell[x])[y], "blocked") && y < System.Convert.ToDouble(HeightArray[x]) && y > 2) {
					if (Equals(((Array)BlockedArray[x])[0], 99))
						((Array)BlockedArray[x])[0] = y;
					else
						((Array)BlockedArray[x]).Push(y);
				} else if (Equals(((IList)levels.currentLevelcell[x])[y], "blocked") && y >= System.Convert.ToDouble(HeightArray[x])) {
					((Array)BlockedArray[x]).Push(99);
				}
	
			}
		}

		
		// Pads each column list to at least seven entries with 99, so [4,5] becomes
		// [4,5,99,99,99,99,99]; longer lists are left as they are.
		for (int n = 0; n < BlockedArray.length; n++) {
			for (int m = 0; m < 7; m++) {
				if (((Array)BlockedArray[n]).length < 7)
					((Array)BlockedArray[n]).Push(99);
				
			}
		}
	}

	public virtual void setupGrid()
	{
		// The loop rerolls the whole board until it has no existing run and lookForPossibles
		// returns true. It has no attempt limit.
		bool boardAccepted = false;
		do {
			grid = new Array();
			spriteArray = new Array();
			// grid gets two extra columns beyond fieldCols, all "unUsed". Their spriteArray slots
			// are not set, but spriteArray is rebuilt after the loop anyway.
			for (int x = 0; x < fieldCols + 2; x++) {
				grid.Push(new Array());
				spriteArray.Push(new Array());
				for (int y = 0; y < fieldRows; y++) {
					if (x < fieldCols) {
						if (!Equals(((IList)levels.currentLevelcell[x])[y], "blocked")) {
							// Random.Range with ints excludes the upper bound, so indices run from
							// gemsLevel to gemsLevel+numGems-1.
							int newGem = Random.Range(0 + gemsLevel, numGems + gemsLevel);
							string name = allGems[newGem] as string;
							((Array)grid[x])[y] = name;
						} else
							((Array)grid[x])[y] = "unUsed";
						((Array)spriteArray[x])[y] = null;
					} else {
						((Array)grid[x])[y] = "unUsed";
					}
				}
			}
			if (lookForMatches(0, fieldCols, 0, fieldRows).length != 0) {
				boardAccepted = false;
			} else {
				if (lookForPossibles())
					boardAccepted = true;
			}
		} while(boardAccepted == false);
		// Sprites are created only after a board is accepted, so rejected boards never instantiate
		// objects.
		spriteArray = new Array();
		for (int x = 0; x < fieldCols; x++) {
			spriteArray.Push(new Array());
			for (int y = 0; y < fieldRows; y++) {
				if (!Equals(((Array)grid[x])[y], "unUsed")) {
					string imgName = "match3/" + ((Array)grid[x])[y];
					gameSprite = Resources.Load(imgName) as GameObject;
					((Array)spriteArray[x])[y] = Instantiate(gameSprite, new Vector3(x * spacing + offsetX, y * spacing + offsetY, 500), Quaternion.Euler(90, 180, 0)) as GameObject;
				} else {
					((Array)spriteArray[x])[y] = null;
				}
			}
		}
	}

	/// <summary>
	/// Unlike setupGrid, this does not reject boards that already hold runs or have no possible
	/// move.
	/// </summary>
	public virtual void setupGridChaine()
	{
			grid = new Array();
			spriteArray = new Array();
			for (int x = 0; x < fieldCols + 2; x++) {
				grid.Push(new Array());
				spriteArray.Push(new Array());
				for (int y = 0; y < fieldRows; y++) {
					if (x < fieldCols) {
						if (!Equals(((IList)levels.currentLevelcell[x])[y], "blocked")) {
							int newGem = Random.Range(0 + gemsLevel, numGems + gemsLevel);
							string name = allGems[newGem] as string;
							((Array)grid[x])[y] = name;
							string imgName = "match3/" + ((Array)grid[x])[y];
							gameSprite = Resources.Load(imgName) as GameObject;
							((Array)spriteArray[x])[y] = Instantiate(gameSprite, new Vector3(x * spacing + offsetX, y * spacing + offsetY, 500), Quaternion.Euler(90, 180, 0)) as GameObject;
						} else {
							((Array)grid[x])[y] = "unUsed";
							((Array)spriteArray[x])[y] = null;
						}
					} else {
						((Array)grid[x])[y] = "unUsed";
						((Array)spriteArray[x])[y] = null;
					}
				}
			}

	}

	/// <summary>
	/// Picks the current target gem from the allSymbols progress band. For example, with allSymbols
	/// 5 and gemsLevel 2 outside chain mode, the target is allGems[4]. At 17 or more no band
	/// matches, so currentSymb stays 0, the absolute index rather than gemsLevel.
	/// </summary>
	public virtual void addSymbols(int col, int row)
	{
		if (symbolCan) {
			int currentSymb = 0;
			if (allSymbols >= 0 && allSymbols < 4) {
				if (!M3Chaine)
					currentSymb = gemsLevel + 0;
				else
					currentSymb = gemsLevel + 0;
			} else if (allSymbols >= 4 && allSymbols < 8) {
				if (!M3Chaine)
					currentSymb = gemsLevel + 2;
				else
					currentSymb = gemsLevel + 1;
			} else if (allSymbols >= 8 && allSymbols < 12) {
				if (!M3Chaine)
					currentSymb = gemsLevel + 4;
				else
					currentSymb = gemsLevel + 2;
			} else if (allSymbols >= 12 && allSymbols < 17) {
				if (!M3Chaine)
					currentSymb = gemsLevel + 5;
				else
					currentSymb = gemsLevel + 3;
			}
			// A symbol is counted only when cellsLeft is 0 and the matched gem equals the current
			// target.
			if (cellsLeft == 0 && Equals(allGems[currentSymb], ((Array)grid[col])[row])) {
				allSymbols++;
			}
		}
	}

	/// <summary>
	/// The column and row bounds are clamped to the field. Horizontal runs are pushed before
	/// vertical ones, so matchGemIndList indices follow that order in the bomb pass.
	/// </summary>
	public virtual Array lookForMatches(int colmin, int colmax, int rowmin, int rowmax)
	{
		Array matchGemList = new Array();
		matchGemIndList = new Array();
		BombList = new Array();
		Array BomblistGem = new Array();
		if (colmin < 0)
			colmin = 0;
		if (rowmin < 0)
			rowmin = 0;
		if (colmax > fieldCols)
			colmax = fieldCols;
		if (rowmax > fieldRows)
			rowmax = fieldRows;
		for (int y = rowmin; y < rowmax; y++) {
			// Stops two columns early because a run needs three cells; the vertical scan below
			// stops rows early the same way.
			for (int x = colmin; x < colmax - 2; x++) {
				// In addMode it skips start positions from which a run could reach the locked
				// rectangle. With fieldLockedCmin 3 and fieldLockedCmax 4, starts at x 1 to 4 are
				// skipped.
				if (x > fieldLockedCmin - 3 && x < fieldLockedCmax + 1 && y > fieldLockedRmin - 1 && y < fieldLockedRmax + 1 && addMode) {
					continue;
				}
				Array gemIndHor = getMatchHoriz(x, y);
				// The index list for this run is read from matchIndHor directly after
				// getMatchHoriz, so nothing may run between the two.
				Array numGemIndHor = matchIndHor;
				if (gemIndHor.length > 2) {
					addSymbols(x, y);
					matchGemList.Push(gemIndHor);
					// Together with the loop's own increment, this resumes the scan just past the
					// run. A run of 3 found at x=1 moves the next check to x=4.
					x += gemIndHor.length - 1;
					matchGemIndList.Push(numGemIndHor);
				}
			}
		}
		for (int x = colmin; x < colmax; x++) {
			for (int y = rowmin; y < rowmax - 2; y++) {
				if (x > fieldLockedCmin - 1 && x < fieldLockedCmax + 1 && y > fieldLockedRmin - 3 && y < fieldLockedRmax + 1 && addMode) {
					continue;
				}
				Array gemIndVert = getMatchVert(x, y);
				Array numGemIndVert = matchIndVert;
				if (gemIndVert.length > 2) {
					addSymbols(x, y);
					matchGemList.Push(gemIndVert);
					y += gemIndVert.length - 1;
					matchGemIndList.Push(numGemIndVert);
				}
			}
		}
		// canAdd is overwritten by each check that applies, so the last applicable one decides.
		// When i+3 is out of range and BombList is not empty, the value from the i+2 or i+1 check
		// stands. A bomb is added at most once per run, at its last index n.
		for (int i = 0; i < matchGemIndList.length; i++) {
			bool canAdd = false;
			Array gemInd = (Array)matchGemIndList[i];
			for (int n = 0; n < gemInd.length; n++) {
				if (i + 1 < matchGemIndList.length)
					canAdd = checkSame(i, n, 1);
				if (i + 2 < matchGemIndList.length)
					canAdd = checkSame(i, n, 2);
				if (i + 3 < matchGemIndList.length)
					canAdd = checkSame(i, n, 3);
				else if (BombList.length == 0)
					canAdd = true;
				if (canAdd && gemInd.length >= 4 && n == gemInd.length - 1) {
					if (gemInd.length == 4) {
						// For a four-gem run: if both selectGems entries share a column, that
						// column is not the sentinel, and it matches the run's second or third gem
						// column, the bomb takes that column and the third gem's row. The row case
						// below mirrors this, and otherwise the bomb goes on the third gem.
						if (((Vector2)selectGems[0]).x == ((Vector2)selectGems[1]).x && ((Vector2)selectGems[0]).x != fieldCols + 1
							&& (((Vector2)selectGems[0]).x == ((Vector2)gemInd[1]).x || ((Vector2)selectGems[0]).x == ((Vector2)gemInd[2]).x || ((Vector2)selectGems[1]).x == ((Vector2)gemInd[1]).x || ((Vector2)selectGems[1]).x == ((Vector2)gemInd[2]).x)) {
							BomblistGem = new Array(new object[] { ((Vector2)selectGems[0]).x, ((Vector2)gemInd[2]).y, "GemBomb01" });
						} else if (((Vector2)selectGems[0]).y == ((Vector2)selectGems[1]).y && ((Vector2)selectGems[0]).y != fieldCols + 1
							&& (((Vector2)selectGems[0]).y == ((Vector2)gemInd[1]).y || ((Vector2)selectGems[0]).y == ((Vector2)gemInd[2]).y || ((Vector2)selectGems[1]).y == ((Vector2)gemInd[1]).y || ((Vector2)selectGems[1]).y == ((Vector2)gemInd[2]).y)) {
							BomblistGem = new Array(new object[] { ((Vector2)gemInd[2]).x, ((Vector2)selectGems[0]).y, "GemBomb01" });
						} else
							BomblistGem = new Array(new object[] { ((Vector2)gemInd[2]).x, ((Vector2)gemInd[2]).y, "GemBomb01" });
					} else if (gemInd.length == 5) {
						// Runs of 5 and 6 give GemBomb02 and GemBomb03, and anything longer gives
						// GemBomb04, all placed on the run's third gem.
						BomblistGem = new Array(new object[] { ((Vector2)gemInd[2]).x, ((Vector2)gemInd[2]).y, "GemBomb02" });
					} else if (gemInd.length == 6) {
						BomblistGem = new Array(new object[] { ((Vector2)gemInd[2]).x, ((Vector2)gemInd[2]).y, "GemBomb03" });
					} else if (gemInd.length > 6) {
						BomblistGem = new Array(new object[] { ((Vector2)gemInd[2]).x, ((Vector2)gemInd[2]).y, "GemBomb04" });
					}
					BombList.Push(BomblistGem);
				}
			}
		}
		
		// Resets both selections to (fieldCols+1, fieldCols+1), the sentinel the four-gem
		// placement check above compares against.
		selectGems = new Array(new object[] { new Vector2(fieldCols + 1, fieldCols + 1), new Vector2(fieldCols + 1, fieldCols + 1) });
		return matchGemList;
	}

}
