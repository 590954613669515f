using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class match3 : MonoBehaviour
{
	/// <summary>
	/// Moves one piece diagonally down into the empty cell (n, h). The flag c lets at most one of
	/// the four branches act per call, so their order sets the priority: up-right, then up-left,
	/// then the two-step searches to the right and to the left. The method always returns null.
	/// </summary>
	public virtual Array diagonalAbove(int n, int h, int i, Array matches)
	{
		int a = default(int);
		int b = default(int);
		int c = 0;
		Transform d = null;
		object newValue;
		object sprite;
		object spriteTransform;
		object spritePosition;
		object plane;
		Vector3 planePosition;
		if (n + 1 >= 0 && n + 1 < fieldCols && h + 1 > 0 && h + 1 < fieldRows && c == 0 && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n + 1], string.Empty, new object[] { h + 1 }), "null") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n + 1], string.Empty, new object[] { h + 1 }), "unUsed") && RuntimeServices.ToBool(RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h })) && RuntimeServices.ToBool(RuntimeServices.GetSlice(spriteArray[n + 1], string.Empty, new object[] { h + 1 })))
		{
			// Order matters: the piece's value is copied into (n, h) before its old cell is set to
			// the "null" marker, and the sprite reference follows the same path.
			RuntimeServices.SetSlice(grid[n], string.Empty, new object[] { h, RuntimeServices.GetSlice(grid[n + 1], string.Empty, new object[] { h + 1 }) });
			RuntimeServices.SetSlice(grid[n + 1], string.Empty, new object[] { h + 1, "null" });
			RuntimeServices.SetSlice(spriteArray[n], string.Empty, new object[] { h, RuntimeServices.GetSlice(spriteArray[n + 1], string.Empty, new object[] { h + 1 }) });
			// The piece came from column n+1, one row up, so it shifts one spacing left in x and
			// one spacing down in y.
			newValue = RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h }), "transform"), "position"), "x"), spacing);
			sprite = RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h });
			spriteTransform = UnityRuntimeServices.GetProperty(sprite, "transform");
			spritePosition = UnityRuntimeServices.GetProperty(spriteTransform, "position");
			RuntimeServices.SetProperty(spritePosition, "x", newValue);
			// Vector3 is a value type, so the changed position copy must be written back through
			// transform and then into the spriteArray slot. Without this the new x is lost.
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
			d = (Transform)plane;
			// Stopped first so a playing clip does not keep driving the plane's local position and
			// undo the offset below.
			d.animation.Stop();
			planePosition = d.transform.localPosition;
			// The plane child gets the same one-step offset as the sprite, applied on its local x
			// and z axes.
			planePosition.x -= spacing;
			d.transform.localPosition = planePosition;
			planePosition = d.transform.localPosition;
			planePosition.z -= spacing;
			d.transform.localPosition = planePosition;
			// Records the column the piece left so its cells above can be refilled. newAboveCheck
			// keeps each column only once.
			newAboveCheck(n + 1);
			c = 1;
		}
		if (n - 1 >= 0 && n - 1 < fieldCols && h + 1 > 0 && h + 1 < fieldRows && c == 0 && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n - 1], string.Empty, new object[] { h + 1 }), "null") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n - 1], string.Empty, new object[] { h + 1 }), "unUsed") && RuntimeServices.ToBool(RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h })) && RuntimeServices.ToBool(RuntimeServices.GetSlice(spriteArray[n - 1], string.Empty, new object[] { h + 1 })))
		{
			RuntimeServices.SetSlice(grid[n], string.Empty, new object[] { h, RuntimeServices.GetSlice(grid[n - 1], string.Empty, new object[] { h + 1 }) });
			RuntimeServices.SetSlice(grid[n - 1], string.Empty, new object[] { h + 1, "null" });
			RuntimeServices.SetSlice(spriteArray[n], string.Empty, new object[] { h, RuntimeServices.GetSlice(spriteArray[n - 1], string.Empty, new object[] { h + 1 }) });
			// The source is column n-1, so x grows by one spacing while y still drops by one.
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
			d = (Transform)plane;
			d.animation.Stop();
			planePosition = d.transform.localPosition;
			planePosition.x += spacing;
			d.transform.localPosition = planePosition;
			planePosition = d.transform.localPosition;
			planePosition.z -= spacing;
			d.transform.localPosition = planePosition;
			newAboveCheck(n - 1);
			c = 1;
		}
		// Runs only when the diagonal neighbour (n+1, h+1) is itself empty and (n+2, h+2) holds a
		// piece. a and b are the column and row distances to the piece that will fall.
		if (n + 1 > 0 && n + 1 < fieldCols - 1 && h + 1 > 0 && n + 2 > 0 && n + 2 < fieldCols && h + 2 < fieldRows && c == 0 && RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n + 1], string.Empty, new object[] { h + 1 }), "null") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n + 2], string.Empty, new object[] { h + 2 }), "null") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n + 2], string.Empty, new object[] { h + 2 }), "unUsed"))
		{
			// The cell directly above the empty neighbour, at (n+1, h+2), has a piece, so take it:
			// a=1, b=2.
			if (!RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n + 1], string.Empty, new object[] { h + 2 }), "null") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n + 1], string.Empty, new object[] { h + 2 }), "unUsed"))
			{
				a = 1;
				b = 2;
			}
			else
			{
				// Row h+3 is past the board, so the piece at (n+2, h+2), already checked above, is
				// taken: a=2, b=2.
				if (h + 3 >= fieldRows)
				{
					a = 2;
					b = 2;
				}
				else
				{
					// Otherwise look one row higher in column n+1 and use (n+1, h+3) if it holds a
					// piece: a=1, b=3.
					if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n + 1], string.Empty, new object[] { h + 2 }), "null") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n + 1], string.Empty, new object[] { h + 3 }), "null") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n + 1], string.Empty, new object[] { h + 3 }), "unUsed"))
					{
						a = 1;
						b = 3;
					}
				}
			}
			if (RuntimeServices.ToBool(RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h })) && RuntimeServices.ToBool(RuntimeServices.GetSlice(spriteArray[a + n], string.Empty, new object[] { b + h })))
			{
				RuntimeServices.SetSlice(grid[n], string.Empty, new object[] { h, RuntimeServices.GetSlice(grid[a + n], string.Empty, new object[] { b + h }) });
				RuntimeServices.SetSlice(grid[a + n], string.Empty, new object[] { b + h, "null" });
				RuntimeServices.SetSlice(spriteArray[n], string.Empty, new object[] { h, RuntimeServices.GetSlice(spriteArray[a + n], string.Empty, new object[] { b + h }) });
				// The offsets scale with a and b. Example: n=3, h=0, a=1, b=2 moves the piece from
				// (4, 2) to (3, 0), so x drops by spacing and y by 2*spacing.
				newValue = RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h }), "transform"), "position"), "x"), a * spacing);
				sprite = RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h });
				spriteTransform = UnityRuntimeServices.GetProperty(sprite, "transform");
				spritePosition = UnityRuntimeServices.GetProperty(spriteTransform, "position");
				RuntimeServices.SetProperty(spritePosition, "x", newValue);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(spriteTransform, "position", spritePosition), new UnityRuntimeServices.MemberValueTypeChange(sprite, "transform", spriteTransform), new UnityRuntimeServices.SliceValueTypeChange(spriteArray[n], h, sprite) });
				newValue = RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h }), "transform"), "position"), "y"), b * spacing);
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
				d = (Transform)plane;
				d.animation.Stop();
				planePosition = d.transform.localPosition;
				// The plane keeps the same offset as the sprite, scaled by a on local x and by b
				// on local z.
				planePosition.x -= a * spacing;
				d.transform.localPosition = planePosition;
				planePosition = d.transform.localPosition;
				planePosition.z -= b * spacing;
				d.transform.localPosition = planePosition;
				newAboveCheck(n + a);
				c = 1;
			}
		}
		// Mirror of the branch above, searching to the left. Here x increases by a*spacing instead
		// of decreasing.
		if (n - 1 >= 0 && n - 1 < fieldCols && h + 1 > 0 && n - 2 >= 0 && n - 2 < fieldCols && h + 2 < fieldRows && c == 0 && RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n - 1], string.Empty, new object[] { h + 1 }), "null") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n - 2], string.Empty, new object[] { h + 2 }), "null") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n - 2], string.Empty, new object[] { h + 2 }), "unUsed"))
		{
			if (!RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n - 1], string.Empty, new object[] { h + 2 }), "null") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n - 1], string.Empty, new object[] { h + 2 }), "unUsed"))
			{
				a = 1;
				b = 2;
			}
			else
			{
				if (h + 3 >= fieldRows)
				{
					a = 2;
					b = 2;
				}
				else
				{
					if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n - 1], string.Empty, new object[] { h + 2 }), "null") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n - 1], string.Empty, new object[] { h + 3 }), "null") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[n - 1], string.Empty, new object[] { h + 3 }), "unUsed"))
					{
						a = 1;
						b = 3;
					}
				}
			}
			if (RuntimeServices.ToBool(RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h })) && RuntimeServices.ToBool(RuntimeServices.GetSlice(spriteArray[n - a], string.Empty, new object[] { b + h })))
			{
				RuntimeServices.SetSlice(grid[n], string.Empty, new object[] { h, RuntimeServices.GetSlice(grid[n - a], string.Empty, new object[] { b + h }) });
				RuntimeServices.SetSlice(grid[n - a], string.Empty, new object[] { b + h, "null" });
				RuntimeServices.SetSlice(spriteArray[n], string.Empty, new object[] { h, RuntimeServices.GetSlice(spriteArray[n - a], string.Empty, new object[] { b + h }) });
				newValue = RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h }), "transform"), "position"), "x"), a * spacing);
				sprite = RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h });
				spriteTransform = UnityRuntimeServices.GetProperty(sprite, "transform");
				spritePosition = UnityRuntimeServices.GetProperty(spriteTransform, "position");
				RuntimeServices.SetProperty(spritePosition, "x", newValue);
				UnityRuntimeServices.PropagateValueTypeChanges(new UnityRuntimeServices.ValueTypeChange[] { new UnityRuntimeServices.MemberValueTypeChange(spriteTransform, "position", spritePosition), new UnityRuntimeServices.MemberValueTypeChange(sprite, "transform", spriteTransform), new UnityRuntimeServices.SliceValueTypeChange(spriteArray[n], h, sprite) });
				newValue = RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[n], string.Empty, new object[] { h }), "transform"), "position"), "y"), b * spacing);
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
				d = (Transform)plane;
				d.animation.Stop();
				planePosition = d.transform.localPosition;
				planePosition.x += a * spacing;
				d.transform.localPosition = planePosition;
				planePosition = d.transform.localPosition;
				planePosition.z -= b * spacing;
				d.transform.localPosition = planePosition;
				newAboveCheck(n - a);
				c = 1;
			}
		}
		return null;
	}

	/// <summary>
	/// Adds column a to affectAboveList2 unless it is already there, so the list works as a set of
	/// columns. Values are compared through the runtime because the list holds boxed ints.
	/// </summary>
	public virtual void newAboveCheck(int a)
	{
		int b = default(int);
		if (affectAboveList2.length == 0)
		{
			affectAboveList2.Push(a);
		}
		else
		{
			for (int c = 0; c < affectAboveList2.length; c++)
			{
				if (RuntimeServices.EqualityOperator(a, affectAboveList2[c]))
				{
					b++;
				}
			}

			if (b == 0)
			{
				affectAboveList2.Push(a);
			}
		}
	}

	/// <summary>
	/// Called repeatedly. It ends the fall of existing pieces and then of new gems once their
	/// animation time has passed, and unlocks input a short delay after the last of them.
	/// </summary>
	public virtual void moveDown()
	{
		int b = default(int);
		float c = 0f;
		if (moveDownList.length > 0)
		{
			// False while existing pieces are still falling. It is set true only after the new
			// gems finish below.
			isDropping = false;
			// Drop heights are capped at 5 rows, which also caps the wait time.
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
				b = RuntimeServices.UnboxInt32(moveDownAmplList[d]);
				if (b > 5)
				{
					b = 5;
				}
				c = UnityEngine.Time.timeSinceLevelLoad - MoveDownTime;
			}
			// Wait window is (maxAmpl - 1) * 0.1 + 0.15 seconds after MoveDownTime. Example:
			// maxAmpl 5 gives 0.55 s. After that the lists are cleared and delayDelete restarts
			// the unlock timer.
			if (!(c <= (this.maxAmpl - 1) * 0.1f + 0.15f))
			{
				delayDelete = UnityEngine.Time.timeSinceLevelLoad;
				moveDownList.Clear();
				moveDownAmplList.Clear();
			}
		}
		if (newGemsList.length > 0)
		{
			// New gems wait ngAmplmax * 0.1 + 0.15 seconds. Example: ngAmplmax 5 gives 0.65 s, one
			// row longer than the window for existing pieces.
			if (!(UnityEngine.Time.timeSinceLevelLoad - MoveDownNewGemsTime <= this.ngAmplmax * 0.1f + 0.15f))
			{
				delayDelete = UnityEngine.Time.timeSinceLevelLoad;
				newGemsList.Clear();
				newGemsListAmpl.Clear();
				newGemsMaxAmpl.Clear();
				isDropping = true;
			}
		}
		// Only when both lists are empty can input reopen.
		if (moveDownList.length == 0 && newGemsList.length == 0)
		{
			// A further 0.14 s after the last clear must pass before isDown and lockDelete are
			// reset and the blocked gems in noClickGems become clickable again.
			if (!(curTime <= delayDelete + 0.14f))
			{
				isDown = false;
				lockDelete = false;
				noClickGems.Clear();
			}
		}
	}
}
