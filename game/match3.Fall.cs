/*
 * Moves pieces on a match-3 board stored as two parallel jagged arrays, grid for cell values and
 * spriteArray for the shown objects, each indexed first by column (bounded by fieldCols) and then
 * by row (bounded by fieldRows). diagonalAbove fills one cell from a diagonal or two-step
 * neighbour. It updates both arrays, shifts the sprite's world position and its child plane's
 * local position, and records the column that lost a piece through newAboveCheck into
 * affectAboveList2. moveDown uses level time to decide when the pending fall lists have run long
 * enough to be cleared. After a further short delay measured against delayDelete, it resets isDown
 * and lockDelete and empties noClickGems.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class match3 : MonoBehaviour
{
	/// <summary>
	/// Moves one piece diagonally down into the empty cell (n, h). The flag moved lets at most one of
	/// the four branches act per call, so their order sets the priority: up-right, then up-left,
	/// then the two-step searches to the right and to the left. The method always returns null.
	/// </summary>
	public virtual Array diagonalAbove(int n, int h, int i, Array matches)
	{
		// Within a search branch, colStep and rowStep pick the source cell: (n + colStep, h +
		// rowStep) on the right and (n - colStep, h + rowStep) on the left.
		int colStep = default(int);
		int rowStep = default(int);
		int moved = 0;
		Transform planeTransform = null;
		// These untyped locals hold values returned by the UnityScript runtime and are reused by
		// every branch.
		object newValue;
		object sprite;
		object spriteTransform;
		object spritePosition;
		object plane;
		Vector3 planePosition;
		// The source (n+1, h+1) must lie on the board and hold neither "null" nor "unUsed", and
		// the sprite slots at both the target and the source must be non-null. Higher row numbers
		// sit higher on screen, which is why the moved sprite's y drops below.
		if (n + 1 >= 0 && n + 1 < fieldCols && h + 1 > 0 && h + 1 < fieldRows && moved == 0 && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n + 1], string.Empty, new object[] { h + 1 }), "null") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n + 1], string.Empty, new object[] { h + 1 }), "unUsed") && RuntimeServices.ToBool(RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h })) && RuntimeServices.ToBool(RuntimeServices.GetSlice(spriteArray[n + 1], string.Empty, new object[] { h + 1 })))
		{
			// Copy the source value into the target before the next line overwrites the source
			// with "null". Example: n=2, h=0 puts the value from (3, 1) into (2, 0), and (3, 1)
			// becomes "null".
			RuntimeServices.SetSlice(grid[n], string.Empty, new object[] { h, RuntimeServices.GetSlice(grid[n + 1], string.Empty, new object[] { h + 1 }) });
			RuntimeServices.SetSlice(grid[n + 1], string.Empty, new object[] { h + 1, "null" });
			RuntimeServices.SetSlice(spriteArray[n], string.Empty, new object[] { h, RuntimeServices.GetSlice(spriteArray[n + 1], string.Empty, new object[] { h + 1 }) });
			// The source column is one to the right and one row up, so the sprite's x drops by
			// spacing here and its y drops by spacing below. Example: spacing=1.2 takes x from 6.0
			// to 4.8.
			newValue = RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h }), "transform"), "position"), "x"), spacing);
			sprite = RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h });
			spriteTransform = UnityRuntimeServices.GetProperty(sprite, "transform");
			spritePosition = UnityRuntimeServices.GetProperty(spriteTransform, "position");
			RuntimeServices.SetProperty(spritePosition, "x", newValue);
			// position is a Vector3 struct, so setting x on the fetched copy has no effect until
			// the copy is written back through transform and into the spriteArray slot. This call
			// performs that write-back, and without it the change would be lost.
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(spriteTransform, "position", spritePosition), new UnityRuntimeServices.MemberValueTypeChange(sprite, "transform", spriteTransform), new UnityRuntimeServices.SliceValueTypeChange(spriteArray[n], h, sprite) });
			newValue = RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h }), "transform"), "position"), "y"), spacing);
			sprite = RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h });
			spriteTransform = UnityRuntimeServices.GetProperty(sprite, "transform");
			spritePosition = UnityRuntimeServices.GetProperty(spriteTransform, "position");
			RuntimeServices.SetProperty(spritePosition, "y", newValue);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(spriteTransform, "position", spritePosition), new UnityRuntimeServices.MemberValueTypeChange(sprite, "transform", spriteTransform), new UnityRuntimeServices.SliceValueTypeChange(spriteArray[n], h, sprite) });
			// Looks up the child named "plane" under the moved sprite and coerces the runtime
			// result to Transform when it arrives as another type.
			plane = UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h }), "transform"), "Find", new object[] { "plane" }, typeof(MonoBehaviour));
			if (!(plane is Transform))
			{
				plane = RuntimeServices.Coerce(plane, typeof(Transform));
			}
			planeTransform = (Transform)plane;
			// Any animation on the plane is stopped before its local position is changed.
			planeTransform.animation.Stop();
			planePosition = planeTransform.transform.localPosition;
			// The plane's local x and z each shift by -spacing, with the same signs as the
			// sprite's x and y changes.
			planePosition.x -= spacing;
			planeTransform.transform.localPosition = planePosition;
			planePosition = planeTransform.transform.localPosition;
			planePosition.z -= spacing;
			planeTransform.transform.localPosition = planePosition;
			// Column n+1 has just given up a piece, so it is added to affectAboveList2.
			newAboveCheck(n + 1);
			moved = 1;
		}
		// Up-left counterpart of the branch above, with source (n-1, h+1). It runs only when the
		// up-right branch did not move a piece.
		if (n - 1 >= 0 && n - 1 < fieldCols && h + 1 > 0 && h + 1 < fieldRows && moved == 0 && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n - 1], string.Empty, new object[] { h + 1 }), "null") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n - 1], string.Empty, new object[] { h + 1 }), "unUsed") && RuntimeServices.ToBool(RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h })) && RuntimeServices.ToBool(RuntimeServices.GetSlice(spriteArray[n - 1], string.Empty, new object[] { h + 1 })))
		{
			RuntimeServices.SetSlice(grid[n], string.Empty, new object[] { h, RuntimeServices.GetSlice(grid[n - 1], string.Empty, new object[] { h + 1 }) });
			RuntimeServices.SetSlice(grid[n - 1], string.Empty, new object[] { h + 1, "null" });
			RuntimeServices.SetSlice(spriteArray[n], string.Empty, new object[] { h, RuntimeServices.GetSlice(spriteArray[n - 1], string.Empty, new object[] { h + 1 }) });
			// The source is one column to the left, so x rises by spacing here while y still drops
			// by spacing.
			newValue = RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h }), "transform"), "position"), "x"), spacing);
			sprite = RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h });
			spriteTransform = UnityRuntimeServices.GetProperty(sprite, "transform");
			spritePosition = UnityRuntimeServices.GetProperty(spriteTransform, "position");
			RuntimeServices.SetProperty(spritePosition, "x", newValue);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(spriteTransform, "position", spritePosition), new UnityRuntimeServices.MemberValueTypeChange(sprite, "transform", spriteTransform), new UnityRuntimeServices.SliceValueTypeChange(spriteArray[n], h, sprite) });
			newValue = RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h }), "transform"), "position"), "y"), spacing);
			sprite = RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h });
			spriteTransform = UnityRuntimeServices.GetProperty(sprite, "transform");
			spritePosition = UnityRuntimeServices.GetProperty(spriteTransform, "position");
			RuntimeServices.SetProperty(spritePosition, "y", newValue);
			UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(spriteTransform, "position", spritePosition), new UnityRuntimeServices.MemberValueTypeChange(sprite, "transform", spriteTransform), new UnityRuntimeServices.SliceValueTypeChange(spriteArray[n], h, sprite) });
			plane = UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h }), "transform"), "Find", new object[] { "plane" }, typeof(MonoBehaviour));
			if (!(plane is Transform))
			{
				plane = RuntimeServices.Coerce(plane, typeof(Transform));
			}
			planeTransform = (Transform)plane;
			planeTransform.animation.Stop();
			planePosition = planeTransform.transform.localPosition;
			// Local x rises to match the sprite's rightward shift, and local z still drops.
			planePosition.x += spacing;
			planeTransform.transform.localPosition = planePosition;
			planePosition = planeTransform.transform.localPosition;
			planePosition.z -= spacing;
			planeTransform.transform.localPosition = planePosition;
			// Column n-1 gave up its piece, so it is the one recorded.
			newAboveCheck(n - 1);
			moved = 1;
		}
		// Runs only when the diagonal neighbour (n+1, h+1) is itself empty and (n+2, h+2) holds a
		// piece. colStep and rowStep are the column and row distances to the piece that will fall.
		if (n + 1 > 0 && n + 1 < fieldCols - 1 && h + 1 > 0 && n + 2 > 0 && n + 2 < fieldCols && h + 2 < fieldRows && moved == 0 && RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n + 1], string.Empty, new object[] { h + 1 }), "null") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n + 2], string.Empty, new object[] { h + 2 }), "null") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n + 2], string.Empty, new object[] { h + 2 }), "unUsed"))
		{
			// The cell directly above the empty neighbour, at (n+1, h+2), has a piece, so take it:
			// colStep=1, rowStep=2.
			if (!RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n + 1], string.Empty, new object[] { h + 2 }), "null") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n + 1], string.Empty, new object[] { h + 2 }), "unUsed"))
			{
				colStep = 1;
				rowStep = 2;
			}
			else
			{
				// Row h+3 is past the board, so the piece at (n+2, h+2), already checked above, is
				// taken: colStep=2, rowStep=2.
				if (h + 3 >= fieldRows)
				{
					colStep = 2;
					rowStep = 2;
				}
				else
				{
					// Otherwise look one row higher in column n+1 and use (n+1, h+3) if it holds a
					// piece: colStep=1, rowStep=3.
					if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n + 1], string.Empty, new object[] { h + 2 }), "null") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n + 1], string.Empty, new object[] { h + 3 }), "null") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n + 1], string.Empty, new object[] { h + 3 }), "unUsed"))
					{
						colStep = 1;
						rowStep = 3;
					}
				}
			}
			// Both sprite slots must be non-null. The grid is written only after this check, so a
			// missing sprite leaves the board unchanged for this call.
			if (RuntimeServices.ToBool(RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h })) && RuntimeServices.ToBool(RuntimeServices.GetSlice(spriteArray[colStep + n], string.Empty, new object[] { rowStep + h })))
			{
				// Example with colStep=2, rowStep=2 and fieldRows=6: at n=1, h=3, h+3 reaches 6,
				// so the piece at (3, 5) moves to (1, 3) and (3, 5) becomes "null".
				RuntimeServices.SetSlice(grid[n], string.Empty, new object[] { h, RuntimeServices.GetSlice(grid[colStep + n], string.Empty, new object[] { rowStep + h }) });
				RuntimeServices.SetSlice(grid[colStep + n], string.Empty, new object[] { rowStep + h, "null" });
				RuntimeServices.SetSlice(spriteArray[n], string.Empty, new object[] { h, RuntimeServices.GetSlice(spriteArray[colStep + n], string.Empty, new object[] { rowStep + h }) });
				// The offsets scale with colStep and rowStep. Example: n=3, h=0, colStep=1, rowStep=2 moves the piece from
				// (4, 2) to (3, 0), so x drops by spacing and y by 2*spacing.
				newValue = RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h }), "transform"), "position"), "x"), colStep * spacing);
				sprite = RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h });
				spriteTransform = UnityRuntimeServices.GetProperty(sprite, "transform");
				spritePosition = UnityRuntimeServices.GetProperty(spriteTransform, "position");
				RuntimeServices.SetProperty(spritePosition, "x", newValue);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(spriteTransform, "position", spritePosition), new UnityRuntimeServices.MemberValueTypeChange(sprite, "transform", spriteTransform), new UnityRuntimeServices.SliceValueTypeChange(spriteArray[n], h, sprite) });
				newValue = RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h }), "transform"), "position"), "y"), rowStep * spacing);
				sprite = RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h });
				spriteTransform = UnityRuntimeServices.GetProperty(sprite, "transform");
				spritePosition = UnityRuntimeServices.GetProperty(spriteTransform, "position");
				RuntimeServices.SetProperty(spritePosition, "y", newValue);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(spriteTransform, "position", spritePosition), new UnityRuntimeServices.MemberValueTypeChange(sprite, "transform", spriteTransform), new UnityRuntimeServices.SliceValueTypeChange(spriteArray[n], h, sprite) });
				plane = UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h }), "transform"), "Find", new object[] { "plane" }, typeof(MonoBehaviour));
				if (!(plane is Transform))
				{
					plane = RuntimeServices.Coerce(plane, typeof(Transform));
				}
				planeTransform = (Transform)plane;
				planeTransform.animation.Stop();
				planePosition = planeTransform.transform.localPosition;
				// The plane keeps the same offset as the sprite, scaled by colStep on local x and by
				// rowStep on local z.
				planePosition.x -= colStep * spacing;
				planeTransform.transform.localPosition = planePosition;
				planePosition = planeTransform.transform.localPosition;
				planePosition.z -= rowStep * spacing;
				planeTransform.transform.localPosition = planePosition;
				// Records the column that lost its piece, which is n+1 or n+2 depending on
				// colStep.
				newAboveCheck(n + colStep);
				moved = 1;
			}
		}
		// Mirror of the branch above, searching to the left. Here x increases by colStep*spacing instead
		// of decreasing.
		if (n - 1 >= 0 && n - 1 < fieldCols && h + 1 > 0 && n - 2 >= 0 && n - 2 < fieldCols && h + 2 < fieldRows && moved == 0 && RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n - 1], string.Empty, new object[] { h + 1 }), "null") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n - 2], string.Empty, new object[] { h + 2 }), "null") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n - 2], string.Empty, new object[] { h + 2 }), "unUsed"))
		{
			// The left search uses the same priority as the right one: first (n-1, h+2), then
			// (n-2, h+2) when row h+3 is off the board, then (n-1, h+3).
			if (!RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n - 1], string.Empty, new object[] { h + 2 }), "null") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n - 1], string.Empty, new object[] { h + 2 }), "unUsed"))
			{
				colStep = 1;
				rowStep = 2;
			}
			else
			{
				if (h + 3 >= fieldRows)
				{
					colStep = 2;
					rowStep = 2;
				}
				else
				{
					if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n - 1], string.Empty, new object[] { h + 2 }), "null") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n - 1], string.Empty, new object[] { h + 3 }), "null") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n - 1], string.Empty, new object[] { h + 3 }), "unUsed"))
					{
						colStep = 1;
						rowStep = 3;
					}
				}
			}
			// The source column is n - colStep. The check n-2 >= 0 above keeps it at or above zero
			// for colStep values up to 2.
			if (RuntimeServices.ToBool(RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h })) && RuntimeServices.ToBool(RuntimeServices.GetSlice(spriteArray[n - colStep], string.Empty, new object[] { rowStep + h })))
			{
				RuntimeServices.SetSlice(grid[n], string.Empty, new object[] { h, RuntimeServices.GetSlice(grid[n - colStep], string.Empty, new object[] { rowStep + h }) });
				RuntimeServices.SetSlice(grid[n - colStep], string.Empty, new object[] { rowStep + h, "null" });
				RuntimeServices.SetSlice(spriteArray[n], string.Empty, new object[] { h, RuntimeServices.GetSlice(spriteArray[n - colStep], string.Empty, new object[] { rowStep + h }) });
				// Example: n=4, h=0, colStep=1, rowStep=3, spacing=1 moves the piece from (3, 3)
				// to (4, 0). Its x rises by 1 and its y drops by 3.
				newValue = RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h }), "transform"), "position"), "x"), colStep * spacing);
				sprite = RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h });
				spriteTransform = UnityRuntimeServices.GetProperty(sprite, "transform");
				spritePosition = UnityRuntimeServices.GetProperty(spriteTransform, "position");
				RuntimeServices.SetProperty(spritePosition, "x", newValue);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(spriteTransform, "position", spritePosition), new UnityRuntimeServices.MemberValueTypeChange(sprite, "transform", spriteTransform), new UnityRuntimeServices.SliceValueTypeChange(spriteArray[n], h, sprite) });
				newValue = RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h }), "transform"), "position"), "y"), rowStep * spacing);
				sprite = RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h });
				spriteTransform = UnityRuntimeServices.GetProperty(sprite, "transform");
				spritePosition = UnityRuntimeServices.GetProperty(spriteTransform, "position");
				RuntimeServices.SetProperty(spritePosition, "y", newValue);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(spriteTransform, "position", spritePosition), new UnityRuntimeServices.MemberValueTypeChange(sprite, "transform", spriteTransform), new UnityRuntimeServices.SliceValueTypeChange(spriteArray[n], h, sprite) });
				plane = UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h }), "transform"), "Find", new object[] { "plane" }, typeof(MonoBehaviour));
				if (!(plane is Transform))
				{
					plane = RuntimeServices.Coerce(plane, typeof(Transform));
				}
				planeTransform = (Transform)plane;
				planeTransform.animation.Stop();
				planePosition = planeTransform.transform.localPosition;
				// Local x grows by colStep*spacing, the mirror of the right-side branch, while
				// local z drops by rowStep*spacing as before.
				planePosition.x += colStep * spacing;
				planeTransform.transform.localPosition = planePosition;
				planePosition = planeTransform.transform.localPosition;
				planePosition.z -= rowStep * spacing;
				planeTransform.transform.localPosition = planePosition;
				// Column n - colStep lost its piece, so it is recorded.
				newAboveCheck(n - colStep);
				moved = 1;
			}
		}
		return null;
	}

	/// <summary>
	/// Adds column to affectAboveList2 unless it is already there, so the list works as a set of
	/// columns. Values are compared through the runtime because the list holds boxed ints.
	/// </summary>
	public virtual void newAboveCheck(int column)
	{
		// The loop counts every entry equal to column instead of stopping at the first match. Only
		// whether matchCount is zero matters.
		int matchCount = default(int);
		// An empty list takes the column directly, with no scan.
		if (affectAboveList2.length == 0)
		{
			affectAboveList2.Push(column);
		}
		else
		{
			for (int c = 0; c < affectAboveList2.length; c++)
			{
				if (RuntimeServices.EqualityOperator(column, affectAboveList2[c]))
				{
					matchCount++;
				}
			}

			// Example: with a list of [3, 5], column 5 gives matchCount 1 and nothing is added.
			// Column 4 gives 0, and the list becomes [3, 5, 4].
			if (matchCount == 0)
			{
				affectAboveList2.Push(column);
			}
		}
	}

	/// <summary>
	/// On each call, checks whether the recorded falls have had time to finish, clears their lists,
	/// and then unlocks input state once a further 0.14 s has passed. A fall is allowed 0.1 s per
	/// amplitude step plus 0.15 s, with amplitudes capped at 5. Moving pieces and newly added gems
	/// are timed separately, from MoveDownTime and from MoveDownNewGemsTime.
	/// </summary>
	public virtual void moveDown()
	{
		int amplitude = default(int);
		float elapsed = 0f;
		if (moveDownList.length > 0)
		{
			// isDropping is false while moveDownList has entries and becomes true only when the
			// new-gem lists are cleared.
			isDropping = false;
			// The cap bounds the wait: maxAmpl=5 gives (5-1)*0.1+0.15 = 0.55 s. ngAmplmax is
			// capped only in this block, that is, only on calls where moveDownList has entries.
			if (maxAmpl > 5)
			{
				maxAmpl = 5;
			}
			if (ngAmplmax > 5)
			{
				ngAmplmax = 5;
			}
			for (int d = default(int); d <= moveDownList.length - 1; d++)
			{
				// Reads moveDownAmplList at every index of moveDownList, so it needs at least as
				// many entries. elapsed gets the same value on every pass: level time since
				// MoveDownTime.
				amplitude = RuntimeServices.UnboxInt32(moveDownAmplList[d]);
				if (amplitude > 5)
				{
					amplitude = 5;
				}
				elapsed = UnityEngine.Time.timeSinceLevelLoad - MoveDownTime;
			}
			// Example: maxAmpl=3 gives a limit of 0.35 s, so once more than 0.35 s has passed,
			// both lists are emptied together. delayDelete records the time of clearing.
			if (!(elapsed <= (this.maxAmpl - 1) * 0.1f + 0.15f))
			{
				delayDelete = UnityEngine.Time.timeSinceLevelLoad;
				moveDownList.Clear();
				moveDownAmplList.Clear();
			}
		}
		if (newGemsList.length > 0)
		{
			// The new-gem limit has no minus one: ngAmplmax=2 gives 2*0.1+0.15 = 0.35 s, and
			// ngAmplmax=5 gives 0.65 s.
			if (!(UnityEngine.Time.timeSinceLevelLoad - MoveDownNewGemsTime <= this.ngAmplmax * 0.1f + 0.15f))
			{
				delayDelete = UnityEngine.Time.timeSinceLevelLoad;
				// All three new-gem lists are cleared together, so they stay the same length.
				newGemsList.Clear();
				newGemsListAmpl.Clear();
				newGemsMaxAmpl.Clear();
				isDropping = true;
			}
		}
		// The final reset runs only when neither moving pieces nor new gems are pending.
		if (moveDownList.length == 0 && newGemsList.length == 0)
		{
			// delayDelete was just set to the level time when a list was cleared, so the reset
			// waits until curTime is more than 0.14 s past it. Example: lists cleared at 10.00
			// lead to a reset once curTime exceeds 10.14.
			if (!(curTime <= delayDelete + 0.14f))
			{
				// Clears the isDown and lockDelete flags and empties noClickGems in one step.
				isDown = false;
				lockDelete = false;
				noClickGems.Clear();
			}
		}
	}
}
