/*
 * Sets up the board for the level index held in the save data when the component starts. Start
 * reads that index from saveGame.PlayerOptions and runs one branch per index from 0 to 15. Each
 * branch writes the shared match3 layout fields (offsets, column and row counts) and builds a grid
 * of cell-type strings into the static currentLevelcell. It also spawns that level's decor prefab
 * through createSmth and, from index 2 up, lists four bomb points in addBombPos. After the branch,
 * the time limit is raised by a save option and by the level index. All results land in public
 * static fields, so any script reading them sees the values from the latest Start.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;

/// <summary>
/// Component whose Start fills the static level description. The twelve col00–col11 instance fields
/// are scratch column patterns: each branch overwrites the ones it needs, then gathers them into
/// currentLevelcell.
/// </summary>
[System.Serializable] public class levels : MonoBehaviour {
/// <summary>
/// Zero-based level index read at the top of Start; the branch comments count levels from 1, so
/// index 0 is their level 1. A value outside 0–15 matches no branch.
/// </summary>
[System.NonSerialized] public static int Level;
/// <summary>
/// Time limit for the current level. It is a per-branch base (350 for index 0, 420 for index 1, 500
/// for the rest), plus 200 when save option 16 equals 3, plus 50 when the index is above 7.
/// </summary>
[System.NonSerialized] public static float LevelTime;
/// <summary>
/// Bomb coordinates as Vector2 entries, four per level. Only the branches for indices 2 to 15
/// assign it.
/// </summary>
[System.NonSerialized] public static UnityScript.Lang.Array addBombPos;
/// <summary>
/// Column patterns of 14 strings each, drawn from "blocked", "empty", "cell", "cell1", "cell2" and
/// "cell3". Most branches set only col00–col06 and reuse them in reverse order.
/// </summary>
public UnityScript.Lang.Array col00;
public UnityScript.Lang.Array col01;
public UnityScript.Lang.Array col02;
public UnityScript.Lang.Array col03;
public UnityScript.Lang.Array col04;
public UnityScript.Lang.Array col05;
public UnityScript.Lang.Array col06;
/// <summary>
/// col07 to col11 are assigned only by the index 12 branch, the one layout whose fourteen columns
/// all differ.
/// </summary>
public UnityScript.Lang.Array col07;
public UnityScript.Lang.Array col08;
public UnityScript.Lang.Array col09;
public UnityScript.Lang.Array col10;
public UnityScript.Lang.Array col11;
/// <summary>
/// Level grid as an array of column arrays. Its outer length equals match3.fieldCols in every
/// branch (14, or 12 for index 1). Each inner array has 14 strings even where fieldRows is 8, 10 or
/// 12.
/// </summary>
[System.NonSerialized] public static UnityScript.Lang.Array currentLevelcell;

/// <summary>
/// Runs once when the component starts. The level index is read first because every branch tests
/// it. It is element 1 of PlayerOptions[8], fetched through the runtime's dynamic slice helper and
/// unboxed to int. At most one branch runs, and the two time adjustments at the end run whatever
/// the index.
/// </summary>
public virtual void Start() {
    // Let's get level number  from saveGame script
    levels.Level = RuntimeServices.UnboxInt32(RuntimeServices.GetSlice(saveGame.PlayerOptions[8], String.Empty, new object[]{1}));

    // Description of level 1 (empty_empty)
    if (levels.Level == 0)
    {    
        // Index 0 is the only layout with a 350 base time and the only one with 8 rows. Its
        // offsetY is 0 − 4 × 46 = −184, where most layouts use −280.
        levels.LevelTime = 350;

        // 0 − 40 × 7 = −280. Both offsets must be set before createSmth at the end of this branch,
        // because the decor position is computed from them.
        match3.offsetX = 0 - 40 * 7;
        match3.offsetY = 0 - 4 * 46;    
        // The 14 columns match the 14 entries listed in currentLevelcell below. fieldRows is 8,
        // yet each column array still carries 14 strings.
        match3.fieldCols = 14;
        match3.fieldRows = 8;

        // Only col00 to col06 are built for this layout. Columns 3–6 hold "cell" at positions 1–5,
        // giving 5 × 4 = 20 per half, or 40 once mirrored.
        col00 = new UnityScript.Lang.Array(new object[]{"blocked", "empty", "empty", "empty", "empty", "empty", "empty", "blocked", "empty", "empty", "empty", "empty", "empty", "empty"});
        col01 = new UnityScript.Lang.Array(new object[]{"empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty"});
        col02 = new UnityScript.Lang.Array(new object[]{"empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty"});
        col03 = new UnityScript.Lang.Array(new object[]{"empty", "cell", "cell", "cell", "cell", "cell", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty"});
        col04 = new UnityScript.Lang.Array(new object[]{"empty", "cell", "cell", "cell", "cell", "cell", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty"});
        col05 = new UnityScript.Lang.Array(new object[]{"empty", "cell", "cell", "cell", "cell", "cell", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty"});
        col06 = new UnityScript.Lang.Array(new object[]{"empty", "cell", "cell", "cell", "cell", "cell", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty"});
        
        // Listed as col00…col06 and then col06…col00, so column i and column 13 − i get the same
        // pattern. For example, positions 6 and 7 both take col06, and positions 0 and 13 both
        // take col00.
        levels.currentLevelcell = new UnityScript.Lang.Array(new object[]{col00, col01, col02, col03, col04, col05, col06, col06, col05, col04, col03, col02, col01, col00});
        
        // Decor sits at the field offsets, each reduced by half of match3.spacing, at z = 620.
        // Every branch uses this same rule.
        createSmth("match3/decor/Level_decor_00", match3.offsetX - match3.spacing / 2, match3.offsetY - match3.spacing / 2, 620);
    }
    
    // Description of level 2 (empty_square)
    else if (levels.Level == 1)
    {
        // Index 1 is the only 12 × 12 field, with a 420 base time.
        levels.LevelTime = 420;

        // offsetX is −232 here; offsetY keeps −40 × 7 = −280.
        match3.offsetX = 0 - 232;
        match3.offsetY = 0 - 40 * 7;    
        match3.fieldCols = 12;
        match3.fieldRows = 12;
        
        // Six patterns, col00–col05, serve this 12-column grid; col06 is not assigned in this
        // branch. col00 has "blocked" at positions 0, 10 and 11.
        col00 = new UnityScript.Lang.Array(new object[]{"blocked", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "blocked", "blocked", "empty", "empty"});
        col01 = new UnityScript.Lang.Array(new object[]{"blocked", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty"});
        col02 = new UnityScript.Lang.Array(new object[]{"empty", "empty", "cell", "empty", "cell", "empty", "cell", "empty", "cell", "empty", "empty", "empty", "empty", "empty"});
        col03 = new UnityScript.Lang.Array(new object[]{"empty", "empty", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "empty", "empty", "empty", "empty"});
        col04 = new UnityScript.Lang.Array(new object[]{"empty", "empty", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "empty", "empty", "empty", "empty"});
        col05 = new UnityScript.Lang.Array(new object[]{"empty", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "empty", "empty", "empty", "empty"});
        
        // Twelve entries mirror col00–col05, so column i and column 11 − i share a pattern;
        // positions 5 and 6 both take col05.
        levels.currentLevelcell = new UnityScript.Lang.Array(new object[]{col00, col01, col02, col03, col04, col05, col05, col04, col03, col02, col01, col00});
        // Decor placement follows the same rule as index 0, now computed from the (−232, −280)
        // offsets just set.
        createSmth("match3/decor/Level_decor_01", match3.offsetX - match3.spacing / 2,match3.offsetY - match3.spacing / 2, 620);
    }
    
    // Description of level 3
    else if (levels.Level == 2)
    {
        // From index 2 on, the base time is 500. Apart from index 3, the field is 14 × 12 at
        // offsets (−280, −280).
        levels.LevelTime = 500;

        match3.offsetX = 0 - 40 * 7;
        match3.offsetY = 0 - 40 * 7;    
        match3.fieldCols = 14;
        match3.fieldRows = 12;
        
        // "blocked" appears in col00 at positions 0, 3 and 11, and mirroring repeats it in column
        // 13.
        col00 = new UnityScript.Lang.Array(new object[]{"blocked", "empty", "empty", "blocked", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "blocked", "empty", "empty"});
        col01 = new UnityScript.Lang.Array(new object[]{"empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty"});
        col02 = new UnityScript.Lang.Array(new object[]{"empty", "empty", "empty", "empty", "cell", "cell", "empty", "empty", "cell", "empty", "empty", "empty", "empty", "empty"});
        col03 = new UnityScript.Lang.Array(new object[]{"empty", "empty", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "empty", "empty", "empty", "empty"});
        col04 = new UnityScript.Lang.Array(new object[]{"cell", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "empty", "empty", "empty"});
        col05 = new UnityScript.Lang.Array(new object[]{"empty", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "empty", "empty", "empty"});
        col06 = new UnityScript.Lang.Array(new object[]{"empty", "empty", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "empty", "empty", "empty"});
        
        levels.currentLevelcell = new UnityScript.Lang.Array(new object[]{col00, col01, col02, col03, col04, col05, col06, col06, col05, col04, col03, col02, col01, col00});
        
        createSmth("match3/decor/Level_decor_02", match3.offsetX - match3.spacing / 2, match3.offsetY - match3.spacing / 2, 620);
    
        // Four bomb points placed as mirror pairs, like the columns. In the first components 2 +
        // 11 = 13 = fieldCols − 1, and in the second components 2 + 9 = 11 = fieldRows − 1.
        levels.addBombPos = new UnityScript.Lang.Array(new object[]{new Vector2(2, 2), new Vector2(2, 9), new Vector2(11, 2), new Vector2(11, 9)});
    }
    
    // Description of level 4
    else if (levels.Level == 3)
    {
        // Index 3 has 10 rows and offsetY −232, where its neighbours use 12 rows and −280.
        levels.LevelTime = 500;

        match3.offsetX = 0 - 40 * 7;
        match3.offsetY = 0 - 232;    
        match3.fieldCols = 14;
        match3.fieldRows = 10;
        
        // col00 starts with three "blocked" entries and col06 starts with one. Mirroring places
        // the same entries in columns 13 and 7.
        col00 = new UnityScript.Lang.Array(new object[]{"blocked", "blocked", "blocked", "empty", "empty", "empty", "empty", "empty", "empty", "blocked", "empty", "empty", "empty", "empty"});
        col01 = new UnityScript.Lang.Array(new object[]{"empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty"});
        col02 = new UnityScript.Lang.Array(new object[]{"cell", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "empty", "empty", "empty", "empty", "empty"});
        col03 = new UnityScript.Lang.Array(new object[]{"cell", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "empty", "empty", "empty", "empty", "empty"});
        col04 = new UnityScript.Lang.Array(new object[]{"empty", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "empty", "empty", "empty", "empty", "empty"});
        col05 = new UnityScript.Lang.Array(new object[]{"empty", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "empty", "empty", "empty", "empty"});
        col06 = new UnityScript.Lang.Array(new object[]{"blocked", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "empty", "empty", "empty", "empty"});
        
        levels.currentLevelcell = new UnityScript.Lang.Array(new object[]{col00, col01, col02, col03, col04, col05, col06, col06, col05, col04, col03, col02, col01, col00});
        
        createSmth("match3/decor/Level_decor_03", match3.offsetX - match3.spacing / 2, match3.offsetY - match3.spacing / 2, 620);
        
        // With only 10 rows, the second components 2 and 7 sum to 9 = fieldRows − 1, so the points
        // still pair up across the field.
        levels.addBombPos = new UnityScript.Lang.Array(new object[]{new Vector2(2, 2), new Vector2(2, 7), new Vector2(11, 2), new Vector2(11, 7)});
    }
    
    // Description of level 5
    else if (levels.Level == 4)
    {
        // Index 4 is the first layout that uses "cell3", filling the inner block of columns 3–6
        // and their mirrors.
        levels.LevelTime = 500;

        match3.offsetX = 0 - 40 * 7;
        match3.offsetY = 0 - 40 * 7;    
        match3.fieldCols = 14;
        match3.fieldRows = 12;
        
        col00 = new UnityScript.Lang.Array(new object[]{"blocked", "blocked", "blocked", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "blocked", "blocked", "empty", "empty"});
        col01 = new UnityScript.Lang.Array(new object[]{"blocked", "empty", "empty", "empty", "cell", "empty", "cell", "empty", "cell", "empty", "empty", "blocked", "empty", "empty"});
        col02 = new UnityScript.Lang.Array(new object[]{"empty", "empty", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "empty", "empty", "empty", "empty"});
        // col03 has "blocked" inside its "cell3" run at position 7, and col04 has it at positions
        // 6–7. Mirroring repeats them in columns 10 and 9.
        col03 = new UnityScript.Lang.Array(new object[]{"cell", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "blocked", "cell3", "cell", "empty", "empty", "empty", "empty"});
        col04 = new UnityScript.Lang.Array(new object[]{"cell", "cell3", "cell3", "cell3", "cell3", "cell3", "blocked", "blocked", "cell3", "cell", "empty", "empty", "empty", "empty"});
        col05 = new UnityScript.Lang.Array(new object[]{"cell", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell", "cell", "empty", "empty", "empty"});
        col06 = new UnityScript.Lang.Array(new object[]{"cell", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell", "empty", "empty", "empty"});
        
        levels.currentLevelcell = new UnityScript.Lang.Array(new object[]{col00, col01, col02, col03, col04, col05, col06, col06, col05, col04, col03, col02, col01, col00});
        
        createSmth("match3/decor/Level_decor_04", match3.offsetX - match3.spacing / 2, match3.offsetY - match3.spacing / 2, 620);
        
        levels.addBombPos = new UnityScript.Lang.Array(new object[]{new Vector2(2, 2), new Vector2(2, 9), new Vector2(11, 2), new Vector2(11, 9)});
    }
    
    // Description of level 6
    else if (levels.Level == 5)
    {
        // Index 5 keeps the standard 500 time, 14 × 12 size, (−280, −280) offsets and (2, 2)/(2,
        // 9)/(11, 2)/(11, 9) bomb points; only its patterns and decor differ.
        levels.LevelTime = 500;

        match3.offsetX = 0 - 40 * 7;
        match3.offsetY = 0 - 40 * 7;    
        match3.fieldCols = 14;
        match3.fieldRows = 12;
        
        // col00 has "blocked" at positions 4–7, and col05 and col06 have it at 0 and 11. Once
        // mirrored, blocked entries occur in columns 0, 5, 6, 7, 8 and 13.
        col00 = new UnityScript.Lang.Array(new object[]{"empty", "empty", "empty", "empty", "blocked", "blocked", "blocked", "blocked", "empty", "empty", "empty", "empty", "empty", "empty"});
        col01 = new UnityScript.Lang.Array(new object[]{"empty", "cell", "cell", "empty", "empty", "empty", "empty", "empty", "empty", "cell", "cell", "empty", "empty", "empty"});
        col02 = new UnityScript.Lang.Array(new object[]{"empty", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "empty", "empty", "empty"});
        // "cell3" spans positions 2–8 of col03–col06. Mirrored, that covers columns 3–10: 7 × 8 =
        // 56 entries.
        col03 = new UnityScript.Lang.Array(new object[]{"empty", "cell", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell", "empty", "empty", "empty", "empty"});
        col04 = new UnityScript.Lang.Array(new object[]{"empty", "cell", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell", "empty", "empty", "empty", "empty"});
        col05 = new UnityScript.Lang.Array(new object[]{"blocked", "cell", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell", "empty", "blocked", "empty", "empty"});
        col06 = new UnityScript.Lang.Array(new object[]{"blocked", "cell", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell", "empty", "blocked", "empty", "empty"});
        
        levels.currentLevelcell = new UnityScript.Lang.Array(new object[]{col00, col01, col02, col03, col04, col05, col06, col06, col05, col04, col03, col02, col01, col00});
        
        createSmth("match3/decor/Level_decor_05", match3.offsetX - match3.spacing / 2, match3.offsetY - match3.spacing / 2, 620);
        
        levels.addBombPos = new UnityScript.Lang.Array(new object[]{new Vector2(2, 2), new Vector2(2, 9), new Vector2(11, 2), new Vector2(11, 9)});
    }  
      
    // Description of level 7
    else if (levels.Level == 6)
    {
        levels.LevelTime = 500;

        match3.offsetX = 0 - 40 * 7;
        match3.offsetY = 0 - 40 * 7;    
        match3.fieldCols = 14;
        match3.fieldRows = 12;
        
        // Columns 0–2 open with runs of "blocked" (five, four and three entries). These are
        // repeated in columns 13–11.
        col00 = new UnityScript.Lang.Array(new object[]{"blocked", "blocked", "blocked", "blocked", "blocked", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty"});
        col01 = new UnityScript.Lang.Array(new object[]{"blocked", "blocked", "blocked", "blocked", "empty", "empty", "cell", "cell", "cell", "cell", "cell", "empty", "empty", "empty"});
        col02 = new UnityScript.Lang.Array(new object[]{"blocked", "blocked", "blocked", "empty", "empty", "cell", "cell", "cell3", "cell3", "cell3", "cell", "empty", "empty", "empty"});
        col03 = new UnityScript.Lang.Array(new object[]{"empty", "empty", "empty", "empty", "cell", "cell", "cell3", "cell3", "cell3", "cell3", "cell", "empty", "empty", "empty"});
        col04 = new UnityScript.Lang.Array(new object[]{"cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell", "empty", "empty", "empty"});
        col05 = new UnityScript.Lang.Array(new object[]{"cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell", "empty", "empty", "empty"});
        // col06 has "blocked" at position 8. Because col06 fills both columns 6 and 7, this gives
        // two adjacent blocked entries in the middle of the grid.
        col06 = new UnityScript.Lang.Array(new object[]{"cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "blocked", "cell3", "cell", "empty", "empty", "empty"});
        
        levels.currentLevelcell = new UnityScript.Lang.Array(new object[]{col00, col01, col02, col03, col04, col05, col06, col06, col05, col04, col03, col02, col01, col00});
        
        createSmth("match3/decor/Level_decor_06", match3.offsetX - match3.spacing / 2, match3.offsetY - match3.spacing / 2, 620);
        
        // The first components still pair across the mirror (4 + 9 = 13, 2 + 11 = 13). The second
        // components of the upper two points are 3 and 4, so those two are not mirror images.
        levels.addBombPos = new UnityScript.Lang.Array(new object[]{new Vector2(4, 3), new Vector2(2, 9), new Vector2(9, 4), new Vector2(11, 9)});
    }
    
    // Description of level 8
    else if (levels.Level == 7)
    {
        // Index 7 is the last index whose time gets no +50 at the end of Start, since that step
        // tests Level <= 7.
        levels.LevelTime = 500;

        match3.offsetX = 0 - 40 * 7;
        match3.offsetY = 0 - 40 * 7;    
        match3.fieldCols = 14;
        match3.fieldRows = 12;
        
        // Index 7 introduces "cell1", at positions 2–5 of col03 and positions 2–3 of col04.
        col00 = new UnityScript.Lang.Array(new object[]{"empty", "empty", "empty", "blocked", "blocked", "empty", "empty", "empty", "blocked", "blocked", "blocked", "blocked", "empty", "empty"});
        col01 = new UnityScript.Lang.Array(new object[]{"empty", "empty", "empty", "empty", "blocked", "empty", "empty", "empty", "empty", "empty", "empty", "blocked", "empty", "empty"});
        col02 = new UnityScript.Lang.Array(new object[]{"cell", "cell", "empty", "empty", "empty", "empty", "cell", "cell", "cell", "empty", "empty", "blocked", "empty", "empty"});
        col03 = new UnityScript.Lang.Array(new object[]{"cell3", "cell", "cell1", "cell1", "cell1", "cell1", "cell3", "cell", "cell", "empty", "empty", "blocked", "empty", "empty"});
        col04 = new UnityScript.Lang.Array(new object[]{"cell3", "cell3", "cell1", "cell1", "cell3", "cell3", "cell3", "cell3", "cell3", "cell", "empty", "empty", "empty", "empty"});
        col05 = new UnityScript.Lang.Array(new object[]{"cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell", "cell", "empty", "empty", "empty"});
        col06 = new UnityScript.Lang.Array(new object[]{"cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell", "empty", "empty", "empty"});
        
        levels.currentLevelcell = new UnityScript.Lang.Array(new object[]{col00, col01, col02, col03, col04, col05, col06, col06, col05, col04, col03, col02, col01, col00});
        createSmth("match3/decor/Level_decor_07", match3.offsetX - match3.spacing / 2, match3.offsetY - match3.spacing / 2, 620);
        levels.addBombPos = new UnityScript.Lang.Array(new object[]{new Vector2(2, 2), new Vector2(2, 9), new Vector2(11, 2), new Vector2(11, 9)});
    }
    
    // Description of level 9
    else if (levels.Level == 8)
    {
        // This is the first index above 7, so the last step of Start adds 50 to this base. The
        // result is 550, or 750 when save option 16 equals 3.
        levels.LevelTime = 500;

        match3.offsetX = 0 - 40 * 7;
        match3.offsetY = 0 - 40 * 7;    
        match3.fieldCols = 14;
        match3.fieldRows = 12;
        
        col00 = new UnityScript.Lang.Array(new object[]{"blocked", "blocked", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "blocked", "blocked", "empty", "empty"});
        col01 = new UnityScript.Lang.Array(new object[]{"blocked", "empty", "empty", "cell", "empty", "empty", "empty", "empty", "cell", "empty", "empty", "empty", "empty", "empty"});
        col02 = new UnityScript.Lang.Array(new object[]{"empty", "empty", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "empty", "empty", "empty", "empty"});
        col03 = new UnityScript.Lang.Array(new object[]{"empty", "empty", "cell1", "cell1", "cell1", "cell3", "cell3", "cell3", "cell3", "cell", "cell", "empty", "empty", "empty"});
        // col04 has "blocked" at positions 3 and 8, one inside the "cell1" entries and one inside
        // the "cell3" entries.
        col04 = new UnityScript.Lang.Array(new object[]{"cell", "cell", "cell1", "blocked", "cell1", "cell3", "cell3", "cell3", "blocked", "cell3", "cell", "empty", "empty", "empty"});
        col05 = new UnityScript.Lang.Array(new object[]{"cell", "cell3", "cell1", "cell1", "cell1", "cell3", "cell3", "cell3", "cell3", "cell3", "cell", "cell", "empty", "empty"});
        col06 = new UnityScript.Lang.Array(new object[]{"cell", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell", "empty", "empty"});
        
        levels.currentLevelcell = new UnityScript.Lang.Array(new object[]{col00, col01, col02, col03, col04, col05, col06, col06, col05, col04, col03, col02, col01, col00});
        
        createSmth("match3/decor/Level_decor_08", match3.offsetX - match3.spacing / 2, match3.offsetY - match3.spacing / 2, 620);
        
        levels.addBombPos = new UnityScript.Lang.Array(new object[]{new Vector2(2, 2), new Vector2(2, 9), new Vector2(11, 2), new Vector2(11, 9)});
    }
    
    // Description of level 10
    else if (levels.Level == 9)
    {
        levels.LevelTime = 500;

        match3.offsetX = 0 - 40 * 7;
        match3.offsetY = 0 - 40 * 7;    
        match3.fieldCols = 14;
        match3.fieldRows = 12;
        
        col00 = new UnityScript.Lang.Array(new object[]{"empty", "empty", "empty", "empty", "blocked", "blocked", "blocked", "empty", "empty", "empty", "empty", "empty", "empty", "empty"});
        col01 = new UnityScript.Lang.Array(new object[]{"empty", "cell", "cell", "empty", "empty", "empty", "blocked", "empty", "empty", "cell", "empty", "empty", "empty", "empty"});
        col02 = new UnityScript.Lang.Array(new object[]{"empty", "cell", "cell", "cell", "cell", "empty", "empty", "empty", "cell", "cell", "empty", "empty", "empty", "empty"});
        col03 = new UnityScript.Lang.Array(new object[]{"empty", "cell", "cell", "cell1", "cell", "cell", "cell", "cell", "cell", "cell", "empty", "blocked", "empty", "empty"});
        col04 = new UnityScript.Lang.Array(new object[]{"empty", "empty", "cell", "cell1", "cell1", "cell3", "cell3", "cell3", "cell3", "cell", "empty", "empty", "empty", "empty"});
        col05 = new UnityScript.Lang.Array(new object[]{"empty", "empty", "cell", "blocked", "cell1", "cell3", "cell3", "cell3", "cell3", "cell", "cell", "empty", "empty", "empty"});
        // col06 opens with four "blocked" entries. As the innermost pattern it fills both columns
        // 6 and 7, making a 4 × 2 blocked area.
        col06 = new UnityScript.Lang.Array(new object[]{"blocked", "blocked", "blocked", "blocked", "cell1", "cell1", "cell3", "cell3", "cell3", "cell3", "cell", "cell", "empty", "empty"});
        
        levels.currentLevelcell = new UnityScript.Lang.Array(new object[]{col00, col01, col02, col03, col04, col05, col06, col06, col05, col04, col03, col02, col01, col00});
        
        createSmth("match3/decor/Level_decor_09", match3.offsetX - match3.spacing / 2, match3.offsetY - match3.spacing / 2, 620);
        
        levels.addBombPos = new UnityScript.Lang.Array(new object[]{new Vector2(2, 2), new Vector2(2, 9), new Vector2(11, 2), new Vector2(11, 9)});
    }
    
    // Description of level 11
    else if (levels.Level == 10)
    {
        levels.LevelTime = 500;

        match3.offsetX = 0 - 40 * 7;
        match3.offsetY = 0 - 40 * 7;    
        match3.fieldCols = 14;
        match3.fieldRows = 12;
        
        col00 = new UnityScript.Lang.Array(new object[]{"blocked", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "blocked", "empty", "empty"});
        // "cell1" first appears here in col01 at positions 2–5, so it also reaches column 12.
        col01 = new UnityScript.Lang.Array(new object[]{"empty", "empty", "cell1", "cell1", "cell1", "cell1", "cell", "cell", "cell", "cell", "empty", "empty", "empty", "empty"});
        col02 = new UnityScript.Lang.Array(new object[]{"empty", "cell1", "cell1", "cell1", "cell3", "cell3", "cell3", "cell3", "cell3", "cell", "cell", "empty", "empty", "empty"});
        col03 = new UnityScript.Lang.Array(new object[]{"empty", "cell1", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell", "cell", "empty", "empty", "empty"});
        col04 = new UnityScript.Lang.Array(new object[]{"empty", "cell", "cell3", "cell3", "cell3", "cell3", "cell", "cell", "cell", "cell", "empty", "empty", "empty", "empty"});
        col05 = new UnityScript.Lang.Array(new object[]{"cell", "cell", "cell3", "cell3", "cell3", "cell3", "cell", "empty", "empty", "empty", "empty", "blocked", "empty", "empty"});
        // col06 has "blocked" at positions 8–11, and col05 has a single one at position 11.
        col06 = new UnityScript.Lang.Array(new object[]{"cell", "cell3", "cell3", "cell3", "cell3", "cell3", "cell", "empty", "blocked", "blocked", "blocked", "blocked", "empty", "empty"});
        
        levels.currentLevelcell = new UnityScript.Lang.Array(new object[]{col00, col01, col02, col03, col04, col05, col06, col06, col05, col04, col03, col02, col01, col00});
        
        createSmth("match3/decor/Level_decor_10", match3.offsetX - match3.spacing / 2, match3.offsetY - match3.spacing / 2, 620);
        
        levels.addBombPos = new UnityScript.Lang.Array(new object[]{new Vector2(2, 2), new Vector2(2, 9), new Vector2(11, 2), new Vector2(11, 9)});
    }
    
    // Description of level 12
    else if (levels.Level == 11)
    {
        levels.LevelTime = 500;

        match3.offsetX = 0 - 40 * 7;
        match3.offsetY = 0 - 40 * 7;    
        match3.fieldCols = 14;
        match3.fieldRows = 12;
        
        col00 = new UnityScript.Lang.Array(new object[]{"empty", "empty", "empty", "empty", "empty", "blocked", "empty", "empty", "empty", "blocked", "blocked", "blocked", "empty", "empty"});
        col01 = new UnityScript.Lang.Array(new object[]{"empty", "cell", "cell", "cell", "empty", "empty", "empty", "cell", "empty", "empty", "empty", "blocked", "empty", "empty"});
        col02 = new UnityScript.Lang.Array(new object[]{"empty", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "empty", "empty", "empty", "empty"});
        col03 = new UnityScript.Lang.Array(new object[]{"cell", "cell", "cell3", "cell1", "cell3", "cell3", "cell3", "cell3", "cell3", "cell", "cell", "empty", "empty", "empty"});
        col04 = new UnityScript.Lang.Array(new object[]{"cell", "cell3", "cell3", "cell1", "cell1", "cell3", "cell3", "cell3", "cell3", "cell3", "cell", "empty", "empty", "empty"});
        col05 = new UnityScript.Lang.Array(new object[]{"cell", "cell3", "cell3", "blocked", "cell1", "cell3", "cell3", "cell3", "cell3", "cell3", "cell", "empty", "empty", "empty"});
        // col05 and col06 both hold "blocked" at position 3. With mirroring, columns 5, 6, 7 and 8
        // are blocked at that position.
        col06 = new UnityScript.Lang.Array(new object[]{"cell", "cell3", "cell3", "blocked", "cell1", "cell1", "cell3", "cell3", "cell3", "cell3", "cell", "empty", "empty", "empty"});
        
        levels.currentLevelcell = new UnityScript.Lang.Array(new object[]{col00, col01, col02, col03, col04, col05, col06, col06, col05, col04, col03, col02, col01, col00});
        
        createSmth("match3/decor/Level_decor_11", match3.offsetX - match3.spacing / 2, match3.offsetY - match3.spacing / 2, 620);
        
        // The lower pair still sums to 13 (3 + 10), but each of those points sits one step inward
        // from the (2, 9)/(11, 9) used in most layouts.
        levels.addBombPos = new UnityScript.Lang.Array(new object[]{new Vector2(2, 2), new Vector2(3, 9), new Vector2(11, 2), new Vector2(10, 9)});
    }
    
    // Description of level 13
    else if (levels.Level == 12)
    {
        // Index 12 is the only layout that does not mirror. It builds fourteen distinct patterns,
        // using col07–col11 and two locals.
        levels.LevelTime = 500;

        match3.offsetX = 0 - 40 * 7;
        match3.offsetY = 0 - 40 * 7;    
        match3.fieldCols = 14;
        match3.fieldRows = 12;
        
        col00 = new UnityScript.Lang.Array(new object[]{"blocked", "blocked", "blocked", "blocked", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty"});
        col01 = new UnityScript.Lang.Array(new object[]{"blocked", "blocked", "blocked", "blocked", "empty", "cell", "cell", "cell", "cell", "cell", "cell", "empty", "empty", "empty"});
        col02 = new UnityScript.Lang.Array(new object[]{"blocked", "blocked", "blocked", "empty", "empty", "cell", "cell3", "cell3", "cell3", "cell3", "cell", "empty", "empty", "empty"});
        col03 = new UnityScript.Lang.Array(new object[]{"blocked", "blocked", "blocked", "empty", "cell", "cell", "cell3", "cell3", "cell3", "cell3", "cell", "empty", "empty", "empty"});
        col04 = new UnityScript.Lang.Array(new object[]{"blocked", "blocked", "empty", "empty", "cell1", "cell3", "cell3", "cell3", "cell3", "cell3", "cell", "empty", "empty", "empty"});
        col05 = new UnityScript.Lang.Array(new object[]{"blocked", "empty", "empty", "cell1", "cell1", "cell1", "cell3", "cell3", "cell3", "cell3", "cell", "empty", "empty", "empty"});
        col06 = new UnityScript.Lang.Array(new object[]{"empty", "empty", "cell", "cell", "cell1", "cell1", "cell1", "cell3", "cell3", "cell", "cell", "empty", "empty", "empty"});
        col07 = new UnityScript.Lang.Array(new object[]{"empty", "cell", "cell", "cell3", "cell3", "cell1", "cell1", "cell1", "cell", "cell", "empty", "empty", "empty", "empty"});
        col08 = new UnityScript.Lang.Array(new object[]{"empty", "cell", "cell3", "cell3", "cell3", "cell3", "cell1", "cell1", "cell1", "empty", "empty", "blocked", "empty", "empty"});
        col09 = new UnityScript.Lang.Array(new object[]{"empty", "cell", "cell3", "cell3", "cell3", "cell3", "cell3", "cell1", "empty", "empty", "blocked", "blocked", "empty", "empty"});
        col10 = new UnityScript.Lang.Array(new object[]{"empty", "cell", "cell3", "cell3", "cell3", "cell3", "cell", "cell", "empty", "blocked", "blocked", "blocked", "empty", "empty"});
        col11 = new UnityScript.Lang.Array(new object[]{"empty", "cell", "cell3", "cell3", "cell3", "cell3", "cell", "empty", "empty", "blocked", "blocked", "blocked", "empty", "empty"});
        // col12 and col13 are locals, not fields, so they exist only within this branch.
        var col12 = new UnityScript.Lang.Array(new object[]{"empty", "cell", "cell", "cell", "cell", "cell", "cell", "empty", "blocked", "blocked", "blocked", "blocked", "empty", "empty"});
        var col13 = new UnityScript.Lang.Array(new object[]{"empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "blocked", "blocked", "blocked", "blocked", "empty", "empty"});
        
        // Listed in plain order 0–13, so each column position gets its own pattern.
        levels.currentLevelcell = new UnityScript.Lang.Array(new object[]{col00, col01, col02, col03, col04, col05, col06, col07, col08, col09, col10, col11, col12, col13});
        
        createSmth("match3/decor/Level_decor_12", match3.offsetX - match3.spacing / 2, match3.offsetY - match3.spacing / 2, 620);
        
        // Points (3, 4) and (10, 7) share neither component with each other, unlike the mirror
        // pairs in other layouts.
        levels.addBombPos = new UnityScript.Lang.Array(new object[]{new Vector2(3, 4), new Vector2(2, 9), new Vector2(11, 2), new Vector2(10, 7)});
    }
    
    // Description of level 14
    else if (levels.Level == 13)
    {
        levels.LevelTime = 500;

        match3.offsetX = 0 - 40 * 7;
        match3.offsetY = 0 - 40 * 7;    
        match3.fieldCols = 14;
        match3.fieldRows = 12;
        
        col00 = new UnityScript.Lang.Array(new object[]{"blocked", "blocked", "blocked", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty"});
        col01 = new UnityScript.Lang.Array(new object[]{"blocked", "blocked", "blocked", "empty", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "empty", "empty", "empty"});
        col02 = new UnityScript.Lang.Array(new object[]{"blocked", "empty", "empty", "empty", "cell", "cell3", "cell3", "cell1", "cell1", "cell1", "cell", "empty", "empty", "empty"});
        // col03 has "blocked" at position 0 and again at position 8. The second one is surrounded
        // by "cell1" entries at positions 7–9 of col02–col04.
        col03 = new UnityScript.Lang.Array(new object[]{"blocked", "empty", "cell", "cell", "cell", "cell3", "cell3", "cell1", "blocked", "cell1", "cell", "empty", "empty", "empty"});
        col04 = new UnityScript.Lang.Array(new object[]{"empty", "empty", "cell", "cell1", "cell3", "cell3", "cell3", "cell1", "cell1", "cell1", "cell", "empty", "empty", "empty"});
        col05 = new UnityScript.Lang.Array(new object[]{"empty", "cell", "cell", "cell1", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell", "empty", "empty", "empty"});
        col06 = new UnityScript.Lang.Array(new object[]{"empty", "cell", "cell1", "cell1", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell", "empty", "empty", "empty"});
        
        levels.currentLevelcell = new UnityScript.Lang.Array(new object[]{col00, col01, col02, col03, col04, col05, col06, col06, col05, col04, col03, col02, col01, col00});
        
        createSmth("match3/decor/Level_decor_13", match3.offsetX - match3.spacing / 2, match3.offsetY - match3.spacing / 2, 620);
        
        // 3 + 10 = 13 and 2 + 11 = 13, so the first components again pair across the mirror.
        levels.addBombPos = new UnityScript.Lang.Array(new object[]{new Vector2(3, 2), new Vector2(2, 9), new Vector2(10, 2), new Vector2(11, 9)});
    }
    
    // Description of level 15
    else if (levels.Level == 14)
    {
        // Index 14 is the first layout with "cell2", at position 4 of col04 and position 2 of
        // col05.
        levels.LevelTime = 500;

        match3.offsetX = 0 - 40 * 7;
        match3.offsetY = 0 - 40 * 7;    
        match3.fieldCols = 14;
        match3.fieldRows = 12;
        
        col00 = new UnityScript.Lang.Array(new object[]{"blocked", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "blocked", "blocked", "empty", "empty"});
        col01 = new UnityScript.Lang.Array(new object[]{"blocked", "empty", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "empty", "blocked", "blocked", "empty", "empty"});
        col02 = new UnityScript.Lang.Array(new object[]{"empty", "empty", "cell", "cell3", "cell3", "cell3", "cell3", "cell3", "cell", "empty", "blocked", "blocked", "empty", "empty"});
        col03 = new UnityScript.Lang.Array(new object[]{"cell", "cell", "cell", "cell3", "cell3", "cell3", "cell3", "cell3", "cell", "empty", "empty", "blocked", "empty", "empty"});
        col04 = new UnityScript.Lang.Array(new object[]{"cell", "cell3", "cell3", "cell3", "cell2", "cell1", "cell3", "cell3", "cell", "cell", "empty", "blocked", "empty", "empty"});
        col05 = new UnityScript.Lang.Array(new object[]{"cell", "cell3", "cell2", "cell1", "cell1", "cell1", "blocked", "cell3", "cell3", "cell", "empty", "empty", "empty", "empty"});
        col06 = new UnityScript.Lang.Array(new object[]{"cell1", "cell1", "cell1", "cell1", "cell1", "blocked", "blocked", "cell3", "cell3", "cell", "cell", "empty", "empty", "empty"});
        levels.currentLevelcell = new UnityScript.Lang.Array(new object[]{col00, col01, col02, col03, col04, col05, col06, col06, col05, col04, col03, col02, col01, col00});
        createSmth("match3/decor/Level_decor_14", match3.offsetX - match3.spacing / 2, match3.offsetY - match3.spacing / 2, 620);
        levels.addBombPos = new UnityScript.Lang.Array(new object[]{new Vector2(2, 2), new Vector2(2, 8), new Vector2(11, 2), new Vector2(11, 8)});
    }
    
        // Description of level 16
        else if (levels.Level == 15)
        {
            // Index 15 is the last one handled here. A Level below 0 or above 15 skips every
            // branch, leaving the match3 fields, currentLevelcell and addBombPos as they were.
            levels.LevelTime = 500;

            match3.offsetX = 0 - 40 * 7;
            match3.offsetY = 0 - 40 * 7;    
            match3.fieldCols = 14;
            match3.fieldRows = 12;
            
            col00 = new UnityScript.Lang.Array(new object[]{"empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "empty", "blocked", "empty", "empty"});
            col01 = new UnityScript.Lang.Array(new object[]{"empty", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "cell", "empty", "blocked", "empty", "empty"});
            col02 = new UnityScript.Lang.Array(new object[]{"empty", "cell", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell3", "cell", "empty", "empty", "empty", "empty"});
            col03 = new UnityScript.Lang.Array(new object[]{"empty", "cell", "cell3", "cell1", "cell2", "cell1", "cell3", "cell3", "cell3", "cell", "cell", "empty", "empty", "empty"});
            // col04 has "blocked" at positions 4 and 5, and col03 has "cell2" at position 4, just
            // beside them.
            col04 = new UnityScript.Lang.Array(new object[]{"empty", "cell", "cell3", "cell1", "blocked", "blocked", "cell3", "cell3", "cell3", "cell3", "cell", "empty", "empty", "empty"});
            col05 = new UnityScript.Lang.Array(new object[]{"empty", "empty", "cell3", "cell1", "cell1", "cell1", "cell3", "cell3", "cell3", "cell3", "cell", "empty", "empty", "empty"});
            // "cell2" appears at position 5 of col06. Since col06 fills columns 6 and 7, it occurs
            // twice in the middle of the grid.
            col06 = new UnityScript.Lang.Array(new object[]{"blocked", "empty", "cell3", "cell1", "cell1", "cell2", "cell1", "cell3", "cell3", "cell3", "cell", "empty", "empty", "empty"});
            levels.currentLevelcell = new UnityScript.Lang.Array(new object[]{col00, col01, col02, col03, col04, col05, col06, col06, col05, col04, col03, col02, col01, col00});
            createSmth("match3/decor/Level_decor_15", match3.offsetX - match3.spacing / 2, match3.offsetY - match3.spacing / 2, 620);
            levels.addBombPos = new UnityScript.Lang.Array(new object[]{new Vector2(2, 2), new Vector2(2, 9), new Vector2(11, 2), new Vector2(11, 9)});
        }
    // Runs after whichever branch was taken. Element 1 of PlayerOptions[16] is compared with 3
    // through the runtime's dynamic equality, and a match adds 200; for example, index 0 goes from
    // 350 to 550.
    if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(saveGame.PlayerOptions[16], String.Empty, new object[]{1}), 3)) levels.LevelTime = levels.LevelTime + 200;
    // Adds 50 only for indices 8 and above. For index 9 this gives 500, then 700 with option 16
    // equal to 3, then 750 here. For an index outside 0–15 no branch set a base, so both steps add
    // to whatever LevelTime already held.
    levels.LevelTime = (levels.Level <= 7) ? levels.LevelTime : levels.LevelTime + 50;
}

/// <summary>
/// Loads a prefab by its Resources path and spawns one instance at (x, y, z) with identity
/// rotation. The coordinates arrive as object and are unboxed to float through the runtime helper,
/// so callers can pass boxed numbers of other types. Resources.Load returns null for a path with no
/// asset, which leaves prefab null and makes Instantiate throw. The spawned object is not stored by
/// this method.
/// </summary>
public virtual void createSmth(string path, object x, object y, object z) {
    GameObject prefab = null;
    prefab = (GameObject) Resources.Load(path);
    Instantiate (prefab, new Vector3(RuntimeServices.UnboxSingle(x), RuntimeServices.UnboxSingle(y), RuntimeServices.UnboxSingle(z)), Quaternion.Euler(0, 0, 0));
}
public virtual void Main() {}
} // class levels
