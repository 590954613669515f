/*
 * Finds runs of equal cells on the game grid and turns crossing runs into bomb entries.
 * getMatchHoriz and getMatchVert start at one cell and walk along increasing column or increasing
 * row. Each equal neighbour's grid value goes into the returned Array, and its coordinates go into
 * the shared field matchIndHor or matchIndVert. The walk stops at the first cell that fails a
 * check. Both fields are rebuilt on every call, so a caller must read them before the next scan in
 * the same direction. checkSame compares one coordinate of a run in matchGemIndList with every
 * coordinate of another run. When they share a cell, it pushes an [x, y, bomb name] entry onto the
 * shared BombList.
 */
using System;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;
using Boo;
using Boo.Lang;
using Boo.Lang.Runtime;
using RuntimeServices = Boo.Lang.Runtime.RuntimeServices;
using Array = UnityScript.Lang.Array;

public partial class match3 : MonoBehaviour
{
    /// <summary>
    /// Compares entry j of matchGemIndList[i] against every entry of matchGemIndList[i + offset]
    /// and looks for a shared cell position, meaning the two runs cross. Both i and i + offset must
    /// be valid indices. When the runs cross, a bomb entry is pushed onto BombList and the method
    /// returns false. The bomb strength depends on the combined size of the two runs.
    /// </summary>
    public virtual bool checkSame(int i, int j, int offset)
    {
        Array bombEntry = null;
        bool result = false;
        // Walks every entry k of run i + offset. Lengths and comparisons go through the Boo
        // runtime because the list elements are untyped.
        for (int k = 0; RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", k, UnityRuntimeServices.GetProperty(matchGemIndList[i + offset], "length"))); k++)
        {
            // Two runs cross when entry j of run i and entry k of run i + offset have both the
            // same x and the same y.
            if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(matchGemIndList[i], string.Empty, new object[] { j }), "x"), UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(matchGemIndList[i + offset], string.Empty, new object[] { k }), "x")) && RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(matchGemIndList[i], string.Empty, new object[] { j }), "y"), UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(matchGemIndList[i + offset], string.Empty, new object[] { k }), "y")))
            {
                // The shared cell is counted in both lengths, so the combined size is len(i) +
                // len(i + offset) - 1. Runs of 3 and 2 give 4, which means GemBomb01. Runs of 3
                // and 3 give 5, runs of 4 and 3 give 6, and runs of 4 and 4 give 7, which falls
                // into the greater-than-6 branch. A size below 4, such as 2 and 2 giving 3,
                // matches no branch: nothing is pushed, result keeps its value and the scan goes
                // on.
                if (RuntimeServices.EqualityOperator(RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(matchGemIndList[i], "length"), UnityRuntimeServices.GetProperty(matchGemIndList[i + offset], "length")), 1), 4))
                {
                    // The bomb is placed at entry j's coordinates, which equal entry k's by the
                    // cross test. The third element is the grid value the bomb will carry.
                    bombEntry = new Array(new object[] { UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(matchGemIndList[i], string.Empty, new object[] { j }), "x"), UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(matchGemIndList[i], string.Empty, new object[] { j }), "y"), "GemBomb01" });
                    BombList.Push(bombEntry);
                    // After the loop's k++, k becomes 100, which ends the scan whenever run i +
                    // offset has at most 100 entries. In that case a call pushes at most one bomb.
                    k = 99;
                    // A cross forces false even if an earlier non-crossing entry had set result to
                    // true.
                    result = false;
                }
                else if (RuntimeServices.EqualityOperator(RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(matchGemIndList[i], "length"), UnityRuntimeServices.GetProperty(matchGemIndList[i + offset], "length")), 1), 5))
                {
                    // This branch handles a combined size of exactly 5.
                    bombEntry = new Array(new object[] { UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(matchGemIndList[i], string.Empty, new object[] { j }), "x"), UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(matchGemIndList[i], string.Empty, new object[] { j }), "y"), "GemBomb02" });
                    BombList.Push(bombEntry);
                    k = 99;
                    result = false;
                }
                else if (RuntimeServices.EqualityOperator(RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(matchGemIndList[i], "length"), UnityRuntimeServices.GetProperty(matchGemIndList[i + offset], "length")), 1), 6))
                {
                    // This branch handles a combined size of exactly 6.
                    bombEntry = new Array(new object[] { UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(matchGemIndList[i], string.Empty, new object[] { j }), "x"), UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(matchGemIndList[i], string.Empty, new object[] { j }), "y"), "GemBomb03" });
                    BombList.Push(bombEntry);
                    k = 99;
                    result = false;
                }
                else if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(matchGemIndList[i], "length"), UnityRuntimeServices.GetProperty(matchGemIndList[i + offset], "length")), 1), 6)))
                {
                    // Every combined size above 6 gets the same bomb, so longer crosses are not
                    // told apart.
                    bombEntry = new Array(new object[] { UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(matchGemIndList[i], string.Empty, new object[] { j }), "x"), UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(matchGemIndList[i], string.Empty, new object[] { j }), "y"), "GemBomb04" });
                    BombList.Push(bombEntry);
                    k = 99;
                    result = false;
                }
            }
            else if (BombList.length == 0)
            {
                // A non-crossing entry sets result to true only while BombList is empty. BombList
                // is shared state, so a bomb pushed by an earlier call keeps this call at false
                // even with no cross here. A run i + offset with no entries leaves result false.
                result = true;
            }
        }

        // The result is true only if a non-crossing entry was seen while BombList was empty and no
        // later crossing entry pushed a bomb.
        return result;
    }

    /// <summary>
    /// Collects the run that starts at (col, row) and extends toward higher column indices only. A
    /// full horizontal run is found only when the start is its lowest-column cell. The return value
    /// holds grid values, and matchIndHor holds the matching coordinates.
    /// </summary>
    public virtual Array getMatchHoriz(object col, object row)
    {
        // The start cell's own grid value, coerced to Array, seeds the returned run. Each matched
        // neighbour's value is pushed onto it.
        object cellValue = RuntimeServices.GetSlice(grid[RuntimeServices.UnboxInt32(col)], string.Empty, new object[] { row });
        if (!(cellValue is Array))
        {
            cellValue = RuntimeServices.Coerce(cellValue, typeof(Array));
        }

        Array run = (Array)cellValue;
        // matchIndHor is replaced, not appended, so it always begins with the start cell as a
        // float Vector2.
        matchIndHor = new Array(new object[] { new Vector2(RuntimeServices.UnboxSingle(col), RuntimeServices.UnboxSingle(row)) });
        // With fieldCols = 8 and col = 5, only columns 6 and 7 are tried. A start in the last
        // column runs the loop zero times and returns just the seed.
        for (int i = 1; RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.InvokeBinaryOperator("op_Addition", col, i), fieldCols)); i++)
        {
            // The neighbour must equal the start value. The start must not be a GemBomb01–04
            // value, "unUsed" or the literal string "null", and must not be blocked. Because the
            // neighbour equals the start, these exclusions cover it too. Any failure ends the scan
            // below, so only contiguous cells join.
            if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[RuntimeServices.UnboxInt32(col)], string.Empty, new object[] { row }), RuntimeServices.GetSlice(grid[RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Addition", col, i))], string.Empty, new object[] { row })) && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[RuntimeServices.UnboxInt32(col)], string.Empty, new object[] { row }), "GemBomb01") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[RuntimeServices.UnboxInt32(col)], string.Empty, new object[] { row }), "GemBomb02") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[RuntimeServices.UnboxInt32(col)], string.Empty, new object[] { row }), "GemBomb03") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[RuntimeServices.UnboxInt32(col)], string.Empty, new object[] { row }), "GemBomb04") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[RuntimeServices.UnboxInt32(col)], string.Empty, new object[] { row }), "unUsed") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[RuntimeServices.UnboxInt32(col)], string.Empty, new object[] { row }), "null") && !RuntimeServices.ToBool(RuntimeServices.GetSlice(cellBlocksArray[RuntimeServices.UnboxInt32(col)], string.Empty, new object[] { row })))
            {
                // A neighbour with a sprite goes through the block, animation and locked-area
                // checks. A neighbour without one joins directly in the else branch.
                if (RuntimeServices.ToBool(RuntimeServices.GetSlice(spriteArray[RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Addition", col, i))], string.Empty, new object[] { row })))
                {
                    // A blocked neighbour ends the run, and that cell is left out.
                    if (!RuntimeServices.ToBool(RuntimeServices.GetSlice(cellBlocksArray[RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Addition", col, i))], string.Empty, new object[] { row })))
                    {
                        // The animations are read from each sprite's child Transform named
                        // "plane", for both the start cell and the neighbour.
                        object firstPlaneObj = UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[RuntimeServices.UnboxInt32(col)], string.Empty, new object[] { row }), "transform"), "Find", new object[] { "plane" }, typeof(MonoBehaviour));
                        if (!(firstPlaneObj is Transform))
                        {
                            firstPlaneObj = RuntimeServices.Coerce(firstPlaneObj, typeof(Transform));
                        }

                        Transform firstPlane = (Transform)firstPlaneObj;
                        object nextPlaneObj = UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Addition", col, i))], string.Empty, new object[] { row }), "transform"), "Find", new object[] { "plane" }, typeof(MonoBehaviour));
                        if (!(nextPlaneObj is Transform))
                        {
                            nextPlaneObj = RuntimeServices.Coerce(nextPlaneObj, typeof(Transform));
                        }

                        Transform nextPlane = (Transform)nextPlaneObj;
                        // If either plane is playing any of the 32 drag clips (directions D, L, R
                        // and U, numbered 1 to 4), the run stops. This keeps gems that are
                        // mid-swap from counting as matched.
                        if (!firstPlane.animation.IsPlaying("move_dragD1") && !firstPlane.animation.IsPlaying("move_dragD2") && !firstPlane.animation.IsPlaying("move_dragL1") && !firstPlane.animation.IsPlaying("move_dragL2") && !firstPlane.animation.IsPlaying("move_dragR1") && !firstPlane.animation.IsPlaying("move_dragR2") && !firstPlane.animation.IsPlaying("move_dragU1") && !firstPlane.animation.IsPlaying("move_dragU2") && !nextPlane.animation.IsPlaying("move_dragD1") && !nextPlane.animation.IsPlaying("move_dragD2") && !nextPlane.animation.IsPlaying("move_dragL1") && !nextPlane.animation.IsPlaying("move_dragL2") && !nextPlane.animation.IsPlaying("move_dragR1") && !nextPlane.animation.IsPlaying("move_dragR2") && !nextPlane.animation.IsPlaying("move_dragU1") && !nextPlane.animation.IsPlaying("move_dragU2") && !firstPlane.animation.IsPlaying("move_dragD3") && !firstPlane.animation.IsPlaying("move_dragD4") && !firstPlane.animation.IsPlaying("move_dragL3") && !firstPlane.animation.IsPlaying("move_dragL4") && !firstPlane.animation.IsPlaying("move_dragR3") && !firstPlane.animation.IsPlaying("move_dragR4") && !firstPlane.animation.IsPlaying("move_dragU3") && !firstPlane.animation.IsPlaying("move_dragU4") && !nextPlane.animation.IsPlaying("move_dragD3") && !nextPlane.animation.IsPlaying("move_dragD4") && !nextPlane.animation.IsPlaying("move_dragL3") && !nextPlane.animation.IsPlaying("move_dragL4") && !nextPlane.animation.IsPlaying("move_dragR3") && !nextPlane.animation.IsPlaying("move_dragR4") && !nextPlane.animation.IsPlaying("move_dragU3") && !nextPlane.animation.IsPlaying("move_dragU4"))
                        {
                            // The locked rectangle is inclusive: > min - 1 and < max + 1 means min
                            // to max. With fieldLockedCmin = 2 and fieldLockedCmax = 4, neighbour
                            // columns 2, 3 and 4 are inside. The check only applies while addMode
                            // is true.
                            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", RuntimeServices.InvokeBinaryOperator("op_Addition", col, i), fieldLockedCmin - 1)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.InvokeBinaryOperator("op_Addition", col, i), fieldLockedCmax + 1)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", row, fieldLockedRmin - 1)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", row, fieldLockedRmax + 1)) && addMode)
                            {
                                // A neighbour inside the locked area ends the run. Cells already
                                // pushed stay in both run and matchIndHor.
                                return run;
                            }

                            // The value and its coordinate are pushed together, so matchIndHor
                            // stays one entry longer than the number of pushes: it also holds the
                            // start cell.
                            run.Push(RuntimeServices.GetSlice(grid[RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Addition", col, i))], string.Empty, new object[] { row }));
                            matchIndHor.Push(new Vector2(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", col, i)), RuntimeServices.UnboxSingle(row)));
                        }
                        else
                        {
                            return run;
                        }
                    }
                    else
                    {
                        return run;
                    }
                }
                else
                {
                    // With no sprite present, the cell joins without the block, animation or
                    // locked-area checks.
                    run.Push(RuntimeServices.GetSlice(grid[RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Addition", col, i))], string.Empty, new object[] { row }));
                    matchIndHor.Push(new Vector2(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", col, i)), RuntimeServices.UnboxSingle(row)));
                }
                continue;
            }

            // The first non-matching neighbour ends the scan, so there are no gaps in a run.
            return run;
        }

        // This is reached only when every column up to fieldCols - 1 matched.
        return run;
    }

    /// <summary>
    /// Works like getMatchHoriz but walks toward higher row indices in column col, filling
    /// matchIndVert. The start must be the lowest-row cell to get the whole vertical run.
    /// </summary>
    public virtual Array getMatchVert(object col, object row)
    {
        object cellValue = RuntimeServices.GetSlice(grid[RuntimeServices.UnboxInt32(col)], string.Empty, new object[] { row });
        if (!(cellValue is Array))
        {
            cellValue = RuntimeServices.Coerce(cellValue, typeof(Array));
        }

        Array run = (Array)cellValue;
        // matchIndVert is rebuilt on every call, starting with the start cell's coordinates.
        matchIndVert = new Array(new object[] { new Vector2(RuntimeServices.UnboxSingle(col), RuntimeServices.UnboxSingle(row)) });
        // The scan stops before row index fieldRows. A start in the last row returns only the seed
        // value.
        for (int i = 1; RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.InvokeBinaryOperator("op_Addition", row, i), fieldRows)); i++)
        {
            // The match and exclusion tests are the same as in the horizontal scan, applied to
            // column col at row + i. Since the neighbour must equal the start value, the start
            // cell's exclusions also rule out the neighbour.
            if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[RuntimeServices.UnboxInt32(col)], string.Empty, new object[] { row }), RuntimeServices.GetSlice(grid[RuntimeServices.UnboxInt32(col)], string.Empty, new object[] { RuntimeServices.InvokeBinaryOperator("op_Addition", row, i) })) && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[RuntimeServices.UnboxInt32(col)], string.Empty, new object[] { row }), "GemBomb01") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[RuntimeServices.UnboxInt32(col)], string.Empty, new object[] { row }), "GemBomb02") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[RuntimeServices.UnboxInt32(col)], string.Empty, new object[] { row }), "GemBomb03") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[RuntimeServices.UnboxInt32(col)], string.Empty, new object[] { row }), "GemBomb04") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[RuntimeServices.UnboxInt32(col)], string.Empty, new object[] { row }), "unUsed") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[RuntimeServices.UnboxInt32(col)], string.Empty, new object[] { row }), "null") && !RuntimeServices.ToBool(RuntimeServices.GetSlice(cellBlocksArray[RuntimeServices.UnboxInt32(col)], string.Empty, new object[] { row })))
            {
                // Without a sprite at row + i, the cell is pushed directly in the else branch,
                // skipping the later checks.
                if (RuntimeServices.ToBool(RuntimeServices.GetSlice(spriteArray[RuntimeServices.UnboxInt32(col)], string.Empty, new object[] { RuntimeServices.InvokeBinaryOperator("op_Addition", row, i) })))
                {
                    // A blocked neighbour stops the vertical run.
                    if (!RuntimeServices.ToBool(RuntimeServices.GetSlice(cellBlocksArray[RuntimeServices.UnboxInt32(col)], string.Empty, new object[] { RuntimeServices.InvokeBinaryOperator("op_Addition", row, i) })))
                    {
                        object firstPlaneObj = UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[RuntimeServices.UnboxInt32(col)], string.Empty, new object[] { row }), "transform"), "Find", new object[] { "plane" }, typeof(MonoBehaviour));
                        if (!(firstPlaneObj is Transform))
                        {
                            firstPlaneObj = RuntimeServices.Coerce(firstPlaneObj, typeof(Transform));
                        }

                        Transform firstPlane = (Transform)firstPlaneObj;
                        object nextPlaneObj = UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[RuntimeServices.UnboxInt32(col)], string.Empty, new object[] { RuntimeServices.InvokeBinaryOperator("op_Addition", row, i) }), "transform"), "Find", new object[] { "plane" }, typeof(MonoBehaviour));
                        if (!(nextPlaneObj is Transform))
                        {
                            nextPlaneObj = RuntimeServices.Coerce(nextPlaneObj, typeof(Transform));
                        }

                        Transform nextPlane = (Transform)nextPlaneObj;
                        // If a drag clip is playing on either the start plane or the neighbour
                        // plane, the scan stops before that cell is added.
                        if (!firstPlane.animation.IsPlaying("move_dragD1") && !firstPlane.animation.IsPlaying("move_dragD2") && !firstPlane.animation.IsPlaying("move_dragL1") && !firstPlane.animation.IsPlaying("move_dragL2") && !firstPlane.animation.IsPlaying("move_dragR1") && !firstPlane.animation.IsPlaying("move_dragR2") && !firstPlane.animation.IsPlaying("move_dragU1") && !firstPlane.animation.IsPlaying("move_dragU2") && !nextPlane.animation.IsPlaying("move_dragD1") && !nextPlane.animation.IsPlaying("move_dragD2") && !nextPlane.animation.IsPlaying("move_dragL1") && !nextPlane.animation.IsPlaying("move_dragL2") && !nextPlane.animation.IsPlaying("move_dragR1") && !nextPlane.animation.IsPlaying("move_dragR2") && !nextPlane.animation.IsPlaying("move_dragU1") && !nextPlane.animation.IsPlaying("move_dragU2") && !firstPlane.animation.IsPlaying("move_dragD3") && !firstPlane.animation.IsPlaying("move_dragD4") && !firstPlane.animation.IsPlaying("move_dragL3") && !firstPlane.animation.IsPlaying("move_dragL4") && !firstPlane.animation.IsPlaying("move_dragR3") && !firstPlane.animation.IsPlaying("move_dragR4") && !firstPlane.animation.IsPlaying("move_dragU3") && !firstPlane.animation.IsPlaying("move_dragU4") && !nextPlane.animation.IsPlaying("move_dragD3") && !nextPlane.animation.IsPlaying("move_dragD4") && !nextPlane.animation.IsPlaying("move_dragL3") && !nextPlane.animation.IsPlaying("move_dragL4") && !nextPlane.animation.IsPlaying("move_dragR3") && !nextPlane.animation.IsPlaying("move_dragR4") && !nextPlane.animation.IsPlaying("move_dragU3") && !nextPlane.animation.IsPlaying("move_dragU4"))
                        {
                            // Here the locked test uses the moving row + i against the row bounds
                            // and the fixed col against the column bounds. Both ranges are
                            // inclusive and apply only in addMode.
                            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", RuntimeServices.InvokeBinaryOperator("op_Addition", row, i), fieldLockedRmin - 1)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", RuntimeServices.InvokeBinaryOperator("op_Addition", row, i), fieldLockedRmax + 1)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", col, fieldLockedCmin - 1)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", col, fieldLockedCmax + 1)) && addMode)
                            {
                                return run;
                            }

                            // The value and coordinate are pushed together, keeping run and
                            // matchIndVert in step.
                            run.Push(RuntimeServices.GetSlice(grid[RuntimeServices.UnboxInt32(col)], string.Empty, new object[] { RuntimeServices.InvokeBinaryOperator("op_Addition", row, i) }));
                            matchIndVert.Push(new Vector2(RuntimeServices.UnboxSingle(col), RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", row, i))));
                        }
                        else
                        {
                            return run;
                        }
                    }
                    else
                    {
                        return run;
                    }
                }
                else
                {
                    // A sprite-less neighbour joins with no animation or lock check.
                    run.Push(RuntimeServices.GetSlice(grid[RuntimeServices.UnboxInt32(col)], string.Empty, new object[] { RuntimeServices.InvokeBinaryOperator("op_Addition", row, i) }));
                    matchIndVert.Push(new Vector2(RuntimeServices.UnboxSingle(col), RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", row, i))));
                }
                continue;
            }

            // The first mismatch ends the vertical run.
            return run;
        }

        // This is reached when every row up to fieldRows - 1 matched.
        return run;
    }
}
