/*
 * Decides whether the board still offers a move by scanning open cells for a bomb gem or a
 * near-match. lookForPossibles tries six fixed shapes per cell through matchPattern, which takes
 * the origin cell's gem type and compares it at offsets with matchType. While addMode is set,
 * cells in the locked rectangle are refused throughout. The first hit returns true.
 */
using Boo.Lang.Runtime;

public partial class match3 : UnityEngine.MonoBehaviour {
	public virtual bool lookForPossibles() {
		for (int col = 0; col < fieldCols; col++) {
			for (int row = 0; row < fieldRows; row++) {
				// Under addMode, origins from fieldLockedCmin to fieldLockedCmax and
				// fieldLockedRmin to fieldLockedRmax, inclusive, are skipped.
				if (col > fieldLockedCmin - 1 && col < fieldLockedCmax + 1 && row > fieldLockedRmin - 1 && row < fieldLockedRmax + 1 && addMode) {
					continue;
				}
				if (!isOpenCell(col, row)) {
					continue;
				}
				object gem = cellAt(grid, col, row);
				// A bomb on any open cell counts as a move by itself.
				if (RuntimeServices.EqualityOperator(gem, "GemBomb01") || RuntimeServices.EqualityOperator(gem, "GemBomb02") || RuntimeServices.EqualityOperator(gem, "GemBomb03") || RuntimeServices.EqualityOperator(gem, "GemBomb04")) {
					return true;
				}
				// Example at col 3, row 5: (4,5) must match, plus one of (1,5), (2,4), (2,6); with
				// (2,5) open, moving that gem there makes three in a row.
				if (matchPattern((uint)col, (uint)row, offsets(new int[] { 1, 0 }), offsets(new int[] { -2, 0 }, new int[] { -1, -1 }, new int[] { -1, 1 })) && isOpenCell(col - 1, row)) {
					return true;
				}
				if (matchPattern((uint)col, (uint)row, offsets(new int[] { 1, 0 }), offsets(new int[] { 2, -1 }, new int[] { 2, 1 }, new int[] { 3, 0 })) && isOpenCell(col + 2, row)) {
					return true;
				}
				// Gap shape: the two gems sit two apart and the cell between must be open.
				if (matchPattern((uint)col, (uint)row, offsets(new int[] { 2, 0 }), offsets(new int[] { 1, -1 }, new int[] { 1, 1 })) && isOpenCell(col + 1, row)) {
					return true;
				}
				// These three shapes mirror the first three with column and row swapped.
				if (matchPattern((uint)col, (uint)row, offsets(new int[] { 0, 1 }), offsets(new int[] { 0, -2 }, new int[] { -1, -1 }, new int[] { 1, -1 })) && isOpenCell(col, row - 1)) {
					return true;
				}
				if (matchPattern((uint)col, (uint)row, offsets(new int[] { 0, 1 }), offsets(new int[] { -1, 2 }, new int[] { 1, 2 }, new int[] { 0, 3 })) && isOpenCell(col, row + 2)) {
					return true;
				}
				if (matchPattern((uint)col, (uint)row, offsets(new int[] { 0, 2 }), offsets(new int[] { -1, 1 }, new int[] { 1, 1 })) && isOpenCell(col, row + 1)) {
					return true;
				}
			}
		}
		return false;
	}

	public virtual bool matchPattern(uint col, uint row, UnityScript.Lang.Array mustHave, UnityScript.Lang.Array needOne) {
		string type = (string)RuntimeServices.Coerce(cellAt(grid, (int)col, (int)row), typeof(string));

		int mustCol = (int)col + offsetAt(mustHave, 0, 0);
		int mustRow = (int)row + offsetAt(mustHave, 0, 1);
		// This locked test reaches one column and row further on the low side than the origin
		// test.
		if (mustCol > fieldLockedCmin - 2 && mustCol < fieldLockedCmax + 1 && mustRow > fieldLockedRmin - 2 && mustRow < fieldLockedRmax + 1 && addMode) {
			return false;
		}
		if ((int)col > fieldLockedCmin - 1 && (int)col < fieldLockedCmax + 1 && (int)row > fieldLockedRmin - 1 && (int)row < fieldLockedRmax + 1 && addMode) {
			return false;
		}
		// Border cells skip the open-cell test.
		if (isInterior(mustCol, mustRow) && !isOpenCell(mustCol, mustRow)) {
			return false;
		}

		for (int i = 0; i < needOne.length; i++) {
			int needCol = (int)col + offsetAt(needOne, i, 0);
			int needRow = (int)row + offsetAt(needOne, i, 1);
			if (needCol > fieldLockedCmin - 1 && needCol < fieldLockedCmax + 1 && needRow > fieldLockedRmin - 1 && needRow < fieldLockedRmax + 1 && addMode) {
				return false;
			}
			if (isInterior(needCol, needRow) && !isOpenCell(needCol, needRow)) {
				return false;
			}
		}

		// Every mustHave offset must hold the origin's type, then one matching needOne offset
		// suffices.
		for (int i = 0; i < mustHave.length; i++) {
			if (!matchType((int)col + offsetAt(mustHave, i, 0), (int)row + offsetAt(mustHave, i, 1), type)) {
				return false;
			}
		}

		for (int i = 0; i < needOne.length; i++) {
			if (matchType((int)col + offsetAt(needOne, i, 0), (int)row + offsetAt(needOne, i, 1), type)) {
				return true;
			}
		}
		return false;
	}

	public virtual bool matchType(int col, int row, string type) {
		// Offsets past the grid edge count as no match.
		if (col < 0 || col > fieldCols - 1 || row < 0 || row > fieldRows - 1) {
			return false;
		}
		return RuntimeServices.EqualityOperator(cellAt(grid, col, row), type);
	}

	private static object cellAt(UnityScript.Lang.Array source, int col, int row) {
		return RuntimeServices.GetSlice(source[col], string.Empty, new object[] { row });
	}

	private bool isOpenCell(int col, int row) {
		// Open means not "unUsed" and no truthy cellBlocksArray entry.
		return !RuntimeServices.EqualityOperator(cellAt(grid, col, row), "unUsed") && !RuntimeServices.ToBool(cellAt(cellBlocksArray, col, row));
	}

	private static bool isInterior(int col, int row) {
		return col > 0 && col < fieldCols - 1 && row > 0 && row < fieldRows - 1;
	}

	private static int offsetAt(UnityScript.Lang.Array pattern, int index, int axis) {
		// Axis 0 is the column offset, axis 1 the row offset.
		return RuntimeServices.UnboxInt32(RuntimeServices.GetSlice(pattern[index], string.Empty, new object[] { axis }));
	}

	private static UnityScript.Lang.Array offsets(params int[][] pairs) {
		System.Array items = pairs;
		UnityScript.Lang.Array list = items;
		return list;
	}
}
