/*
 * Rebuilds and refills the match-3 board held in grid, a column-indexed array of per-row gem names
 * that is read and written through Boo runtime slice helpers. RandomNewGrid shuffles the gems
 * already on the board until the layout passes a playability check and respawns their sprites. It
 * also records each gem's origin cell, so RandomMove can slide the gems from there to their new
 * cells over about 1.25 seconds. addNewGems fills cells marked "null" with random gems and queues
 * each gem's plane and drop height in newGemsList and newGemsListAmpl. AddBombs places queued bomb
 * gems and calls getBonusFX for the bonus counters and particle effect.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class match3 : MonoBehaviour
{
    /// <summary>
    /// Reads element index of a dynamically typed row through the Boo runtime, so row can be any
    /// indexable UnityScript value; the empty member name selects the default indexer.
    /// </summary>
    private static object CellAt(object row, object index)
    {
        return RuntimeServices.GetSlice(row, string.Empty, new object[] { index });
    }

    private static void SetCellAt(object row, object index, object value)
    {
        RuntimeServices.SetSlice(row, string.Empty, new object[] { index, value });
    }

    /// <summary>
    /// Reads the index-th blocked row of column col as a float; addNewGems treats the value 99 as
    /// an empty slot.
    /// </summary>
    private float BlockedAt(int col, int index)
    {
        return RuntimeServices.UnboxSingle(CellAt(BlockedArray[col], index));
    }
    
    public virtual void RandomNewGrid()
    {
        
        int i = 1;
        
        int j = 1;
        bool shuffled = false;
        lockDelete = true;
        
        // Snapshot of the starting layout. Each retry draws from this copy, so the set of gems
        // stays the same even though grid is overwritten on every attempt.
        Array gridCopy = new Array();
        for (i = 0; i < fieldCols; i++)
        {
            gridCopy.Push(new Array());
            for (j = 0; j < fieldRows; j++)
                SetCellAt(gridCopy[i], j, CellAt(grid[i], j));
        }
        
        do
        {
            // Cleared on each attempt, so only the origins of the accepted shuffle remain.
            OldIndGrid.Clear();
            
            // Pool of [col, row, gem] triples, one for every playable cell. Drawing with removal
            // below hands each gem to exactly one cell.
            Array availableCells = new Array();
            for (i = 0; i < fieldCols; i++)
                for (j = 0; j < fieldRows; j++)
                    if (!RuntimeServices.EqualityOperator(CellAt(grid[i], j), "unUsed") && !RuntimeServices.ToBool(CellAt(cellBlocksArray[i], j)))
                        availableCells.Push(new Array(new object[] { i, j, CellAt(gridCopy[i], j) }));
            
            for (i = 0; i < fieldCols; i++)
            {
                OldIndGrid.Push(new Array());
                for (j = 0; j < fieldRows; j++)
                    if (!RuntimeServices.EqualityOperator(CellAt(grid[i], j), "unUsed") && !RuntimeServices.ToBool(CellAt(cellBlocksArray[i], j)))
                    {
                        // Random.Range with int arguments excludes the max, so sourceIndex is a
                        // valid pool index. Both loops visit the same cells, so the pool empties
                        // exactly as the last cell is filled.
                        int sourceIndex = UnityEngine.Random.Range(0, availableCells.length);
                        // Stores the cell this gem came from, which is read back below to place
                        // its sprite at its old position.
                        SetCellAt(OldIndGrid[i], j, new Vector2(RuntimeServices.UnboxSingle(CellAt(availableCells[sourceIndex], 0)), RuntimeServices.UnboxSingle(CellAt(availableCells[sourceIndex], 1))));
                        SetCellAt(grid[i], j, CellAt(availableCells[sourceIndex], 2));
                        availableCells.RemoveAt(sourceIndex);
                    }
            }

            // Accepts only a layout with no ready-made matches and at least one possible move. In
            // chain mode the test is instead that HintPossiblesChaine leaves hintGemsList
            // non-empty.
            if (M3Chaine == false)
                shuffled = lookForMatches(0, fieldCols, 0, fieldRows).length == 0 && lookForPossibles() == true;
            else
            {
                HintPossiblesChaine();
                shuffled = hintGemsList.length != 0;
            }
        }
        while (!shuffled);
        
        for (i = 0; i < fieldCols; i++)
            for (j = 0; j < fieldRows; j++)
                if (!RuntimeServices.EqualityOperator(CellAt(grid[i], j), "unUsed") && !RuntimeServices.ToBool(CellAt(cellBlocksArray[i], j)))
                {
                    // The old sprite is destroyed because the cell now holds a different gem.
                    UnityEngine.Object.Destroy((UnityEngine.Object) CellAt(spriteArray[i], j));
                    gameSprite = (GameObject) Resources.Load("match3/" + CellAt(grid[i], j));
                    SetCellAt(spriteArray[i], j, (GameObject) UnityEngine.Object.Instantiate(gameSprite, new Vector3(((i*spacing)+offsetX), ((j*spacing)+offsetY), 500), Quaternion.Euler(90, 180, 0)));
                    Transform plane = ((GameObject) CellAt(spriteArray[i], j)).transform.Find("plane");
                    // The sprite root sits at the new cell while its plane child is moved to the
                    // origin cell. For example, a gem from (2,3) now at (5,3) shows at x =
                    // 2*spacing+offsetX, and RandomMove pulls the plane back to zero.
                    plane.transform.position = new Vector3((((Vector2) CellAt(OldIndGrid[i], j)).x*spacing)+offsetX, plane.transform.position.y, plane.transform.position.z);
                    plane.transform.position = new Vector3(plane.transform.position.x, (((Vector2) CellAt(OldIndGrid[i], j)).y*spacing)+offsetY, plane.transform.position.z);
                }
        // RandomMove measures elapsed time from rndTime. lockDelete was held true for the whole
        // shuffle.
        rndMove = true;
        rndTime = Time.timeSinceLevelLoad;
        lockDelete = false;
    }
    
    public virtual void RandomMove()
    {
        
        int i = 1;
        
        int j = 1;
        int moveCount = 0;
        
        // Mathf.Lerp clamps t to [0,1], so lerpVal falls from 1 to 0 over 1.25 s; for example, 0.5
        // s in gives t = 0.4 and lerpVal = 0.6.
        float lerpVal = Mathf.Lerp(1.0f, 0.0f, 0.8f * (Time.timeSinceLevelLoad-rndTime));
        for (i = 0; i < fieldCols; i++)
            for (j = 0; j < fieldRows; j++)
                if (!RuntimeServices.EqualityOperator(CellAt(grid[i], j), "unUsed") && !RuntimeServices.ToBool(CellAt(cellBlocksArray[i], j)))
                {
                    Transform plane = ((GameObject) CellAt(spriteArray[i], j)).transform.Find("plane");
                    // A plane with zero local x and z has arrived and is not counted.
                    if (plane.transform.localPosition.x != 0 || plane.transform.localPosition.z != 0)
                    {
                        Vector2 targetPos = new Vector2(plane.transform.localPosition.x, plane.transform.localPosition.z);
                        // The factor scales the current offset on every call, so the offset
                        // shrinks faster than lerpVal alone. Once lerpVal reaches 0 the offset
                        // becomes exactly zero.
                        plane.transform.localPosition = new Vector3(((lerpVal*targetPos.x)), plane.transform.localPosition.y, plane.transform.localPosition.z);
                        // The sine term adds a wobble of up to 3.5 units along z, damped by the
                        // same factor.
                        plane.transform.localPosition = new Vector3(plane.transform.localPosition.x, plane.transform.localPosition.y, ((lerpVal*(targetPos.y+(3.5f*Mathf.Sin(3.0f*Mathf.PI*(Time.timeSinceLevelLoad-rndTime)))))));
                        moveCount++;
                    }
                }
        // rndMove is cleared only on a call where every plane is already at rest.
        if ((moveCount == 0))
            rndMove = false;
    }
    
    public virtual void addNewGems()
    {
        
        int i = 0;
        for (i = 0; i < fieldCols; i++)
        {
            
            int startRows = 0;
            // Reset per column, so startRows is taken from that column's topmost empty cell.
            ngMaxAmplOnce = 0;
            for (int row = fieldRows - 1; row >= 0; row--)
                if (RuntimeServices.EqualityOperator(CellAt(grid[i], row), "null"))
                {
                    lockDelete = true;
                    // noClickGemsOnce stops the same column from being pushed again for its
                    // further empty cells.
                    if ((noClickGemsOnce != i))
                    {
                        noClickGems.Push(i);
                        noClickGemsOnce = i;
                    }
                    
                    // The max is exclusive, so the chosen index runs from gemsLevel to
                    // numGems+gemsLevel-1 in allGems.
                    int gemRnd = UnityEngine.Random.Range(0+gemsLevel, numGems+gemsLevel);
                    SetCellAt(grid[i], row, (string) allGems[gemRnd]);
                    gameSprite = (GameObject) Resources.Load("match3/" + CellAt(grid[i], row));
                    SetCellAt(spriteArray[i], row, (GameObject) UnityEngine.Object.Instantiate(gameSprite, new Vector3(((i*spacing)+offsetX), ((row*spacing)+offsetY), 500), Quaternion.Euler(90, 180, 0)));
                    Transform plane = ((GameObject) CellAt(spriteArray[i], row)).transform.Find("plane");
                    
                    // Drop height is counted from the column's HeightArray entry. For example, a
                    // height of 7 with row = 5 gives 3.
                    int gemHeight = RuntimeServices.UnboxInt32(HeightArray[i]) + 1 - row;
                    // The starting offset startRows is computed once per column, from the topmost empty
                    // cell. It looks up to five cells below for the first filled cell and adds one
                    // row per extra empty cell, falling back to 5.
                    if ((ngMaxAmplOnce == 0))
                    {
                        // With HeightArray 7 and row 5: a filled cell at row 4 gives 3, a first
                        // filled cell at row 3 gives 4, and no filled cell within five rows gives
                        // 5.
                        if (row - 1 >= 0 && !RuntimeServices.EqualityOperator(CellAt(grid[i], row - 1), "null"))
                            startRows = RuntimeServices.UnboxInt32(HeightArray[i]) + 1 - row;
                        else if (row - 2 >= 0 && !RuntimeServices.EqualityOperator(CellAt(grid[i], row - 2), "null"))
                            startRows = RuntimeServices.UnboxInt32(HeightArray[i]) + 1 - row + 1;
                        else if (row - 3 >= 0 && !RuntimeServices.EqualityOperator(CellAt(grid[i], row - 3), "null"))
                            startRows = RuntimeServices.UnboxInt32(HeightArray[i]) + 1 - row + 2;
                        else if (row - 4 >= 0 && !RuntimeServices.EqualityOperator(CellAt(grid[i], row - 4), "null"))
                            startRows = RuntimeServices.UnboxInt32(HeightArray[i]) + 1 - row + 3;
                        else if (row - 5 >= 0 && !RuntimeServices.EqualityOperator(CellAt(grid[i], row - 5), "null"))
                            startRows = RuntimeServices.UnboxInt32(HeightArray[i]) + 1 - row + 4;
                        else
                            startRows = 5;
                        ngMaxAmplOnce = 1;
                    }
                    
                    // Heights are capped at 5.
                    if (gemHeight > 5)
                        gemHeight = 5;
                    
                    Transform gem = ((GameObject) CellAt(spriteArray[i], row)).transform.Find("plane/gem");
                    gem.animation.Play("gem_FadeIn");
                    
                    // BlockedArray lists the blocked rows of each column, with 99 marking an empty
                    // slot. A gem below the first blocked row, or between two consecutive ones,
                    // gets height 0 and keeps its default position instead of the falling offset.
                    if ((BlockedAt(i, 0) != 99 && row < BlockedAt(i, 0)))
                        gemHeight = 0;
                    else if ((BlockedAt(i, 0) != 99 && (BlockedAt(i, 1) != 99 && (row > BlockedAt(i, 0) && row < BlockedAt(i, 1)))))
                        gemHeight = 0;
                    else if ((BlockedAt(i, 0) != 99 && (BlockedAt(i, 2) != 99 && (row > BlockedAt(i, 1) && row < BlockedAt(i, 2)))))
                        gemHeight = 0;
                    else if ((BlockedAt(i, 0) != 99 && (BlockedAt(i, 3) != 99 && (row > BlockedAt(i, 2) && row < BlockedAt(i, 3)))))
                        gemHeight = 0;
                    else if ((BlockedAt(i, 0) != 99 && (BlockedAt(i, 4) != 99 && (row > BlockedAt(i, 3) && row < BlockedAt(i, 4)))))
                        gemHeight = 0;
                    else if ((BlockedAt(i, 0) != 99 && (BlockedAt(i, 5) != 99 && (row > BlockedAt(i, 4) && row < BlockedAt(i, 5)))))
                        gemHeight = 0;
                    else if ((BlockedAt(i, 0) != 99 && (BlockedAt(i, 6) != 99 && (row > BlockedAt(i, 5) && row < BlockedAt(i, 6)))))
                        gemHeight = 0;
                    else
                    {
                        float z;
                        // Every falling gem in a column shares the same start offset, -spacing*startRows.
                        z = -spacing*startRows;
                        plane.transform.localPosition = new Vector3(plane.transform.localPosition.x, plane.transform.localPosition.y, z);
                    }
                    
                    // The two lists are appended in step, so index k of each describes the same
                    // new gem.
                    newGemsList.Push(plane);
                    newGemsListAmpl.Push(gemHeight);
                }
            
            // Only columns where startRows came out nonzero are recorded, as (column, startRows).
            if ((startRows != 0))
                newGemsMaxAmpl.Push(new Vector2(i, startRows));
        }
        
        // This is a copy, so sorting it leaves each height in newGemsListAmpl paired with its gem
        // in newGemsList.
        Array heights = new Array(new System.Collections.ArrayList(newGemsListAmpl).ToArray());
        // With no new gems, ngAmplmax keeps its previous value.
        if (heights.length > 0)
        {
            heights.Sort();
            ngAmplmax = RuntimeServices.UnboxInt32(heights[heights.length - 1]);
            if (ngAmplmax > 5)
                ngAmplmax = 5;
        }
        
        // Clears the request flag. lockDelete stays true when any gem was added.
        addNG = false;
    }
    
    public virtual void getBonusFX(int col, int row)
    {
        MoveCountAdd++;
        bonusBreakCount++;
        // The particle spawns only while the break count is below m3_menu.bonusBNeed and both
        // bonus amounts allow it; the two counters increase either way.
        if (bonusBreakCount < m3_menu.bonusBNeed && m3_menu.BonusHave >= 1.0f && m3_menu.studyBonusHave > 0.0f)
        {
            UnityEngine.Object.Instantiate(Resources.Load("particles/match3/p_bonusBFlow"), new Vector3(((col*spacing)+offsetX), ((row*spacing)+offsetY), 300), Quaternion.Euler(0, 0, 0));
        }
    }
    
    public virtual void AddBombs()
    {
        
        int i = 1;
        for (i = 0; i < BombList.length; i++)
        {
            // Each BombList entry is [column, row, gem name]. The name goes into grid and also
            // selects the prefab under match3/.
            SetCellAt(grid[RuntimeServices.UnboxInt32(CellAt(BombList[i], 0))], CellAt(BombList[i], 1), CellAt(BombList[i], 2));
            getBonusFX(RuntimeServices.UnboxInt32(CellAt(BombList[i], 0)), RuntimeServices.UnboxInt32(CellAt(BombList[i], 1)));
            string bombGem = "match3/" + CellAt(BombList[i], 2);
            GameObject bombSprite = (GameObject) Resources.Load(bombGem);
            // Bombs are placed at z 490 rather than the 500 used for ordinary gems.
            SetCellAt(spriteArray[RuntimeServices.UnboxInt32(CellAt(BombList[i], 0))], CellAt(BombList[i], 1), (GameObject) UnityEngine.Object.Instantiate(bombSprite, new Vector3((RuntimeServices.UnboxInt32(CellAt(BombList[i], 0))*spacing)+offsetX, (RuntimeServices.UnboxInt32(CellAt(BombList[i], 1))*spacing)+offsetY, 490), Quaternion.Euler(90, 180, 0)));
        }
    }
}
