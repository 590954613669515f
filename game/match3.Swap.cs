/*
 * Handles a player's swap of two selected gems: it exchanges their board data, sets off any
 * special bomb gems involved, and animates the exchange. makeSwap runs once per swap. It calls
 * swapGems to exchange the two cells in grid and spriteArray, then either triggers Bomb01 to
 * Bomb04, keeps a swap that forms a match, or swaps back and marks the move as rejected. moveGems
 * is meant to run every frame after that. It reads the cell indices a1, b1, a2, b2 and the flags
 * swappingDone and moveFindGems that makeSwap and swapGems leave behind, plays the drag
 * animations, and later calls findAndRemoveMatches. moveGemsAlways snaps every sprite back onto
 * its cell's world position.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class match3 : MonoBehaviour
{
	/// <summary>
	/// Both selection records hold a column, a row and a kind string at indices 0, 1 and 2.
	/// swapGems runs first, so every bomb below is fired at the cell its gem has just moved into.
	/// Bomb kinds in selectGem01 are checked before those in selectGem02, so when both gems are
	/// bombs the first one's branch decides. swappingDone ends as 1 for a kept swap and 0 for a
	/// rejected one.
	/// </summary>
	public virtual void makeSwap()
	{
		// moveGems measures its 0.22 and 0.4 second thresholds from this time.
		startMoveTime = Time.timeSinceLevelLoad;
		moveOrder = true;
		// The swap is committed before anything is checked, so the match test further down sees
		// the board as it would be after the move.
		swapGems();
		// A lone GemBomb01 needs only its own cell, whatever it was swapped with.
		if (RuntimeServices.EqualityOperator(selectGem01[2], "GemBomb01"))
		{
			swappingDone = 1;
			Bomb01(RuntimeServices.UnboxUInt32(selectGem01[0]), RuntimeServices.UnboxUInt32(selectGem01[1]));
		}
		else if (RuntimeServices.EqualityOperator(selectGem01[2], "GemBomb02"))
		{
			swappingDone = 1;
			// Two GemBomb02 or GemBomb04 gems combine: both cells are passed. Any other partner
			// gets fieldCols + 1 in place of a second cell.
			if (RuntimeServices.EqualityOperator(selectGem02[2], "GemBomb02") || RuntimeServices.EqualityOperator(selectGem02[2], "GemBomb04"))
			{
				Bomb02(RuntimeServices.UnboxUInt32(selectGem01[0]), RuntimeServices.UnboxUInt32(selectGem01[1]), RuntimeServices.UnboxUInt32(selectGem02[0]), RuntimeServices.UnboxUInt32(selectGem02[1]));
			}
			else
			{
				// fieldCols + 1 lies past every column index the loops in this class visit, which
				// run from 0 to fieldCols - 1.
				Bomb02(RuntimeServices.UnboxUInt32(selectGem01[0]), RuntimeServices.UnboxUInt32(selectGem01[1]), (uint)(fieldCols + 1), (uint)(fieldCols + 1));
			}
		}
		else if (RuntimeServices.EqualityOperator(selectGem01[2], "GemBomb03"))
		{
			swappingDone = 1;
			// Bomb03 takes the partner gem's kind as a string, so a non-string value in slot 2 is
			// coerced first.
			object otherKind = selectGem02[2];
			if (!(otherKind is string))
			{
				otherKind = RuntimeServices.Coerce(otherKind, typeof(string));
			}
			// After Bomb03 fires, a partner that is itself a GemBomb01, 02 or 04 also goes off at
			// its own new cell. A GemBomb03 partner gets no second call.
			Bomb03(RuntimeServices.UnboxUInt32(selectGem01[0]), RuntimeServices.UnboxUInt32(selectGem01[1]), (string)otherKind);
			if (RuntimeServices.EqualityOperator(selectGem02[2], "GemBomb01"))
			{
				Bomb01(RuntimeServices.UnboxUInt32(selectGem02[0]), RuntimeServices.UnboxUInt32(selectGem02[1]));
			}
			else if (RuntimeServices.EqualityOperator(selectGem02[2], "GemBomb02"))
			{
				Bomb02(RuntimeServices.UnboxUInt32(selectGem02[0]), RuntimeServices.UnboxUInt32(selectGem02[1]), (uint)(fieldCols + 1), (uint)(fieldCols + 1));
			}
			else if (RuntimeServices.EqualityOperator(selectGem02[2], "GemBomb04"))
			{
				Bomb04(RuntimeServices.UnboxUInt32(selectGem02[0]), RuntimeServices.UnboxUInt32(selectGem02[1]), (uint)(fieldCols + 1), (uint)(fieldCols + 1));
			}
		}
		else if (RuntimeServices.EqualityOperator(selectGem01[2], "GemBomb04"))
		{
			swappingDone = 1;
			if (RuntimeServices.EqualityOperator(selectGem02[2], "GemBomb02") || RuntimeServices.EqualityOperator(selectGem02[2], "GemBomb04"))
			{
				Bomb04(RuntimeServices.UnboxUInt32(selectGem01[0]), RuntimeServices.UnboxUInt32(selectGem01[1]), RuntimeServices.UnboxUInt32(selectGem02[0]), RuntimeServices.UnboxUInt32(selectGem02[1]));
			}
			else
			{
				Bomb04(RuntimeServices.UnboxUInt32(selectGem01[0]), RuntimeServices.UnboxUInt32(selectGem01[1]), (uint)(fieldCols + 1), (uint)(fieldCols + 1));
			}
		}
		else if (RuntimeServices.EqualityOperator(selectGem02[2], "GemBomb01"))
		{
			// These selectGem02 branches are reached only when selectGem01 is not a bomb, so the
			// second gem fires alone.
			swappingDone = 1;
			Bomb01(RuntimeServices.UnboxUInt32(selectGem02[0]), RuntimeServices.UnboxUInt32(selectGem02[1]));
		}
		else if (RuntimeServices.EqualityOperator(selectGem02[2], "GemBomb02"))
		{
			swappingDone = 1;
			Bomb02(RuntimeServices.UnboxUInt32(selectGem02[0]), RuntimeServices.UnboxUInt32(selectGem02[1]), (uint)(fieldCols + 1), (uint)(fieldCols + 1));
		}
		else if (RuntimeServices.EqualityOperator(selectGem02[2], "GemBomb03"))
		{
			swappingDone = 1;
			// The mirror of the earlier GemBomb03 case, with the first gem's kind as the argument.
			// No further bomb check is needed, because selectGem01 is known not to be a bomb here.
			object otherKind = selectGem01[2];
			if (!(otherKind is string))
			{
				otherKind = RuntimeServices.Coerce(otherKind, typeof(string));
			}
			Bomb03(RuntimeServices.UnboxUInt32(selectGem02[0]), RuntimeServices.UnboxUInt32(selectGem02[1]), (string)otherKind);
		}
		else if (RuntimeServices.EqualityOperator(selectGem02[2], "GemBomb04"))
		{
			swappingDone = 1;
			Bomb04(RuntimeServices.UnboxUInt32(selectGem02[0]), RuntimeServices.UnboxUInt32(selectGem02[1]), (uint)(fieldCols + 1), (uint)(fieldCols + 1));
		}
		else
		{
			// The match search covers a 9 by 9 window centred on selectGem01's new cell. For
			// example, a gem now at column 5, row 2 gives columns 1 to 9 and rows -2 to 6. No
			// bounds are clamped here.
			int minCol = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Subtraction", selectGem01[0], 4));
			int minRow = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Subtraction", selectGem01[1], 4));
			int maxCol = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Addition", selectGem01[0], 4));
			int maxRow = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Addition", selectGem01[1], 4));
			// A swap that forms no match is undone by calling swapGems a second time. That call
			// restores the coordinates, the grid kinds and the sprites, and sets moveFindGems
			// again so the rejected move is still animated.
			if (lookForMatches(minCol, maxCol, minRow, maxRow).length == 0)
			{
				swapGems();
				moveOrder = false;
				swappingDone = 0;
			}
			else
			{
				swappingDone = 1;
				// A kept swap records both new cells as float vectors and resets delayClick.
				selectGems = new Array(new object[2]
				{
					new Vector2(RuntimeServices.UnboxSingle(selectGem01[0]), RuntimeServices.UnboxSingle(selectGem01[1])),
					new Vector2(RuntimeServices.UnboxSingle(selectGem02[0]), RuntimeServices.UnboxSingle(selectGem02[1]))
				});
				delayClick = 0f;
			}
		}
		// Reset on every path, whether the swap fired a bomb, formed a match or was undone.
		C15chips = 0;
	}

	/// <summary>
	/// Exchanges only the coordinates, slots 0 and 1, of the two selections; each record keeps its
	/// kind in slot 2. Each kind is then written into grid at its new cell, and the two sprite
	/// objects trade places in spriteArray. Calling it twice restores the original state.
	/// </summary>
	public virtual void swapGems()
	{
		// tempCol and tempRow hold selectGem01's old cell while its slots are overwritten by
		// selectGem02's.
		tempCol = RuntimeServices.UnboxInt32(selectGem01[0]);
		tempRow = RuntimeServices.UnboxInt32(selectGem01[1]);
		selectGem01[0] = selectGem02[0];
		selectGem01[1] = selectGem02[1];
		selectGem02[0] = tempCol;
		selectGem02[1] = tempRow;
		// These cached ints are what moveGems later reads, so they must be refreshed here after
		// every exchange.
		a1 = RuntimeServices.UnboxInt32(selectGem01[0]);
		b1 = RuntimeServices.UnboxInt32(selectGem01[1]);
		a2 = RuntimeServices.UnboxInt32(selectGem02[0]);
		b2 = RuntimeServices.UnboxInt32(selectGem02[1]);
		RuntimeServices.SetSlice(grid[a1], string.Empty, new object[2] { b1, selectGem01[2] });
		RuntimeServices.SetSlice(grid[a2], string.Empty, new object[2] { b2, selectGem02[2] });
		// The sprite at the second cell is saved before that cell is overwritten, so the two
		// objects can trade places without one being lost.
		object spriteObj = RuntimeServices.GetSlice(spriteArray[a2], string.Empty, new object[1] { b2 });
		if (!(spriteObj is GameObject))
		{
			spriteObj = RuntimeServices.Coerce(spriteObj, typeof(GameObject));
		}
		GameObject sprite = (GameObject)spriteObj;
		RuntimeServices.SetSlice(spriteArray[a2], string.Empty, new object[2] { b2, RuntimeServices.GetSlice(spriteArray[a1], string.Empty, new object[1] { b1 }) });
		RuntimeServices.SetSlice(spriteArray[a1], string.Empty, new object[2] { b1, sprite });
		// Tells the next moveGems call to look up the moved sprites' transforms and start the
		// move.
		moveFindGems = true;
	}

	/// <summary>
	/// Per-frame driver for a swap. While a1, b1, a2 and b2 lie inside the board it sets up the
	/// animation once, then watches the elapsed time to start the match check. Setting a1 to
	/// fieldCols makes the bounds test fail, which ends that phase until swapGems writes new
	/// indices.
	/// </summary>
	public virtual void moveGems()
	{
		if (a1 < fieldCols && b1 < fieldRows && b2 < fieldRows && a2 < fieldCols)
		{
			// madeMove is cleared on every frame inside the block. The 0.4 second test below
			// therefore depends only on the elapsed time.
			madeMove = false;
			if (moveFindGems)
			{
				// Both gems animate through a child transform named "plane", not their root
				// transform, so the animation clips leave the root position free to be set below.
				object plane01 = UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[a1], string.Empty, new object[1]
				{
					b1
				}), "transform"), "Find", new object[1] { "plane" }, typeof(MonoBehaviour));
				if (!(plane01 is Transform))
				{
					plane01 = RuntimeServices.Coerce(plane01, typeof(Transform));
				}
				moveGem01 = (Transform)plane01;
				object plane02 = UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[a2], string.Empty, new object[1]
				{
					b2
				}), "transform"), "Find", new object[1] { "plane" }, typeof(MonoBehaviour));
				if (!(plane02 is Transform))
				{
					plane02 = RuntimeServices.Coerce(plane02, typeof(Transform));
				}
				moveGem02 = (Transform)plane02;
				moveFindGems = false;
				// Runs once per swap, because moveFindGems is cleared just above. The move counter
				// drops and the idle timers restart even for a rejected swap.
				MoveCount--;
				unFortGemMode++;
				BrightGemsTime = 0f;
				dontLookTime = 0f;
				music_sounds_match3.numSoundM3 = 14;
				soundOnce = 0;
				// swappingDone 0 is an undone swap. The sprites were exchanged twice and are back
				// in place, so only the paired clips play and the sound is changed to 15. A swap
				// of two gems that share neither a row nor a column matches no branch and plays
				// nothing.
				if (swappingDone == 0 && b1 == b2)
				{
					// a1 here is the first gem's original column after the swap back, so a
					// negative difference means its partner lies to the right.
					if (a1 - a2 < 0)
					{
						moveGem01.animation.Play("move_dragR3");
						moveGem02.animation.Play("move_dragL4");
					}
					else if (a1 - a2 > 0)
					{
						moveGem01.animation.Play("move_dragL3");
						moveGem02.animation.Play("move_dragR4");
					}
					music_sounds_match3.numSoundM3 = 15;
				}
				else if (swappingDone == 0 && a1 == a2)
				{
					if (b1 - b2 < 0)
					{
						moveGem01.animation.Play("move_dragU3");
						moveGem02.animation.Play("move_dragD4");
					}
					else if (b1 - b2 > 0)
					{
						moveGem01.animation.Play("move_dragD3");
						moveGem02.animation.Play("move_dragU4");
					}
					music_sounds_match3.numSoundM3 = 15;
				}
				else if (swappingDone == 1 && b1 == b2)
				{
					// For a kept swap, each sprite object already belongs to its new cell in
					// spriteArray but still sits at its old world position. Its root is moved one
					// spacing toward the new cell. For example, with a1 = 3 and a2 = 4, the first
					// sprite moves from 4 * spacing + offsetX to 3 * spacing + offsetX.
					if (a1 - a2 < 0)
					{
						moveGem01.animation.Play("move_dragL1");
						moveGem02.animation.Play("move_dragR2");
						object newX1 = RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[a1], string.Empty, new object[1] { b1 }), "transform"), "position"), "x"), spacing);
						object gem1 = RuntimeServices.GetSlice(spriteArray[a1], string.Empty, new object[1] { b1 });
						object transform1 = UnityRuntimeServices.GetProperty(gem1, "transform");
						object position1 = UnityRuntimeServices.GetProperty(transform1, "position");
						RuntimeServices.SetProperty(position1, "x", newX1);
						// position is a struct read through the dynamic runtime, so changing x
						// alters only a copy. These changes write it back through
						// transform.position and the spriteArray slot; without them the move is
						// lost.
						UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[3]
						{
							new UnityRuntimeServices.MemberValueTypeChange(transform1, "position", position1),
							new UnityRuntimeServices.MemberValueTypeChange(gem1, "transform", transform1),
							new UnityRuntimeServices.SliceValueTypeChange(spriteArray[a1], b1, gem1)
						});
						object newX2 = RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[a2], string.Empty, new object[1] { b2 }), "transform"), "position"), "x"), spacing);
						object gem2 = RuntimeServices.GetSlice(spriteArray[a2], string.Empty, new object[1] { b2 });
						object transform2 = UnityRuntimeServices.GetProperty(gem2, "transform");
						object position2 = UnityRuntimeServices.GetProperty(transform2, "position");
						RuntimeServices.SetProperty(position2, "x", newX2);
						UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[3]
						{
							new UnityRuntimeServices.MemberValueTypeChange(transform2, "position", position2),
							new UnityRuntimeServices.MemberValueTypeChange(gem2, "transform", transform2),
							new UnityRuntimeServices.SliceValueTypeChange(spriteArray[a2], b2, gem2)
						});
					}
					else if (a1 - a2 > 0)
					{
						moveGem01.animation.Play("move_dragR1");
						moveGem02.animation.Play("move_dragL2");
						object newX1 = RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[a1], string.Empty, new object[1] { b1 }), "transform"), "position"), "x"), spacing);
						object gem1 = RuntimeServices.GetSlice(spriteArray[a1], string.Empty, new object[1] { b1 });
						object transform1 = UnityRuntimeServices.GetProperty(gem1, "transform");
						object position1 = UnityRuntimeServices.GetProperty(transform1, "position");
						RuntimeServices.SetProperty(position1, "x", newX1);
						UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[3]
						{
							new UnityRuntimeServices.MemberValueTypeChange(transform1, "position", position1),
							new UnityRuntimeServices.MemberValueTypeChange(gem1, "transform", transform1),
							new UnityRuntimeServices.SliceValueTypeChange(spriteArray[a1], b1, gem1)
						});
						object newX2 = RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[a2], string.Empty, new object[1] { b2 }), "transform"), "position"), "x"), spacing);
						object gem2 = RuntimeServices.GetSlice(spriteArray[a2], string.Empty, new object[1] { b2 });
						object transform2 = UnityRuntimeServices.GetProperty(gem2, "transform");
						object position2 = UnityRuntimeServices.GetProperty(transform2, "position");
						RuntimeServices.SetProperty(position2, "x", newX2);
						UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[3]
						{
							new UnityRuntimeServices.MemberValueTypeChange(transform2, "position", position2),
							new UnityRuntimeServices.MemberValueTypeChange(gem2, "transform", transform2),
							new UnityRuntimeServices.SliceValueTypeChange(spriteArray[a2], b2, gem2)
						});
					}
				}
				else if (swappingDone == 1 && a1 == a2)
				{
					// The vertical version of the kept-swap case: positions change along y, using
					// the row difference b1 - b2.
					if (b1 - b2 < 0)
					{
						moveGem01.animation.Play("move_dragD1");
						moveGem02.animation.Play("move_dragU2");
						object newY1 = RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[a1], string.Empty, new object[1] { b1 }), "transform"), "position"), "y"), spacing);
						object gem1 = RuntimeServices.GetSlice(spriteArray[a1], string.Empty, new object[1] { b1 });
						object transform1 = UnityRuntimeServices.GetProperty(gem1, "transform");
						object position1 = UnityRuntimeServices.GetProperty(transform1, "position");
						RuntimeServices.SetProperty(position1, "y", newY1);
						UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[3]
						{
							new UnityRuntimeServices.MemberValueTypeChange(transform1, "position", position1),
							new UnityRuntimeServices.MemberValueTypeChange(gem1, "transform", transform1),
							new UnityRuntimeServices.SliceValueTypeChange(spriteArray[a1], b1, gem1)
						});
						object newY2 = RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[a2], string.Empty, new object[1] { b2 }), "transform"), "position"), "y"), spacing);
						object gem2 = RuntimeServices.GetSlice(spriteArray[a2], string.Empty, new object[1] { b2 });
						object transform2 = UnityRuntimeServices.GetProperty(gem2, "transform");
						object position2 = UnityRuntimeServices.GetProperty(transform2, "position");
						RuntimeServices.SetProperty(position2, "y", newY2);
						UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[3]
						{
							new UnityRuntimeServices.MemberValueTypeChange(transform2, "position", position2),
							new UnityRuntimeServices.MemberValueTypeChange(gem2, "transform", transform2),
							new UnityRuntimeServices.SliceValueTypeChange(spriteArray[a2], b2, gem2)
						});
					}
					else if (b1 - b2 > 0)
					{
						moveGem01.animation.Play("move_dragU1");
						moveGem02.animation.Play("move_dragD2");
						object newY1 = RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[a1], string.Empty, new object[1] { b1 }), "transform"), "position"), "y"), spacing);
						object gem1 = RuntimeServices.GetSlice(spriteArray[a1], string.Empty, new object[1] { b1 });
						object transform1 = UnityRuntimeServices.GetProperty(gem1, "transform");
						object position1 = UnityRuntimeServices.GetProperty(transform1, "position");
						RuntimeServices.SetProperty(position1, "y", newY1);
						UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[3]
						{
							new UnityRuntimeServices.MemberValueTypeChange(transform1, "position", position1),
							new UnityRuntimeServices.MemberValueTypeChange(gem1, "transform", transform1),
							new UnityRuntimeServices.SliceValueTypeChange(spriteArray[a1], b1, gem1)
						});
						object newY2 = RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[a2], string.Empty, new object[1] { b2 }), "transform"), "position"), "y"), spacing);
						object gem2 = RuntimeServices.GetSlice(spriteArray[a2], string.Empty, new object[1] { b2 });
						object transform2 = UnityRuntimeServices.GetProperty(gem2, "transform");
						object position2 = UnityRuntimeServices.GetProperty(transform2, "position");
						RuntimeServices.SetProperty(position2, "y", newY2);
						UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[3]
						{
							new UnityRuntimeServices.MemberValueTypeChange(transform2, "position", position2),
							new UnityRuntimeServices.MemberValueTypeChange(gem2, "transform", transform2),
							new UnityRuntimeServices.SliceValueTypeChange(spriteArray[a2], b2, gem2)
						});
					}
				}
			}
			// elapsed is measured from startMoveTime, which makeSwap set.
			float elapsed = Time.timeSinceLevelLoad - startMoveTime;
			// After 0.22 seconds a kept swap raises isSwapping so the match check below runs.
			// Moving swappingDone to 2 makes this branch fire only once.
			if (!(elapsed <= 0.22f) && swappingDone == 1)
			{
				isSwapping = true;
				soundOnce = 0;
				swappingDone = 2;
			}
			else if (!(elapsed <= 0.4f) && (!madeMove || !isSwapping))
			{
				// Past 0.4 seconds this fires on the first frame, for kept and undone swaps alike,
				// and raises isSwapping again. Setting a1 to fieldCols then shuts the whole block.
				madeMove = true;
				isSwapping = true;
				a1 = fieldCols;
			}
		}
		// Both match checks are skipped while lockDelete is set or once dontLookTime reaches 2
		// seconds. The flag that fires is cleared first, so each raise of isDropping or isSwapping
		// leads to one call.
		if (isDropping && madeMove && !lockDelete && !(dontLookTime >= 2f))
		{
			isDropping = false;
			findAndRemoveMatches();
		}
		else if (isSwapping && !lockDelete && !(dontLookTime >= 2f))
		{
			isSwapping = false;
			findAndRemoveMatches();
		}
		// dontLookTime restarts at 0 only when a new swap is set up, so it counts the seconds
		// since the last move.
		dontLookTime += Time.deltaTime;
		// Once more than 2 seconds have passed, this alternates with the else branch: afterDont is
		// true on one frame and false on the next. isSwapping and isDropping are therefore cleared
		// every other frame.
		if (!(dontLookTime <= 2f) && afterDont)
		{
			isSwapping = false;
			isDropping = false;
			afterDont = false;
		}
		else
		{
			afterDont = true;
		}
	}

	/// <summary>
	/// Places each sprite exactly at its cell's world position, i * spacing + offsetX and j *
	/// spacing + offsetY. Empty slots in spriteArray are skipped.
	/// </summary>
	public virtual void moveGemsAlways()
	{
		for (int i = 0; i < fieldCols; i++)
		{
			for (int j = 0; j < fieldRows; j++)
			{
				if (!RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(spriteArray[i], string.Empty, new object[1] { j }), null))
				{
					// The less-than and greater-than pair is an inequality test. Any offset at
					// all, however small, leads to a direct snap; there is no gradual movement.
					if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[i], string.Empty, new object[1] { j }), "transform"), "position"), "y"), j * spacing + offsetY)) || RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[i], string.Empty, new object[1] { j }), "transform"), "position"), "y"), j * spacing + offsetY)))
					{
						// For example, row 5 with spacing 60 and offsetY 10 gives a target y of
						// 310.
						int targetY = j * spacing + offsetY;
						object gem = RuntimeServices.GetSlice(spriteArray[i], string.Empty, new object[1] { j });
						object gemTransform = UnityRuntimeServices.GetProperty(gem, "transform");
						object gemPosition = UnityRuntimeServices.GetProperty(gemTransform, "position");
						RuntimeServices.SetProperty(gemPosition, "y", targetY);
						UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[3]
						{
							new UnityRuntimeServices.MemberValueTypeChange(gemTransform, "position", gemPosition),
							new UnityRuntimeServices.MemberValueTypeChange(gem, "transform", gemTransform),
							new UnityRuntimeServices.SliceValueTypeChange(spriteArray[i], j, gem)
						});
					}
					else if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[i], string.Empty, new object[1] { j }), "transform"), "position"), "x"), i * spacing + offsetX)) || RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[i], string.Empty, new object[1] { j }), "transform"), "position"), "x"), i * spacing + offsetX)))
					{
						// x is corrected only when y already matches, so a gem that is off on both
						// axes needs two calls to settle.
						int targetX = i * spacing + offsetX;
						object gem = RuntimeServices.GetSlice(spriteArray[i], string.Empty, new object[1] { j });
						object gemTransform = UnityRuntimeServices.GetProperty(gem, "transform");
						object gemPosition = UnityRuntimeServices.GetProperty(gemTransform, "position");
						RuntimeServices.SetProperty(gemPosition, "x", targetX);
						UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[3]
						{
							new UnityRuntimeServices.MemberValueTypeChange(gemTransform, "position", gemPosition),
							new UnityRuntimeServices.MemberValueTypeChange(gem, "transform", gemTransform),
							new UnityRuntimeServices.SliceValueTypeChange(spriteArray[i], j, gem)
						});
					}
				}
			}
		}
	}
}
