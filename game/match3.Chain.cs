/*
 * Tracks a press, drag and release gesture that links same-valued, orthogonally adjacent gems into
 * a chain, then resolves the chain on release. clickGemChaine is meant to be called repeatedly. A
 * press on a usable cell starts the chain. Each later call while clickChaine is 1 extends the
 * chain onto a neighbouring gem or shortens it when the pointer steps back. Release restores the
 * gems' look and, for three or more gems, spends a move, grants counters and bombs by length, and
 * calls findAndRemoveMatches. The chain lives in three parallel lists kept in chain order:
 * chaineList[0] holds the grid values, chaineListInd[0] the cell coordinates and chaineListAnim
 * the "plane" transforms; animRndChaine runs at the end of every call to wobble those transforms.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class match3 : MonoBehaviour
{
    /// <summary>
    /// Reads the pointer position from ray2.origin, which this method never sets, and applies the
    /// same cell formula at press time and during the drag.
    /// </summary>
    public virtual void clickGemChaine()
    {
        int cellx;

        int celly;

        Transform bgGemChaine = null;
        string gemColorChaine;
        // The press only starts a chain; it does not clear the lists, which are cleared on release
        // instead.
        if (Input.GetMouseButtonDown(0))
        {
            // With offsetX 0 and spacing 1, x = 2.3 gives ceil(1.8) = 2 and x = 2.5 gives
            // ceil(2.0) = 2, so cell n covers (n−0.5, n+0.5] spacings around offsetX + n·spacing;
            // points left of or below the field give negative indices.
            cellx = (int)Mathf.Ceil((ray2.origin.x - offsetX - 0.5f * spacing) / spacing);
            celly = (int)Mathf.Ceil((ray2.origin.y - offsetY - 0.5f * spacing) / spacing);
            // The bounds check keeps every later index into grid, spriteArray and cellBlocksArray
            // in range.
            if (((cellx >= 0 && cellx < fieldCols) && celly >= 0) && celly < fieldRows)
            {
                // A cell is usable unless addMode is on and it lies inside the inclusive rectangle
                // fieldLockedCmin..fieldLockedCmax by fieldLockedRmin..fieldLockedRmax, or its
                // grid value equals "unUsed", or it has no sprite, or cellBlocksArray marks it;
                // with addMode off the locked rectangle is ignored.
                if (!(((cellx > fieldLockedCmin - 1 && cellx < fieldLockedCmax + 1) && celly > fieldLockedRmin - 1) && celly < fieldLockedRmax + 1 && addMode)
                    && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[cellx], string.Empty, new object[] { celly }), "unUsed")
                    && RuntimeServices.ToBool(RuntimeServices.GetSlice(spriteArray[cellx], string.Empty, new object[] { celly }))
                    && !RuntimeServices.ToBool(RuntimeServices.GetSlice(cellBlocksArray[cellx], string.Empty, new object[] { celly })))
                {
                    // Setting clickChaine here also enables the drag block later in this same
                    // call, but the cell equals lastGemChaine there, so that first pass adds
                    // nothing.
                    clickChaine = 1;
                    lastGemChaine = new Vector2(cellx, celly);
                    gemColorChaine = (string)RuntimeServices.Coerce(RuntimeServices.GetSlice(grid[cellx], string.Empty, new object[] { celly }), typeof(string));
                    // Each press pushes one inner array, and all later code reads only element
                    // [0], which is why the lists must be empty before the press.
                    chaineList.Push(new UnityScript.Lang.Array(gemColorChaine));
                    chaineListInd.Push(new UnityScript.Lang.Array(new object[]
                    {
                        lastGemChaine
                    }));
                    // The "plane/gem" child gets the tint, with selectIntensity in RGB and alpha
                    // 1, while its "plane" parent is the transform the wobble moves; both are
                    // found by path on the sprite's transform.
                    bgGemChaine = (Transform)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[cellx], string.Empty, new object[] { celly }), "transform"), "Find", new object[] { "plane/gem" }, typeof(MonoBehaviour)), typeof(Transform));
                    bgGemChaine.renderer.material.SetVector("_Color", new Vector4(selectIntensity, selectIntensity, selectIntensity, 1f));
                    bgGemChaine = (Transform)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[cellx], string.Empty, new object[] { celly }), "transform"), "Find", new object[] { "plane" }, typeof(MonoBehaviour)), typeof(Transform));
                    // chaineListAnim stays flat, one entry per chain gem at the same index as in
                    // chaineListInd[0].
                    chaineListAnim.Push(bgGemChaine);
                }
            }
        }

        int stepX;
        int stepY;
        int timesInChain;
        int index = 0;
        int particleSpawnPosx;
        int particleSpawnPosy;
        object chaineAnimItem;
        object chaineAnimTransform;
        object chaineAnimPosition;
        // Runs on every call while the button is held, including the press call itself.
        if (clickChaine == 1)
        {
            // Every drag call sets hintDelete and restarts hintlastTime from the level clock.
            hintDelete = true;
            hintlastTime = Time.timeSinceLevelLoad;
            cellx = (int)Mathf.Ceil((ray2.origin.x - offsetX - 0.5f * spacing) / spacing);
            celly = (int)Mathf.Ceil((ray2.origin.y - offsetY - 0.5f * spacing) / spacing);
            if (((cellx >= 0 && cellx < fieldCols) && celly >= 0) && celly < fieldRows)
            {
                // The same usability test as at press time, so the chain can never enter a locked,
                // unused, empty or blocked cell.
                if (!(((cellx > fieldLockedCmin - 1 && cellx < fieldLockedCmax + 1) && celly > fieldLockedRmin - 1) && celly < fieldLockedRmax + 1 && addMode)
                    && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[cellx], string.Empty, new object[] { celly }), "unUsed")
                    && RuntimeServices.ToBool(RuntimeServices.GetSlice(spriteArray[cellx], string.Empty, new object[] { celly }))
                    && !RuntimeServices.ToBool(RuntimeServices.GetSlice(cellBlocksArray[cellx], string.Empty, new object[] { celly })))
                {
                    // Steps are measured from the chain's tail, not from the pointer's previous
                    // position.
                    stepX = (int)(cellx - lastGemChaine.x);
                    stepY = (int)(celly - lastGemChaine.y);
                    // Staying on the tail cell does nothing, so holding still across many calls is
                    // harmless.
                    if (cellx != lastGemChaine.x || celly != lastGemChaine.y)
                    {
                        // Only a move of exactly one cell along a row or column onto a cell whose
                        // grid value equals the tail's counts. From tail (2,3), pointer (3,4)
                        // gives steps 1 and 1 and is ignored, as are jumps of two cells within one
                        // call.
                        if ((Mathf.Abs((float)stepX) == 1 && Mathf.Abs((float)stepY) == 0 || Mathf.Abs((float)stepX) == 0 && Mathf.Abs((float)stepY) == 1) && RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(grid[(int)lastGemChaine.x], string.Empty, new object[] { lastGemChaine.y }), RuntimeServices.GetSlice(grid[cellx], string.Empty, new object[] { celly })))
                        {
                            timesInChain = 0;
                            index = 0;
                            // Counts how many times the entered cell already appears in the chain.
                            // timesInChain stays 0 only for a cell not yet in it, so no cell can be
                            // added twice.
                            for (; RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", index, UnityRuntimeServices.GetProperty(chaineListInd[0], "length"))); index++)
                            {
                                if (RuntimeServices.EqualityOperator(cellx, UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(chaineListInd[0], string.Empty, new object[] { index }), "x")) && RuntimeServices.EqualityOperator(celly, UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(chaineListInd[0], string.Empty, new object[] { index }), "y")))
                                {
                                    timesInChain++;
                                }
                            }
                            // An unvisited cell is appended to all three lists, which keeps them
                            // the same length; a visited cell other than the one before the tail
                            // changes nothing.
                            if (timesInChain == 0)
                            {
                                lastGemChaine = new Vector2(cellx, celly);
                                UnityRuntimeServices.Invoke(chaineList[0], "Push", new object[] { RuntimeServices.GetSlice(grid[cellx], string.Empty, new object[] { celly }) }, typeof(MonoBehaviour));
                                UnityRuntimeServices.Invoke(chaineListInd[0], "Push", new object[] { lastGemChaine }, typeof(MonoBehaviour));
                                bgGemChaine = (Transform)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[cellx], string.Empty, new object[] { celly }), "transform"), "Find", new object[] { "plane/gem" }, typeof(MonoBehaviour)), typeof(Transform));
                                bgGemChaine.renderer.material.SetVector("_Color", new Vector4(selectIntensity, selectIntensity, selectIntensity, 1f));
                                bgGemChaine = (Transform)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[cellx], string.Empty, new object[] { celly }), "transform"), "Find", new object[] { "plane" }, typeof(MonoBehaviour)), typeof(Transform));
                                chaineListAnim.Push(bgGemChaine);
                            }
                            else if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityRuntimeServices.GetProperty(chaineList[0], "length"), 1))
                                && RuntimeServices.EqualityOperator(cellx, UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(chaineListInd[0], string.Empty, new object[] { RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(chaineListInd[0], "length"), 2) }), "x"))
                                && RuntimeServices.EqualityOperator(celly, UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(chaineListInd[0], string.Empty, new object[] { RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(chaineListInd[0], "length"), 2) }), "y")))
                            {
                                // Only a step back onto the gem before the tail shortens the
                                // chain, so the entered cell is then the new last gem.
                                // The tint is cleared on the tail gem before its index is removed,
                                // because the index is needed to find the sprite.
                                bgGemChaine = (Transform)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(chaineListInd[0], string.Empty, new object[] { RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(chaineListInd[0], "length"), 1) }), "x"))], string.Empty, new object[] { UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(chaineListInd[0], string.Empty, new object[] { RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(chaineListInd[0], "length"), 1) }), "y") }), "transform"), "Find", new object[] { "plane/gem" }, typeof(MonoBehaviour)), typeof(Transform));
                                // The tail gem goes back to white (1,1,1,1), the same colour
                                // release applies.
                                bgGemChaine.renderer.material.SetVector("_Color", new Vector4(1f, 1f, 1f, 1f));
                                // Removing the tail from both chaineList[0] and chaineListInd[0]
                                // keeps them parallel; the matching chaineListAnim entry is
                                // removed only after its offsets are zeroed.
                                UnityRuntimeServices.Invoke(chaineList[0], "RemoveAt", new object[] { RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(chaineList[0], "length"), 1) }, typeof(MonoBehaviour));
                                UnityRuntimeServices.Invoke(chaineListInd[0], "RemoveAt", new object[] { RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(chaineListInd[0], "length"), 1) }, typeof(MonoBehaviour));
                                // After the pop, the entered cell is the tail, so lastGemChaine
                                // matches chaineListInd[0]'s last element again.
                                lastGemChaine = new Vector2(cellx, celly);
                                // The dropped gem's plane is put back at local x 0 so it does not
                                // keep its last wobble offset once it leaves chaineListAnim.
                                chaineAnimItem = chaineListAnim[chaineListAnim.length - 1];
                                chaineAnimTransform = UnityRuntimeServices.GetProperty(chaineAnimItem, "transform");
                                chaineAnimPosition = UnityRuntimeServices.GetProperty(chaineAnimTransform, "localPosition");
                                RuntimeServices.SetProperty(chaineAnimPosition, "x", 0);
                                // localPosition is a Vector3 value, so the edited copy must be
                                // written back through the transform into the item; without this
                                // step the change would be lost.
                                UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]
                                {
                                    new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(chaineAnimTransform, "localPosition", chaineAnimPosition),
                                    new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(chaineAnimItem, "transform", chaineAnimTransform)
                                });
                                // localPosition is read again so that the x just written is kept
                                // while z is zeroed.
                                chaineAnimItem = chaineListAnim[chaineListAnim.length - 1];
                                chaineAnimTransform = UnityRuntimeServices.GetProperty(chaineAnimItem, "transform");
                                chaineAnimPosition = UnityRuntimeServices.GetProperty(chaineAnimTransform, "localPosition");
                                RuntimeServices.SetProperty(chaineAnimPosition, "z", 0);
                                UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]
                                {
                                    new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(chaineAnimTransform, "localPosition", chaineAnimPosition),
                                    new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(chaineAnimItem, "transform", chaineAnimTransform)
                                });
                                ((System.Collections.CollectionBase)chaineListAnim).RemoveAt(chaineListAnim.length - 1);
                            }
                        }
                    }
                }
            }
        }

        // Release is handled after the drag block, so a chain extended in this same call is
        // included.
        if (Input.GetMouseButtonUp(0))
        {
            clickChaine = 0;
            // A non-empty chaineList means a press started a chain. The loop walks chaineList[0]
            // but reads chaineListInd[0] and chaineListAnim at the same index, relying on the
            // three having equal length.
            if (chaineList.length > 0)
            {
                index = 0;
                for (; RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", index, UnityRuntimeServices.GetProperty(chaineList[0], "length"))); index++)
                {
                    // Every chain gem is set back to white whether or not the chain scores.
                    bgGemChaine = (Transform)RuntimeServices.Coerce(UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(spriteArray[RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(chaineListInd[0], string.Empty, new object[] { index }), "x"))], string.Empty, new object[] { UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(chaineListInd[0], string.Empty, new object[] { index }), "y") }), "transform"), "Find", new object[] { "plane/gem" }, typeof(MonoBehaviour)), typeof(Transform));
                    bgGemChaine.renderer.material.SetVector("_Color", new Vector4(1f, 1f, 1f, 1f));
                    // Each plane is returned to local x and z 0, undoing animRndChaine's offsets.
                    chaineAnimItem = chaineListAnim[index];
                    chaineAnimTransform = UnityRuntimeServices.GetProperty(chaineAnimItem, "transform");
                    chaineAnimPosition = UnityRuntimeServices.GetProperty(chaineAnimTransform, "localPosition");
                    RuntimeServices.SetProperty(chaineAnimPosition, "x", 0);
                    UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(chaineAnimTransform, "localPosition", chaineAnimPosition),
                        new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(chaineAnimItem, "transform", chaineAnimTransform)
                    });
                    chaineAnimItem = chaineListAnim[index];
                    chaineAnimTransform = UnityRuntimeServices.GetProperty(chaineAnimItem, "transform");
                    chaineAnimPosition = UnityRuntimeServices.GetProperty(chaineAnimTransform, "localPosition");
                    RuntimeServices.SetProperty(chaineAnimPosition, "z", 0);
                    UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]
                    {
                        new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(chaineAnimTransform, "localPosition", chaineAnimPosition),
                        new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(chaineAnimItem, "transform", chaineAnimTransform)
                    });
                }
                // Only chains of three or more gems are resolved; one or two gems just lose their
                // highlight.
                if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityRuntimeServices.GetProperty(chaineList[0], "length"), 2)))
                {
                    // One move is spent per resolved chain, whatever its length.
                    MoveCount--;
                    unFortGemMode++;
                    // The spawn point is the tail gem's cell centre, cell·spacing + offset, the
                    // inverse of the formula at press time; tail x 4, spacing 1.5 and offsetX −3
                    // give 3. The result is stored as an int.
                    particleSpawnPosx = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(chaineListInd[0], string.Empty, new object[] { RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(chaineListInd[0], "length"), 1) }), "x"), spacing), offsetX));
                    particleSpawnPosy = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(chaineListInd[0], string.Empty, new object[] { RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(chaineListInd[0], "length"), 1) }), "y"), spacing), offsetY));
                    // By length: 3 or 4 gems give only the move and counter; 5 gives the freeze
                    // and break counters, sound 1 and Bomb01; 6 adds bonusSwapCount; 7 or more
                    // also gets sound 2 and Bomb02 but no Bomb01.
                    if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityRuntimeServices.GetProperty(chaineList[0], "length"), 4)))
                    {
                        // For chains of 7 or more this value is overwritten with 2 further down.
                        music_sounds_match3.numSoundM3b = 1;
                        bonusFreezeCount++;
                        bonusBreakCount++;
                        // An extra move is granted only when MoveCountMode or addModeBright is
                        // set; delayMovesView is reset to 0 alongside it.
                        if (MoveCountMode || addModeBright)
                        {
                            MoveCountAdd++;
                            m3_timeLine.delayMovesView = 0;
                            createSmth("particles/match3/p_bonusMFlow", particleSpawnPosx, particleSpawnPosy, 300);
                        }
                        // bonusBreakCount has already been incremented; this only decides whether
                        // the flow particle shows, which needs the count still below
                        // m3_menu.bonusBNeed, at least one bonus and studyBonusHave above 0.
                        if (bonusBreakCount < m3_menu.bonusBNeed && m3_menu.BonusHave >= 1 && m3_menu.studyBonusHave > 0)
                            createSmth("particles/match3/p_bonusBFlow", particleSpawnPosx, particleSpawnPosy, 300);
                        // The upper bound keeps Bomb01 to chains of 5 or 6, leaving longer chains
                        // to Bomb02.
                        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", UnityRuntimeServices.GetProperty(chaineList[0], "length"), 7)))
                        {
                            createSmth("particles/match3/p_bomb01", particleSpawnPosx, particleSpawnPosy, 300);
                            // Bomb01 is centred on the tail gem's cell coordinates.
                            Bomb01(RuntimeServices.UnboxUInt32(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(chaineListInd[0], string.Empty, new object[] { RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(chaineListInd[0], "length"), 1) }), "x")), RuntimeServices.UnboxUInt32(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(chaineListInd[0], string.Empty, new object[] { RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(chaineListInd[0], "length"), 1) }), "y")));
                        }
                    }
                    // Chains of 6 or more raise bonusSwapCount; its particle needs the count below
                    // m3_menu.bonusSNeed, at least two bonuses and studyBonusHave above 1.
                    if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityRuntimeServices.GetProperty(chaineList[0], "length"), 5)))
                    {
                        bonusSwapCount++;
                        if (bonusSwapCount < m3_menu.bonusSNeed && m3_menu.BonusHave >= 2 && m3_menu.studyBonusHave > 1)
                            createSmth("particles/match3/p_bonusSFlow", particleSpawnPosx, particleSpawnPosy, 300);
                    }
                    if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityRuntimeServices.GetProperty(chaineList[0], "length"), 6)))
                    {
                        music_sounds_match3.numSoundM3b = 2;
                        createSmth("particles/match3/p_bomb02", particleSpawnPosx, particleSpawnPosy, 300);
                        // Bomb02 gets the tail gem's coordinates plus fieldCols + 1 for both of
                        // its last two arguments.
                        Bomb02(RuntimeServices.UnboxUInt32(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(chaineListInd[0], string.Empty, new object[] { RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(chaineListInd[0], "length"), 1) }), "x")), RuntimeServices.UnboxUInt32(UnityRuntimeServices.GetProperty(RuntimeServices.GetSlice(chaineListInd[0], string.Empty, new object[] { RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(chaineListInd[0], "length"), 1) }), "y")), (uint)(fieldCols + 1), (uint)(fieldCols + 1));
                    }
                    // findAndRemoveMatches runs after the bombs and counters, and only for
                    // resolved chains; the three lists are cleared below on every release so the
                    // next press starts at index 0.
                    findAndRemoveMatches();
                }
            }
            ((System.Collections.CollectionBase)chaineList).Clear();
            ((System.Collections.CollectionBase)chaineListInd).Clear();
            ((System.Collections.CollectionBase)chaineListAnim).Clear();
        }
        // Called on every call, held button or not; with empty lists it does nothing.
        animRndChaine();
    }

    /// <summary>
    /// Moves each chain plane in local x and z while the chain has three or more gems, using
    /// time-based sine and cosine products.
    /// </summary>
    public virtual void animRndChaine()
    {
        float wobbleX;
        float wobbleZ;
        object chaineAnimItem;
        object chaineAnimTransform;
        object chaineAnimPosition;
        // With two or fewer entries no position is written, so those planes stay where they were
        // last set.
        if (chaineListAnim.length > 2)
        {
            float chaineAnimAmpl;
            chaineAnimAmpl = default(float);

            // The amplitude grows with chain length: 3 or 4 entries give 1.1, 5 to 7 give 1.4, and
            // 8 or more give 1.6.
            if (chaineListAnim.length <= 4)
            {
                chaineAnimAmpl = 1.1f;
            }
            else
            {
                if (chaineListAnim.length > 4 && chaineListAnim.length <= 7)
                {
                    chaineAnimAmpl = 1.4f;
                }
                else
                {
                    if (chaineListAnim.length > 7)
                    {
                        chaineAnimAmpl = 1.6f;
                    }
                }
            }
            // The index i both selects the plane and sets its phase, so planes follow chain order.
            for (int i = 0; i < chaineListAnim.length; i++)
            {
                // A sine times a cosine keeps |wobbleX| at or below the amplitude. Each index adds
                // 0.3π to the sine's phase, so neighbours move out of step; planes 0 and 1 differ
                // by 54°. Time.timeSinceLevelLoad ties the motion to time rather than to call
                // count.
                wobbleX = chaineAnimAmpl * Mathf.Sin(21.99115f * Time.timeSinceLevelLoad + i * Mathf.PI * 0.3f) * Mathf.Cos(34.55752f * Time.timeSinceLevelLoad);
                chaineAnimItem = chaineListAnim[i];
                chaineAnimTransform = UnityRuntimeServices.GetProperty(chaineAnimItem, "transform");
                chaineAnimPosition = UnityRuntimeServices.GetProperty(chaineAnimTransform, "localPosition");
                RuntimeServices.SetProperty(chaineAnimPosition, "x", wobbleX);
                UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]
                {
                    new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(chaineAnimTransform, "localPosition", chaineAnimPosition),
                    new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(chaineAnimItem, "transform", chaineAnimTransform)
                });
                // z uses different fixed frequencies from x, so the two axes do not move in
                // lockstep; y is never touched.
                wobbleZ = chaineAnimAmpl * Mathf.Sin(12.566371f * Time.timeSinceLevelLoad + i * Mathf.PI * 0.3f) * Mathf.Cos(47.12389f * Time.timeSinceLevelLoad);
                chaineAnimItem = chaineListAnim[i];
                chaineAnimTransform = UnityRuntimeServices.GetProperty(chaineAnimItem, "transform");
                chaineAnimPosition = UnityRuntimeServices.GetProperty(chaineAnimTransform, "localPosition");
                RuntimeServices.SetProperty(chaineAnimPosition, "z", wobbleZ);
                UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[]
                {
                    new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(chaineAnimTransform, "localPosition", chaineAnimPosition),
                    new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(chaineAnimItem, "transform", chaineAnimTransform)
                });
            }
        }
    }
}
