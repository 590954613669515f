/*
 * Blast routines for the special gems on the match-3 grid, where each grid column is indexed by
 * row and holds a gem name string, with "null" and "unUsed" marking cells that cannot be hit.
 * Bomb01 to Bomb04 remove nothing themselves: they append gem names to bombDelList and the
 * matching grid coordinates to bombDelListInd, always in pairs, so both lists stay index-aligned.
 * A bomb caught in a blast may be queued in BombBombList as [x, y, name] with a timestamp instead
 * of being deleted. ChainBombs then detonates that queue one entry per call. A partner column of
 * fieldCols + 1 means there is no partner gem.
 */
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class match3 : MonoBehaviour
{
    /// <summary>
    /// Blasts the centre cell and its four orthogonal neighbours. Ordinary gems go to the delete
    /// lists, and neighbouring bombs are queued for ChainBombs.
    /// </summary>
    public virtual void Bomb01(uint col, uint row)
    {
        // Bomb01 replaces both lists with new empty ones, whereas the other bombs append to
        // whatever lists already exist.
        bombDelList = new Array();
        bombDelListInd = new Array();
        string cellName = RuntimeServices.GetSlice(grid[(int)col], string.Empty, new object[] { row }) as string;
        Vector2 cellIndex = new Vector2(col, row);
        bombDelList.Push(cellName);
        bombDelListInd.Push(cellIndex);
        // Only the four orthogonal neighbours are listed here, because the centre cell was already
        // pushed above.
        Array neighbourOffsets = new Array(new Vector2(1f, 0f), new Vector2(-1f, 0f), new Vector2(0f, 1f), new Vector2(0f, -1f));
        for (int i = 0; i < neighbourOffsets.length; i++)
        {
            object x = RuntimeServices.InvokeBinaryOperator("op_Addition", col, UnityRuntimeServices.GetProperty(neighbourOffsets[i], "x"));
            object y = RuntimeServices.InvokeBinaryOperator("op_Addition", row, UnityRuntimeServices.GetProperty(neighbourOffsets[i], "y"));
            // The bounds check works on the boxed sums. For example, centre (0, 3) with offset
            // (-1, 0) gives x = -1, which fails x >= 0 and is skipped.
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", x, 0)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", x, fieldCols)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", y, 0)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", y, fieldRows)))
            {
                object cell = RuntimeServices.GetSlice(grid[RuntimeServices.UnboxInt32(x)], string.Empty, new object[] { y });
                if (!RuntimeServices.EqualityOperator(cell, "null") && !RuntimeServices.EqualityOperator(cell, "unUsed"))
                {
                    // Ordinary gems are collected for deletion. GemBomb03 falls through both
                    // branches, so it is neither deleted nor queued.
                    if (!RuntimeServices.EqualityOperator(cell, "GemBomb01") && !RuntimeServices.EqualityOperator(cell, "GemBomb02") && !RuntimeServices.EqualityOperator(cell, "GemBomb03") && !RuntimeServices.EqualityOperator(cell, "GemBomb04"))
                    {
                        cellName = cell as string;
                        bombDelList.Push(cellName);
                        cellIndex = new Vector2(RuntimeServices.UnboxSingle(x), RuntimeServices.UnboxSingle(y));
                        bombDelListInd.Push(cellIndex);
                    }
                    else if (RuntimeServices.EqualityOperator(cell, "GemBomb01") || RuntimeServices.EqualityOperator(cell, "GemBomb02") || RuntimeServices.EqualityOperator(cell, "GemBomb04"))
                    {
                        // The timestamp restarts ChainBombs' 0.12 s wait, so the next detonation
                        // is timed from this moment.
                        Array queueEntry = new Array(x, y, cell);
                        BombBombList.Push(queueEntry);
                        BombBombTime = Time.timeSinceLevelLoad;
                        lockAbove = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Blasts the 3x3 block around (col, row), appending to the current lists. If (col2, row2)
    /// holds a second GemBomb02, the blast also covers that partner's surroundings. If it holds a
    /// GemBomb04, that bomb's row and column are blasted as well.
    /// </summary>
    public virtual void Bomb02(uint col, uint row, uint col2, uint row2)
    {
        string cellName = RuntimeServices.GetSlice(grid[(int)col], string.Empty, new object[] { row }) as string;
        Vector2 cellIndex = new Vector2(col, row);
        bombDelList.Push(cellName);
        bombDelListInd.Push(cellIndex);
        Array queueEntry = null;
        Array neighbourOffsets = new Array(new Vector2(1f, 1f), new Vector2(-1f, 1f), new Vector2(-1f, -1f), new Vector2(1f, -1f), new Vector2(1f, 0f), new Vector2(-1f, 0f), new Vector2(0f, 1f), new Vector2(0f, -1f));
        // fieldCols + 1 is never a valid column index, so it works as the no-partner marker that
        // ChainBombs passes in.
        if ((long)col2 != (long)(fieldCols + 1))
        {
            if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[(int)col2], string.Empty, new object[] { row2 }), "GemBomb02"))
            {
                cellName = (RuntimeServices.GetSlice(grid[(int)col2], string.Empty, new object[] { row2 }) as string);
                cellIndex = new Vector2(col2, row2);
                bombDelList.Push(cellName);
                bombDelListInd.Push(cellIndex);
                int i = 0;
                // The partner's cells are pushed as offsets from the centre, for the loop below;
                // only the eight around the centre are walked here.
                int ringLength = neighbourOffsets.length;
                for (; i < ringLength; i++)
                {
                    int otherCol = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(neighbourOffsets[i], "x"), col2));
                    int otherRow = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(neighbourOffsets[i], "y"), row2));
                    if (otherCol >= 0 && otherCol < fieldCols && otherRow >= 0 && otherRow < fieldRows && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[otherCol], string.Empty, new object[] { otherRow }), "unUsed") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[otherCol], string.Empty, new object[] { otherRow }), "null"))
                    {
                        // Storing the cell as an offset from the centre lets the shared loop below
                        // reach it. For example, centre (3, 3), partner (4, 3) and partner
                        // neighbour (5, 4) give offset (2, 1).
                        Vector2 offset = new Vector2(otherCol - (int)col, otherRow - (int)row);
                        neighbourOffsets.Push(offset);
                    }
                }
            }
            else if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[(int)col2], string.Empty, new object[] { row2 }), "GemBomb04"))
            {
                // The partner's row and column are blasted with no further partner. The centre's
                // 3x3 loop below still runs afterwards.
                Bomb04(col2, row2, (uint)(fieldCols + 1), (uint)(fieldCols + 1));
            }
        }
        // The length is read on each pass, so any partner offsets pushed above are visited too.
        for (int j = 0; j < neighbourOffsets.length; j++)
        {
            object x = RuntimeServices.InvokeBinaryOperator("op_Addition", col, UnityRuntimeServices.GetProperty(neighbourOffsets[j], "x"));
            object y = RuntimeServices.InvokeBinaryOperator("op_Addition", row, UnityRuntimeServices.GetProperty(neighbourOffsets[j], "y"));
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", x, 0)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", x, fieldCols)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", y, 0)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", y, fieldRows)))
            {
                object cell = RuntimeServices.GetSlice(grid[RuntimeServices.UnboxInt32(x)], string.Empty, new object[] { y });
                if (!RuntimeServices.EqualityOperator(cell, "null") && !RuntimeServices.EqualityOperator(cell, "unUsed"))
                {
                    if (!RuntimeServices.EqualityOperator(cell, "GemBomb01") && !RuntimeServices.EqualityOperator(cell, "GemBomb02") && !RuntimeServices.EqualityOperator(cell, "GemBomb03") && !RuntimeServices.EqualityOperator(cell, "GemBomb04"))
                    {
                        cellName = cell as string;
                        bombDelList.Push(cellName);
                        cellIndex = new Vector2(RuntimeServices.UnboxSingle(x), RuntimeServices.UnboxSingle(y));
                        bombDelListInd.Push(cellIndex);
                    }
                    else if (RuntimeServices.EqualityOperator(cell, "GemBomb01") || RuntimeServices.EqualityOperator(cell, "GemBomb02") || RuntimeServices.EqualityOperator(cell, "GemBomb04"))
                    {
                        queueEntry = new Array(x, y, cell);
                        BombBombList.Push(queueEntry);
                        BombBombTime = Time.timeSinceLevelLoad;
                        lockAbove = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Collects the bomb's own cell plus every cell on the board whose name equals gemName. If
    /// gemName is itself one of the four bomb names, nothing is pushed at all.
    /// </summary>
    public virtual void Bomb03(uint col, uint row, string gemName)
    {
        if (!(gemName == "GemBomb01") && !(gemName == "GemBomb02") && !(gemName == "GemBomb03") && !(gemName == "GemBomb04"))
        {
            string cellName = RuntimeServices.GetSlice(grid[(int)col], string.Empty, new object[] { row }) as string;
            Vector2 cellIndex = new Vector2(col, row);
            bombDelList.Push(cellName);
            bombDelListInd.Push(cellIndex);
            int i = 0;
            for (; i < fieldCols; i++)
            {
                for (int j = 0; j < fieldRows; j++)
                {
                    // Cells are matched in column-major order. On a 2x2 board, for example, the
                    // order is (0,0), (0,1), (1,0), (1,1).
                    if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[i], string.Empty, new object[] { j }), gemName))
                    {
                        cellName = (RuntimeServices.GetSlice(grid[i], string.Empty, new object[] { j }) as string);
                        bombDelList.Push(cellName);
                        cellIndex = new Vector2(i, j);
                        bombDelListInd.Push(cellIndex);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Collects every usable cell in the bomb's row and column. Unlike Bomb01 and Bomb02, any bombs
    /// on those lines are pushed for deletion like ordinary gems rather than queued.
    /// </summary>
    public virtual void Bomb04(uint col, uint row, uint col2, uint row2)
    {
        string cellName = null;
        Vector2 cellIndex = default(Vector2);
        for (int i = 0; i < fieldCols; i++)
        {
            if (!RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[i], string.Empty, new object[] { row }), "unUsed") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[i], string.Empty, new object[] { row }), "null"))
            {
                cellName = (RuntimeServices.GetSlice(grid[i], string.Empty, new object[] { row }) as string);
                cellIndex = new Vector2(i, row);
                bombDelList.Push(cellName);
                bombDelListInd.Push(cellIndex);
            }
        }
        for (int j = 0; j < fieldRows; j++)
        {
            // The centre was already taken in the row pass, so j == row is skipped to avoid adding
            // it twice. On an 8 by 8 board with no unUsed or null cells, this gives 8 + 7 = 15
            // entries.
            if (j != row && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[(int)col], string.Empty, new object[] { j }), "unUsed") && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[(int)col], string.Empty, new object[] { j }), "null"))
            {
                cellName = (RuntimeServices.GetSlice(grid[(int)col], string.Empty, new object[] { j }) as string);
                cellIndex = new Vector2(col, j);
                bombDelList.Push(cellName);
                bombDelListInd.Push(cellIndex);
            }
        }
    }

    /// <summary>
    /// While the queue holds entries, each call keeps lockAbove and isSwapping set. Once at least
    /// 0.12 s has passed since BombBombTime, it detonates and removes the oldest entry.
    /// </summary>
    public virtual void ChainBombs()
    {
        if (BombBombList.length > 0)
        {
            lockAbove = true;
            isSwapping = true;
            float elapsed = curTime - BombBombTime;
            // For example, BombBombTime 5.00 and curTime 5.10 give 0.10, so the call does nothing,
            // while at 5.12 it fires. A detonation that queues more bombs restamps BombBombTime,
            // so each new bomb waits again.
            if (!(elapsed < 0.12f))
            {
                int index = 0;
                // The entry layout is [x, y, name]. Index 0 is always the head, so entries fire in
                // the order they were queued.
                if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(BombBombList[index], string.Empty, new object[] { 2 }), "GemBomb01"))
                {
                    Bomb01(RuntimeServices.UnboxUInt32(RuntimeServices.GetSlice(BombBombList[index], string.Empty, new object[] { 0 })), RuntimeServices.UnboxUInt32(RuntimeServices.GetSlice(BombBombList[index], string.Empty, new object[] { 1 })));
                }
                else if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(BombBombList[index], string.Empty, new object[] { 2 }), "GemBomb02"))
                {
                    Bomb02(RuntimeServices.UnboxUInt32(RuntimeServices.GetSlice(BombBombList[index], string.Empty, new object[] { 0 })), RuntimeServices.UnboxUInt32(RuntimeServices.GetSlice(BombBombList[index], string.Empty, new object[] { 1 })), (uint)(fieldCols + 1), (uint)(fieldCols + 1));
                }
                else if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(BombBombList[index], string.Empty, new object[] { 2 }), "GemBomb04"))
                {
                    Bomb04(RuntimeServices.UnboxUInt32(RuntimeServices.GetSlice(BombBombList[index], string.Empty, new object[] { 0 })), RuntimeServices.UnboxUInt32(RuntimeServices.GetSlice(BombBombList[index], string.Empty, new object[] { 1 })), (uint)(fieldCols + 1), (uint)(fieldCols + 1));
                }
                ((CollectionBase)BombBombList).RemoveAt(index);
                // Only after the last chained bomb has fired is lockAbove released and
                // findAndRemoveMatches run.
                if (BombBombList.length == 0)
                {
                    lockAbove = false;
                    findAndRemoveMatches();
                }
            }
        }
        else if (BombBombList.length == 0)
        {
            // With nothing queued the lock is released, and isSwapping is left as it is.
            lockAbove = false;
        }
    }
}
