/*
 * Holds the board state and player statistics for a match-three level as a Unity component, and
 * much of that state is kept in public static fields that other classes read and write. Start
 * decides between normal mode and chain mode (M3Chaine) from saved player options and finds each
 * column's height from the level's blocked cells. It then builds the cell and gem grids, computes
 * hints, resets the per-level statics, and loads the lifetime counters through getStatistics.
 * During play, rememberStatistics is called for each removed gem, and saveAcheves and
 * saveStatistics write the counters and unlocked achievements back into the saveGame option lists.
 * Every saved option is a list whose element 1 holds the value, so ReadOption and WriteOption
 * handle all access to those lists.
 */
using System;
using System.Collections;
using UnityEngine;
[Serializable]
public partial class match3 : MonoBehaviour
{
    /// <summary>
    /// Sets default values when Unity creates the component, before Start runs. Start later
    /// overwrites several of them, such as numGems in chain mode and HeightArray.
    /// </summary>
    public match3()
    {
        this.numGems = 6;
        this.fieldLockedCmin = 5;
        this.fieldLockedCmax = 8;
        this.fieldLockedRmin = 4;
        this.fieldLockedRmax = 7;
        this.madeMove = true;
        this.HeightArray = new UnityScript.Lang.Array();
        this.isDragging = true;
        // Both selection slots start at column and row fieldCols + 1, one past the last valid
        // column index, so they cannot match any board cell. fieldCols is static, so this uses
        // whatever value it holds when the component is constructed.
        this.selectGems = new UnityScript.Lang.Array(new object[] {new Vector2(fieldCols + 1, fieldCols + 1), new Vector2(fieldCols + 1, fieldCols + 1)});
        this.clickOne = true;
        this.noClickGems = new UnityScript.Lang.Array();
        this.clickNoDrag = true;
        this.chaineList = new UnityScript.Lang.Array();
        this.chaineListInd = new UnityScript.Lang.Array();
        this.chaineListAnim = new UnityScript.Lang.Array();
        this.selectIntensity = 2f;
        this.a1 = 99;
        this.b1 = 99;
        this.a2 = 99;
        this.b2 = 90;
        this.afterDont = true;
        this.affectAboveList = new UnityScript.Lang.Array();
        this.affectAboveListInd = new UnityScript.Lang.Array();
        this.fxOnce = true;
        this.moveDownAmplList = new UnityScript.Lang.Array();
        this.affectAboveList2 = new UnityScript.Lang.Array();
        this.OldIndGrid = new UnityScript.Lang.Array();
        this.newGemsList = new UnityScript.Lang.Array();
        this.newGemsListAmpl = new UnityScript.Lang.Array();
        this.newGemsMaxAmpl = new UnityScript.Lang.Array();
        this.hintOnlyOne = true;
        this.bombDelList = new UnityScript.Lang.Array();
        this.bombDelListInd = new UnityScript.Lang.Array();
        this.BombBombList = new UnityScript.Lang.Array();
        this.glossy = true;
        this.oncePlus = 1;
        this.gNameSwap1 = "gem";
        this.gNameSwap2 = "gem";
        this.saveOnce = true;
    }

    /// <summary>
    /// Reads element 1 of a saved option list and converts it with Convert.ToInt32, so a boxed int,
    /// a numeric string or a float are all accepted. A null element gives 0. An option that is not
    /// an IList throws InvalidCastException.
    /// </summary>
    private static int ReadOption(object option)
    {
        return Convert.ToInt32(((IList) option)[1]);
    }

    /// <summary>
    /// Overwrites element 1 of the option list in place, so saveGame sees the change through its
    /// own reference. Nothing is written to disk here.
    /// </summary>
    private static void WriteOption(object option, object value)
    {
        ((IList) option)[1] = value;
    }

    public virtual void Start()
    {
        h_menu_shop.menuShopLock = false;
        // The selection triples are column, row and state. A column of fieldCols + 1 lies off the
        // board, so neither slot starts with a gem selected.
        match3.selectGem01 = new UnityScript.Lang.Array(new object[] {fieldCols + 1, 0, "unselect"});
        match3.selectGem02 = new UnityScript.Lang.Array(new object[] {fieldCols + 1, 4, "unselect"});
        // Option 22 chooses the mode and option 23 is kept within that mode's range. A value of 3
        // means chain mode with option 23 raised to at least 10. A value of 2 means normal mode,
        // with option 23 reset to 0 if it is above 10. A value of 1 means chain mode when option
        // 23 is in [3, 13) and normal mode otherwise. For example, 22 = 1 with 23 = 4 gives chain
        // mode and sets 23 to 10, while 22 = 1 with 23 = 15 gives normal mode and sets 23 to 0.
        if (ReadOption(saveGame.PlayerOptions[22]) != 0)
        {
            if (ReadOption(saveGame.PlayerOptions[22]) == 3)
            {
                match3.M3Chaine = true;
                if (ReadOption(saveGame.PlayerOptions[23]) < 10)
                {
                    WriteOption(saveGame.PlayerOptions[23], 10);
                }
            }
            else if (ReadOption(saveGame.PlayerOptions[22]) == 2)
            {
                match3.M3Chaine = false;
                if (ReadOption(saveGame.PlayerOptions[23]) > 10)
                {
                    WriteOption(saveGame.PlayerOptions[23], 0);
                }
            }
            // This check requires option 22 to equal 1, so it cannot override the result already
            // chosen for values 2 or 3 above.
            if (ReadOption(saveGame.PlayerOptions[22]) == 1 && ReadOption(saveGame.PlayerOptions[23]) >= 3 && ReadOption(saveGame.PlayerOptions[23]) < 13)
            {
                match3.M3Chaine = true;
                if (ReadOption(saveGame.PlayerOptions[23]) < 5)
                {
                    WriteOption(saveGame.PlayerOptions[23], 10);
                }
            }
            else if (ReadOption(saveGame.PlayerOptions[22]) == 1 && (ReadOption(saveGame.PlayerOptions[23]) >= 13 || ReadOption(saveGame.PlayerOptions[23]) < 3))
            {
                match3.M3Chaine = false;
                if (ReadOption(saveGame.PlayerOptions[23]) >= 13)
                {
                    WriteOption(saveGame.PlayerOptions[23], 0);
                }
            }
        }
        else
        {
            match3.M3Chaine = false;
        }
        // This runs after M3Chaine has been decided, so turning option 22 on here only affects the
        // next Start.
        if (levels.Level > 6 && ReadOption(saveGame.PlayerOptions[22]) == 0)
        {
            WriteOption(saveGame.PlayerOptions[22], 1);
        }
        // The stored value is advanced by one and wraps after 20. For example, a stored 19 gives
        // 20, while a stored 20 gives 21, which then becomes 0.
        match3.gemsLevel = ReadOption(saveGame.PlayerOptions[14]) + 1;
        if (match3.gemsLevel > 20)
        {
            match3.gemsLevel = 0;
        }
        match3.timeOverLock = false;
        this.studyCellFirst = ReadOption(saveGame.PlayerOptions[28]);
        this.studyFreezeFirst = ReadOption(saveGame.PlayerOptions[29]);
        match3.addModeBright = false;
        match3.brightCount = 10;
        match3.allSymbols = -1;
        match3.addMode = false;
        {
            // For each column, scans rows from fieldRows - 1 down to 1 and stores each row in
            // HeightArray. Setting row to 0 at the first cell that is not "blocked" ends the loop,
            // so that row is the last one stored. For example, with 8 rows where rows 7 and 6 are
            // blocked and row 5 is open, the stored value is 5. If every row down to 1 is blocked,
            // the stored value is 1. Row 0 is never tested.
            int col;
            col = 0;
            while (col < fieldCols)
            {
                {
                    int row;
                    row = fieldRows - 1;
                    while (row > 0)
                    {
                        {
                            this.HeightArray[col] = row;
                            if (!object.Equals(((IList) levels.currentLevelcell[col])[row], "blocked"))
                            {
                                row = 0;
                            }
                        }
                        --row;
                    }
                }
                ++col;
            }
        }
        // The cell grid is built before the gem grid. cellsCount copies cellsLeft only after both
        // setups have run.
        this.setupCellsGrid();
        if (!match3.M3Chaine)
        {
            this.setupGrid();
        }
        else
        {
            if (match3.M3Chaine)
            {
                // Chain mode uses 4 gem types instead of the default 6, so numGems must be set
                // before setupGridChaine builds the grid.
                this.numGems = 4;
                this.setupGridChaine();
            }
        }
        // Hints are computed only once a grid of either kind exists.
        this.HintPossibles();
        this.isDropping = false;
        this.isSwapping = false;
        this.lookBombs = true;
        this.cellsCount = this.cellsLeft;
        match3.pointsCount = 0;
        // The eight zeros are the per-level points breakdown, reset at every Start, while
        // allPointsCount below is loaded from the save.
        match3.pointsStatistics = new UnityScript.Lang.Array(new object[] {0, 0, 0, 0, 0, 0, 0, 0});
        match3.allPointsCount = ReadOption(saveGame.PlayerOptions[7]);
        // Loads the lifetime counters and achievement flags, which rememberStatistics and the save
        // methods then update.
        this.getStatistics();
        match3.endLevel = false;
        h_studying.study = 0;
        match3.freezeGemPos = new Vector2(99, 99);
        match3.bonusFreezeCount = 0;
        // Each level starts with 50 moves and no added moves.
        match3.MoveCount = 50;
        match3.BrightGemsCount = 0;
        match3.MoveCountAdd = 0;
        match3.cellGlow = false;
    }

    /// <summary>
    /// Loads lifetime counters from the save. Each *Non flag is set to true while its achievement
    /// has not been earned, meaning the stored entry is 0 or below, so the save methods can grant
    /// each achievement only once.
    /// </summary>
    public virtual void getStatistics()
    {
        // The saved value is a tenth of the counter (see saveStatistics), so it is scaled back up.
        this.FWpointsCount = ReadOption(saveGame.PlayerOptions[9]) * 10;
        // Cbombs continues from the lifetime total that saveStatistics stores in achOptions[12].
        // At 350 or more, the bomb achievement counts as earned, so CbombsNon becomes false.
        this.Cbombs = ReadOption(saveGame.achOptions[12]);
        if (this.Cbombs >= 350)
        {
            this.CbombsNon = false;
        }
        else
        {
            this.CbombsNon = true;
        }
        if (ReadOption(saveGame.achOptions[1]) > 0)
        {
            this.C10levelsNon = false;
        }
        else
        {
            this.C10levelsNon = true;
        }
        if (ReadOption(saveGame.achOptions[4]) > 0)
        {
            this.CshortTimeNon = false;
        }
        else
        {
            this.CshortTimeNon = true;
        }
        if (ReadOption(saveGame.achOptions[8]) > 0)
        {
            this.CbombsLevelNon = false;
        }
        else
        {
            this.CbombsLevelNon = true;
        }
        if (ReadOption(saveGame.achOptions[10]) > 0)
        {
            this.C15chipsNon = false;
        }
        else
        {
            this.C15chipsNon = true;
        }
    }

    /// <summary>
    /// Call this once for each gem removed at cell (col, row), and call it before that grid entry
    /// is cleared. Only the names listed below add to a type counter; Gem02 and the other names add
    /// nothing. FWpointsCount goes up on every call, whatever the gem.
    /// </summary>
    public virtual void rememberStatistics(int col, int row)
    {
        // Each test uses object.Equals against a string, so a null or non-string grid entry
        // matches no type and only FWpointsCount below changes.
        if (object.Equals(((IList) this.grid[col])[row], "Gem01"))
        {
            ++this.Cacorn;
        }
        if (object.Equals(((IList) this.grid[col])[row], "Gem03"))
        {
            ++this.Cberry;
        }
        if (object.Equals(((IList) this.grid[col])[row], "Gem04"))
        {
            ++this.Cbutterfly;
        }
        if (object.Equals(((IList) this.grid[col])[row], "Gem05"))
        {
            ++this.Ccherry;
        }
        if (object.Equals(((IList) this.grid[col])[row], "Gem06"))
        {
            ++this.Ccrystal;
        }
        if (object.Equals(((IList) this.grid[col])[row], "Gem07"))
        {
            ++this.Cflower;
        }
        if (object.Equals(((IList) this.grid[col])[row], "Gem08"))
        {
            ++this.Cladybird;
        }
        if (object.Equals(((IList) this.grid[col])[row], "Gem09"))
        {
            ++this.Cleaf;
        }
        // Each of the four bomb names counts toward both the lifetime total Cbombs and the
        // per-level CbombsLevel, which saveAcheves compares with 25.
        if (object.Equals(((IList) this.grid[col])[row], "GemBomb01") || object.Equals(((IList) this.grid[col])[row], "GemBomb02") || object.Equals(((IList) this.grid[col])[row], "GemBomb03") || object.Equals(((IList) this.grid[col])[row], "GemBomb04"))
        {
            ++this.Cbombs;
            ++this.CbombsLevel;
        }
        ++this.FWpointsCount;
    }

    /// <summary>
    /// Grants the per-level achievements: 25 bombs in the level sets achOptions[8], and 35 or more
    /// on C15chips, outside level 0, sets achOptions[10]. Clearing the *Non flag stops a second
    /// grant in the same session, and newAcheve flags the shop menu.
    /// </summary>
    public virtual void saveAcheves()
    {
        if (this.CbombsLevel >= 25 && this.CbombsLevelNon)
        {
            WriteOption(saveGame.achOptions[8], 1);
            this.CbombsLevelNon = false;
            h_menu_shop.newAcheve = true;
        }
        if (this.C15chips >= 35 && this.C15chipsNon && levels.Level > 0)
        {
            WriteOption(saveGame.achOptions[10], 1);
            this.C15chipsNon = false;
            h_menu_shop.newAcheve = true;
        }
    }

    /// <summary>
    /// Writes the lifetime bomb total and the points counter to the save, and grants achOptions[2]
    /// once the total reaches 350 while CbombsNon is still true.
    /// </summary>
    public virtual void saveStatistics()
    {
        WriteOption(saveGame.achOptions[12], this.Cbombs);
        if (this.Cbombs >= 350 && this.CbombsNon)
        {
            WriteOption(saveGame.achOptions[2], 1);
            h_menu_shop.newAcheve = true;
        }
        int storedCount;
        // Only a tenth of the counter is stored, truncated toward zero. For example, 1237 is
        // stored as 123, and getStatistics reads it back as 1230, so the remainder below 10 is
        // lost with each save and load.
        storedCount = unchecked((int) (this.FWpointsCount * 0.1f));
        WriteOption(saveGame.PlayerOptions[9], storedCount);
    }

    [NonSerialized]
    public static int spacing = 48;
    [NonSerialized]
    public static int offsetX = -280;
    [NonSerialized]
    public static int offsetY = -280;
    /// <summary>
    /// The number of gem types used to fill the grid: 6 by default and 4 in chain mode.
    /// </summary>
    private int numGems;
    [NonSerialized]
    public static int pointsCount;
    [NonSerialized]
    public static int allPointsCount;
    [NonSerialized]
    public static int allSymbols;
    [NonSerialized]
    public static UnityScript.Lang.Array pointsStatistics;
    /// <summary>
    /// Holds 29 entries: 21 distinct gem names, followed by the first eight of them again in the
    /// same order.
    /// </summary>
    [NonSerialized]
    public static UnityScript.Lang.Array allGems = new UnityScript.Lang.Array(new object[] {"Gem01", "Gem08", "Gem18", "Gem06", "Gem02", "Gem04", "Gem03", "Gem10", "Gem05", "Gem19", "Gem07", "Gem09", "Gem20", "Gem14", "Gem13", "Gem16", "Gem15", "Gem17", "Gem12", "Gem21", "Gem11", "Gem01", "Gem08", "Gem18", "Gem06", "Gem02", "Gem04", "Gem03", "Gem10"});
    /// <summary>
    /// These statics set the board size. fieldCols + 1 is also used as an off-board column marker
    /// for selections.
    /// </summary>
    [NonSerialized]
    public static int fieldCols;
    [NonSerialized]
    public static int fieldRows;
    private int fieldLockedCmin;
    private int fieldLockedCmax;
    private int fieldLockedRmin;
    private int fieldLockedRmax;
    [NonSerialized]
    public static int swappingDone = 2;
    private bool madeMove;
    private UnityScript.Lang.Array grid;
    private UnityScript.Lang.Array spriteArray;
    private UnityScript.Lang.Array cellArray;
    private UnityScript.Lang.Array cellDarkArray;
    private UnityScript.Lang.Array cellBlocksArray;
    private UnityScript.Lang.Array BlockedArray;
    [NonSerialized]
    public static UnityScript.Lang.Array moveDownList = new UnityScript.Lang.Array();
    /// <summary>
    /// Holds one row index per column, filled in Start from the level's blocked cells.
    /// </summary>
    private UnityScript.Lang.Array HeightArray;
    private GameObject gameSprite;
    private GameObject cellSprite;
    private bool isDropping;
    private bool isSwapping;
    private bool isDragging;
    private int cellsLeft;
    private bool lookBombs;
    /// <summary>
    /// A snapshot of cellsLeft, taken right after the grids are built in Start.
    /// </summary>
    private int cellsCount;
    [NonSerialized]
    public static int gemsLevel;
    [NonSerialized]
    public static bool addMode;
    [NonSerialized]
    public static bool MoveCountMode;
    [NonSerialized]
    public static bool addModeBright;
    [NonSerialized]
    public static int MoveCount;
    [NonSerialized]
    public static int MoveCountAdd;
    [NonSerialized]
    public static bool gemActive;
    [NonSerialized]
    public static bool M3Chaine;
    [NonSerialized]
    public static bool cellGlow;
    [NonSerialized]
    public static int brightCount;
    private int brightCountBorn;
    /// <summary>
    /// Lifetime counts of removed gems per type, increased only by rememberStatistics.
    /// </summary>
    private int Ccrystal;
    private int Cleaf;
    private int Cladybird;
    private int Ccherry;
    private int Cacorn;
    private int Cberry;
    private int Cflower;
    private int Cbutterfly;
    /// <summary>
    /// A lifetime count of removed bombs, restored from and saved to achOptions[12].
    /// </summary>
    private int Cbombs;
    [NonSerialized]
    public static int C10levels;
    private int CshortTime;
    /// <summary>
    /// Bombs removed during this level, compared with 25 in saveAcheves.
    /// </summary>
    private int CbombsLevel;
    private int C15chips;
    /// <summary>
    /// Each flag is true while its achievement is not yet earned. getStatistics sets them from the
    /// save, and the grants clear them.
    /// </summary>
    private bool CbombsNon;
    private bool C10levelsNon;
    private bool CshortTimeNon;
    private bool CbombsLevelNon;
    private bool C15chipsNon;
    /// <summary>
    /// Increased by one for every removed gem of any name, and persisted at a tenth of its value.
    /// </summary>
    private int FWpointsCount;
    private int studyCellFirst;
    private int studyFreezeFirst;
    [NonSerialized]
    public static int bonusFreezeCount;
    [NonSerialized]
    public static int bonusLightningCount;
    [NonSerialized]
    public static int bonusBreakCount;
    [NonSerialized]
    public static int bonusSwapCount;
    private bool symbolCan;
    private UnityScript.Lang.Array matchGemIndList;
    private UnityScript.Lang.Array matchIndHor;
    private UnityScript.Lang.Array matchIndVert;
    private UnityScript.Lang.Array BombList;
    private UnityScript.Lang.Array selectGems;
    /// <summary>
    /// A triple of column, row and state, set in Start to an off-board column and "unselect".
    /// </summary>
    [NonSerialized]
    public static UnityScript.Lang.Array selectGem01;
    [NonSerialized]
    public static UnityScript.Lang.Array selectGem02;
    [NonSerialized]
    public static bool gemSelection;
    private bool clickOne;
    private bool secondDrag;
    private Vector2 posMouse;
    private UnityScript.Lang.Array noClickGems;
    private bool clickNoDrag;
    private int clickChaine;
    private UnityScript.Lang.Array chaineList;
    private UnityScript.Lang.Array chaineListInd;
    private UnityScript.Lang.Array chaineListAnim;
    private Vector2 lastGemChaine;
    private float selectIntensity;
    private float amplAnim;
    public int tempCol;
    public int tempRow;
    public int a1;
    public int b1;
    public int a2;
    public int b2;
    private float startMoveTime;
    private bool moveOrder;
    private bool moveFindGems;
    private Transform moveGem01;
    private Transform moveGem02;
    private int soundOnce;
    private bool afterDont;
    public bool lockDelete;
    private UnityScript.Lang.Array affectAboveList;
    private UnityScript.Lang.Array affectAboveListInd;
    private float delayNoPossibles;
    private int noMMcheck;
    private float dontLookTime;
    private int rndMoveChaine;
    private float rndMoveChaineTime;
    private bool fxOnce;
    [NonSerialized]
    public static bool noMoreMoves;
    private UnityScript.Lang.Array moveDownAmplList;
    private UnityScript.Lang.Array affectAboveList2;
    private float MoveDownTime;
    private bool isDown;
    private bool localMoveDown;
    private float delayDelete;
    private int maxAmpl;
    private UnityScript.Lang.Array OldIndGrid;
    private float rndTime;
    [NonSerialized]
    public static bool rndMove;
    public UnityScript.Lang.Array newGemsList;
    public UnityScript.Lang.Array newGemsListAmpl;
    private float MoveDownNewGemsTime;
    private int ngAmplmax;
    private UnityScript.Lang.Array newGemsMaxAmpl;
    private bool addNG;
    private int noClickGemsOnce;
    private int ngMaxAmplOnce;
    private float hintlastTime;
    private bool hintOnlyOne;
    [NonSerialized]
    public static bool hintDelete;
    public UnityScript.Lang.Array hintGemsList;
    private UnityScript.Lang.Array bombDelList;
    private UnityScript.Lang.Array bombDelListInd;
    private UnityScript.Lang.Array BombBombList;
    private float BombBombTime;
    private bool lockAbove;
    [NonSerialized]
    public static float gemAnimOffsetX;
    [NonSerialized]
    public static bool globalGlossy;
    private float gLastTime;
    private float curTime;
    private bool glossy;
    private bool timeLock;
    private float timeStart;
    private bool studyDelay;
    private int oncePlus;
    private GameObject bonusBreakCursor;
    private int bonusBcursorOnce;
    private float timeBreakDelay;
    private int checkBreakOnce;
    private int bonusScursorOnce;
    private GameObject bonusSwapCursor1;
    private GameObject bonusSwapCursor2;
    private UnityScript.Lang.Array gridRemember;
    private UnityScript.Lang.Array gridOldversus;
    private string BonusSwapName;
    private string gNameSwap1;
    private string gNameSwap2;
    private Transform studyFrObj;
    [NonSerialized]
    public static int BrightGemMode;
    [NonSerialized]
    public static int BrightGemsCount;
    private int unFortGemMode;
    private float BrightGemsTime;
    private int brightCheck;
    private bool saveOnce;
    private int studyOnce;
    private float studyOnceTime;
    private float studyFrTime;
    [NonSerialized]
    public static bool darkScreenLock;
    [NonSerialized]
    public static bool endLevel;
    [NonSerialized]
    public static bool timeOverLock;
    [NonSerialized]
    public static bool gameOverLevel;
    private int checkCell;
    private float endLevelDelay;
    public Ray ray2;
    public bool testActive;
    private float BornCellsDelay;
    [NonSerialized]
    public static Vector2 freezeGemPos = new Vector2(99, 99);
    private float delayClick;
    private int bonusLOnce;
    private float timedPlayingTime;
    private float delayAbove;
    private int canAbove;
}
