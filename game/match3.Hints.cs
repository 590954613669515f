/*
 * Picks and shows one hint on the match-3 board. Hint handles the timing: it fills hintGemsList
 * through HintPossibles, or through HintPossiblesChaine when M3Chaine is set. It then picks one
 * entry at random and spawns a prefab loaded from Resources at that cell's world position.
 * HintPossibles stores Vector2 cells that fit a set of offset shapes, plus bomb gems;
 * HintPossiblesChaine stores Vector3 entries whose z is a direction code that Hint turns into a
 * rotation. Both rebuild the list on every call and skip the locked zone while addMode is on, and
 * state between calls lives in hintlastTime, hintOnlyOne, match3.hintDelete and
 * m3_button_clock.canCreateHint.
 */
using UnityEngine; 
using UnityScript.Lang;
using Boo.Lang.Runtime;

public partial class match3 : MonoBehaviour
{
 /// <summary>
 /// Runs two independent branches, a timed one gated by the hints option and a forced one driven by
 /// the clock button's canCreateHint flag; both can fire in the same call.
 /// </summary>
 public virtual void Hint()
 {
  // Every time comparison below uses this single reading taken at the start of the call.
  float now = Time.timeSinceLevelLoad;
  int i;
  i = default(int);
  GameObject prefab = null;
  GameObject hintObject = null;
  // Timed cycle measured from hintlastTime: a hint at time T clears hintOnlyOne, the else branch
  // re-arms it once more than 3 s have passed, and the next hint needs more than 6 s after T. With
  // optionsHints other than 1 no timed hint appears, but the re-arm still runs.
  if (now > this.hintlastTime + 6 && window_options.optionsHints == 1 && this.hintOnlyOne)
  {
   // Cleared before the search, so it is false even when the list turns out empty.
   match3.hintDelete = false;
   //checking gems possibles
			if(!M3Chaine)
  			this.HintPossibles();
			else
				this.HintPossiblesChaine();
			
   // With an empty list nothing is spawned, yet the timers below are still reset, so the next try
   // waits a full cycle.
   if (this.hintGemsList.length > 0)
   {
    // Random.Range with int arguments excludes the upper bound, so with length every entry can be
    // picked, the last one too.
    i = Random.Range(0, this.hintGemsList.length);
				//hint !!!
				if(!M3Chaine)
				{
					prefab = (GameObject) Resources.Load("particles/match3/p_hint");
    // World position is cell times spacing plus offset on each axis, e.g. x=3, spacing=1.5,
    // offsetX=-4 gives 0.5; z is fixed at 400. The late-bound property lookup reads x and y from
    // either Vector2 or Vector3 entries.
    hintObject = (GameObject) Object.Instantiate(prefab, new Vector3(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", 
    	RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityRuntimeServices.GetProperty(this.hintGemsList[i], "x"), 
    	match3.spacing), match3.offsetX)), RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", 
    	RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityRuntimeServices.GetProperty(this.hintGemsList[i], "y"), 
    	match3.spacing), match3.offsetY)), 400), Quaternion.Euler(0, 0, 0));
				}
				else
				{
					prefab = (GameObject) Resources.Load("particles/match3/p_hintChaine");
					hintObject = (GameObject) Object.Instantiate(prefab, new Vector3(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", 
					RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityRuntimeServices.GetProperty(this.hintGemsList[i], "x"), 
					match3.spacing), match3.offsetX)), RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", 
					RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityRuntimeServices.GetProperty(this.hintGemsList[i], "y"), 
					match3.spacing), match3.offsetY)), 400), Quaternion.Euler(0, 0, 0));
					
					//1 = right
					//-1 = left
					//-2 = top
					//2 = bottom
					if(RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(this.hintGemsList[i], "z"),1)){
						// The z codes come from HintPossiblesChaine and each sets a fixed rotation
						// about z (1 to 90, -1 to 270, 2 to 180, -2 to 0); any other value keeps
						// the prefab's own rotation.
						Vector3 angles;
						angles = hintObject.transform.eulerAngles;
						angles.z = 90;
						hintObject.transform.eulerAngles = angles;
					}
					else if(RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(this.hintGemsList[i], "z"),-1)){
						Vector3 angles;
						angles = hintObject.transform.eulerAngles;
						angles.z = 270;
						hintObject.transform.eulerAngles = angles;
					}
					else if(RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(this.hintGemsList[i], "z"),2)){
						Vector3 angles;
						angles = hintObject.transform.eulerAngles;
						angles.z = 180;
						hintObject.transform.eulerAngles = angles;
					}
					else if(RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(this.hintGemsList[i], "z"),-2)){
						Vector3 angles;
						angles = hintObject.transform.eulerAngles;
						angles.z = 0;
						hintObject.transform.eulerAngles = angles;
					}
				}
   }
   this.hintOnlyOne=false;
   this.hintlastTime = now;
  }
		else if(now > this.hintlastTime + 3 && !this.hintOnlyOne)
			this.hintOnlyOne = true;
	
		// Forced hint, independent of optionsHints and of the timed cycle; it runs whenever
		// canCreateHint is 1, even in a call where the timed branch has just spawned a hint.
		if(m3_button_clock.canCreateHint == 1)
		{
			//checking gems possibles
			if(!M3Chaine)
  			this.HintPossibles();
			else
				this.HintPossiblesChaine();
			
			if (this.hintGemsList.length > 0)
			{
				// Unlike the timed branch, hintDelete is cleared here only when a candidate
				// exists.
				match3.hintDelete = false;
				// Random.Range with int arguments excludes the upper bound, so with length every
				// hint candidate can be chosen; for a list of 4, indices 0 to 3 can come out.
				i = Random.Range(0, this.hintGemsList.length);
				//hint !!!
				if(!M3Chaine)
				{
					prefab = (GameObject) Resources.Load("particles/match3/p_hint");
					hintObject = (GameObject) Object.Instantiate(prefab, new Vector3(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", 
					RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityRuntimeServices.GetProperty(this.hintGemsList[i], "x"), 
					match3.spacing), match3.offsetX)), RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", 
					RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityRuntimeServices.GetProperty(this.hintGemsList[i], "y"), 
					match3.spacing), match3.offsetY)), 400), Quaternion.Euler(0, 0, 0));
				}
				else
				{
					prefab = (GameObject) Resources.Load("particles/match3/p_hintChaine");
					hintObject = (GameObject) Object.Instantiate(prefab, new Vector3(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", 
					RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityRuntimeServices.GetProperty(this.hintGemsList[i], "x"), 
					match3.spacing), match3.offsetX)), RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", 
					RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityRuntimeServices.GetProperty(this.hintGemsList[i], "y"), 
					match3.spacing), match3.offsetY)), 400), Quaternion.Euler(0, 0, 0));
					
					//1 = right
					//-1 = left
					//-2 = top
					//2 = bottom
					if(RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(this.hintGemsList[i], "z"),1)){
						// Same direction-to-rotation mapping as in the timed branch.
						Vector3 angles;
						angles = hintObject.transform.eulerAngles;
						angles.z = 90;
						hintObject.transform.eulerAngles = angles;
					}
					else if(RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(this.hintGemsList[i], "z"),-1)){
						Vector3 angles;
						angles = hintObject.transform.eulerAngles;
						angles.z = 270;
						hintObject.transform.eulerAngles = angles;
					}
					else if(RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(this.hintGemsList[i], "z"),2)){
						Vector3 angles;
						angles = hintObject.transform.eulerAngles;
						angles.z = 180;
						hintObject.transform.eulerAngles = angles;
					}
					else if(RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(this.hintGemsList[i], "z"),-2)){
						Vector3 angles;
						angles = hintObject.transform.eulerAngles;
						angles.z = 0;
						hintObject.transform.eulerAngles = angles;
					}
				}
			}
			
			// Setting canCreateHint to 2 keeps this branch from firing again until it is set back
			// to 1, and the timer reset delays the next timed hint by a full cycle.
			this.hintOnlyOne=false;
			this.hintlastTime = now;
			m3_button_clock.canCreateHint = 2;
			this.hintlastTime = Time.timeSinceLevelLoad;
		}
 }

	
 /// <summary>
 /// Rebuilds hintGemsList with Vector2 cells as (column, row). Duplicates are not removed, so a
 /// cell found by several shapes has more chances to be picked by Hint.
 /// </summary>
 public virtual void HintPossibles()
 {
  // The list is replaced rather than appended to, so it reflects only the board as it is now.
  this.hintGemsList = new Array();
  for (int i = 0; i < match3.fieldCols; i++)
  {
   for (int j = 0; j < match3.fieldRows; j++)
   {
    // Cells inside the locked rectangle, bounds inclusive, are ignored only while addMode is on;
    // for ints, x > min-1 && x < max+1 means min <= x <= max.
    if (i > this.fieldLockedCmin - 1 && i < this.fieldLockedCmax + 1 && j > this.fieldLockedRmin - 1 && j < this.fieldLockedRmax + 1 && match3.addMode)
    {
     continue;
    }
    // Only cells whose grid name is not "unUsed" and whose cellBlocksArray entry is falsy serve as
    // anchors.
    if (!RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(this.grid[i], string.Empty, new object[] {j}), "unUsed") && !RuntimeServices.ToBool(RuntimeServices.GetSlice(this.cellBlocksArray[i], string.Empty, new object[] {j})))
    {
     Vector2 newItem;
     newItem = default(Vector2);
     // pos holds offsets around a horizontal pair at columns i and i+1: two to the left, the two
     // left diagonals, the two right diagonals, and three to the right. posrow is the same set
     // turned for a vertical pair at rows j and j+1.
     Array pos =  new Array(new object[] {new Vector2(-2, 0), new Vector2(-1, -1), new Vector2(-1, 1), new Vector2(2, -1), new Vector2(2, 1), new Vector2(3, 0)});
     Array posrow =  new Array(new object[] {new Vector2(0, -2), new Vector2(-1, -1), new Vector2(1, -1), new Vector2(-1, 2), new Vector2(1, 2), new Vector2(0, 3)});
  
     // In addMode the offsets are cut to one side near locked columns: if column i+2 is locked
     // only left-side offsets stay, else if column i-1 is locked only right-side ones. Example:
     // Cmin=4, Cmax=6, i=3 gives i+2=5, so left side only; i=7 gives i-1=6, so right side only.
     if (i + 2 > this.fieldLockedCmin - 1 && i + 2 < this.fieldLockedCmax + 1 && match3.addMode)
      pos = new Array(new object[] {new Vector2(-2, 0), new Vector2(-1, -1), new Vector2(-1, 1)});
     else if(i - 1 > this.fieldLockedCmin - 1 && i - 1 < this.fieldLockedCmax + 1 && match3.addMode)
      pos = new Array(new object[] {new Vector2(2, -1), new Vector2(2, 1), new Vector2(3, 0)});
        
     if (j + 2 > this.fieldLockedRmin - 1 && j + 2 < this.fieldLockedRmax + 1 && match3.addMode)
      posrow = new Array(new object[] {new Vector2(0, -2), new Vector2(-1, -1), new Vector2(1, -1)});
     else if(j - 1 > this.fieldLockedRmin - 1 && j - 1 < this.fieldLockedRmax + 1 && match3.addMode)
      posrow = new Array(new object[] {new Vector2(-1, 2), new Vector2(1, 2), new Vector2(0, 3)});
     
     for (int pi = 0; pi < pos.length; pi ++)
     {
      // Each offset goes to matchPattern alone, with (1,0) as the first argument. On a match the
      // cell at that offset is stored if the cell next to the pair on that side (i-1 for negative
      // x, i+2 for positive x) is used and unblocked.
      if (this.matchPattern((uint) i, (uint) j, (Array) new int[][] {new int[] {1, 0}}, (Array) new object[][] {new object[] {((Vector2) pos[pi]).x, ((Vector2) pos[pi]).y}}))
      {
       if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", ((Vector2) pos[pi]).x, (float) 0)) && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(this.grid[i - 1], string.Empty, new object[] {j}), "unUsed") && !RuntimeServices.ToBool(RuntimeServices.GetSlice(this.cellBlocksArray[i - 1], string.Empty, new object[] {j})))
       {
        // Stored as (i+x, j+y); e.g. i=5, j=2 with offset (-1,1) gives (4,3).
        newItem = new Vector2(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", i, ((Vector2) pos[pi]).x)), RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", j, ((Vector2) pos[pi]).y)));
        this.hintGemsList.Push(newItem);
       }
       else if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", ((Vector2) pos[pi]).x, (float) 0)) && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(this.grid[i + 2], string.Empty, new object[] {j}), "unUsed") && !RuntimeServices.ToBool(RuntimeServices.GetSlice(this.cellBlocksArray[i + 2], string.Empty, new object[] {j})))
       {
        newItem = new Vector2(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", i, ((Vector2) pos[pi]).x)), RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", j, ((Vector2) pos[pi]).y)));
        this.hintGemsList.Push(newItem);
       }
      }
     }

			// Gap case: with (2,0) and (1,-1) the stored cell is the diagonal one, (i+1, j-1), and
			// the gap cell (i+1, j) must be used and unblocked. The next block does the same with
			// (1,1).
			if (this.matchPattern((uint) i, (uint) j, (Array) new int[][] {new int[] {2, 0}}, (Array) new int[][] {new int[] {1, -1}}) && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(this.grid[i + 1], string.Empty, new object[] {j}), "unUsed") && !RuntimeServices.ToBool(RuntimeServices.GetSlice(this.cellBlocksArray[i + 1], string.Empty, new object[] {j})))
			{
				newItem = new Vector2(i + 1, j - 1);
				this.hintGemsList.Push(newItem);
			}

			if (this.matchPattern((uint) i, (uint) j, (Array) new int[][] {new int[] {2, 0}}, (Array) new int[][] {new int[] {1, 1}}) && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(this.grid[i + 1], string.Empty, new object[] {j}), "unUsed") && !RuntimeServices.ToBool(RuntimeServices.GetSlice(this.cellBlocksArray[i + 1], string.Empty, new object[] {j})))
			{
				newItem = new Vector2(i + 1, j + 1);
				this.hintGemsList.Push(newItem);
			}

      // Vertical counterpart of the pos loop; the side check uses row j-1 for negative y and row
      // j+2 for positive y.
      for (int pj = 0; pj< posrow.length; pj ++)
      {
       if (this.matchPattern((uint) i, (uint) j, (Array) new int[][] {new int[] {0, 1}}, (Array) new object[][] {new object[] {((Vector2) posrow[pj]).x, ((Vector2) posrow[pj]).y}}))
       {
        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", ((Vector2) posrow[pj]).y, (float) 0)) && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(this.grid[i], string.Empty, new object[] {j - 1}), "unUsed") && !RuntimeServices.ToBool(RuntimeServices.GetSlice(this.cellBlocksArray[i], string.Empty, new object[] {j - 1})))
        {
         newItem = new Vector2(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", i, ((Vector2) posrow[pj]).x)), RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", j, ((Vector2) posrow[pj]).y)));
         this.hintGemsList.Push(newItem);
        }
        else if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", ((Vector2) posrow[pj]).y, (float) 0)) && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(this.grid[i], string.Empty, new object[] {j + 2}), "unUsed") && !RuntimeServices.ToBool(RuntimeServices.GetSlice(this.cellBlocksArray[i], string.Empty, new object[] {j + 2})))
        {
         newItem = new Vector2(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", i, ((Vector2) posrow[pj]).x)), RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", j, ((Vector2) posrow[pj]).y)));
         this.hintGemsList.Push(newItem);
        } 
       }
      }

			// Vertical gap: (0,2) with (-1,1) or (1,1) stores (i-1, j+1) or (i+1, j+1), and the
			// gap cell (i, j+1) must be used and unblocked.
			if (this.matchPattern((uint) i, (uint) j, (Array) new int[][] {new int[] {0, 2}}, (Array) new int[][] {new int[] {-1, 1}}) && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(this.grid[i], string.Empty, new object[] {j + 1}), "unUsed") && !RuntimeServices.ToBool(RuntimeServices.GetSlice(this.cellBlocksArray[i], string.Empty, new object[] {j + 1})))
			{
				newItem = new Vector2(i - 1, j + 1);
				this.hintGemsList.Push(newItem);
			}

			if (this.matchPattern((uint) i, (uint) j, (Array) new int[][] {new int[] {0, 2}}, (Array) new int[][] {new int[] {1, 1}}) && !RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(this.grid[i], string.Empty, new object[] {j + 1}), "unUsed") && !RuntimeServices.ToBool(RuntimeServices.GetSlice(this.cellBlocksArray[i], string.Empty, new object[] {j + 1})))
			{
				newItem = new Vector2(i + 1, j + 1);
				this.hintGemsList.Push(newItem);
			}

			// A bomb gem, one of the four listed names, is stored as its own cell.
			if(RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(this.grid[i], string.Empty, new object[] {j}), "GemBomb01") || RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(this.grid[i], string.Empty, new object[] {j}), "GemBomb02") || RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(this.grid[i], string.Empty, new object[] {j}), "GemBomb03") || RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(this.grid[i], string.Empty, new object[] {j}), "GemBomb04"))
			{
				newItem = new Vector2(i, j);
				this.hintGemsList.Push(newItem);
			}
    }
   }
  }
 }
	
 /// <summary>
 /// Rebuilds hintGemsList with Vector3 entries (column, row, direction code) for chain mode. The
 /// first pass walks each row column by column, and the second walks each column row by row. In
 /// both passes j is the column and i the row, so grid and cellBlocksArray are indexed [j][i].
 /// </summary>
 public virtual void HintPossiblesChaine()
 {
  //global var for this script
  this.hintGemsList = new Array();

  //variables
  int i = 0;
  int j;
  Vector3 newItem;
  int skip= default(int);
	//lecture colones
  for (;i < match3.fieldRows; i++)
  {
			 for (j = 0; j < match3.fieldCols; j++)
			 {
				//prevent adding block when add mode and block is in zone
	    	if (j > this.fieldLockedCmin - 1 && j < this.fieldLockedCmax + 1 && i > this.fieldLockedRmin - 1 && i < this.fieldLockedRmax + 1 && match3.addMode)
	     	continue;
					
	    	// Same anchor rule as in HintPossibles: not "unUsed" and not blocked.
	    	if (!RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(this.grid[j], string.Empty, new object[] {i}), "unUsed") && !RuntimeServices.ToBool(RuntimeServices.GetSlice(this.cellBlocksArray[j], string.Empty, new object[] {i})))
	    	{
	     		newItem = new Vector3();
	     		skip = 0;
	     		
	     		//checking zone vertical 1 bloc ect
	     		if (this.matchPattern((uint) j, (uint) i, (Array) new int[][] { new int[] { 1, 0 } }, (Array) new int[][] { new int[] { 1, 1 }, new int[] {1,-1} }))
	     		{
							// Direction 1 is stored at the anchor (j, i) for the (1,1)/(1,-1) and
							// (2,0) shapes, while the (0,1)/(0,-1) shape stores the neighbour
							// (j+1, i) with direction -1.
							newItem = new Vector3(j,i,1);
							this.hintGemsList.Push(newItem);
							// skip passes over the cells already used by a found pattern, so overlapping
							// hits in the same run are not listed twice. The last matching pattern
							// sets the skip, and j += skip is added on top of the loop's own
							// increment.
							skip = 1;//check after j = j + skip
		     	}
		     	if (this.matchPattern((uint) j, (uint) i, (Array) new int[][] { new int[] { 1, 0 } }, (Array) new int[][] { new int[] { 2, 0 } }))
		     	{
							newItem = new Vector3(j,i,1);
							this.hintGemsList.Push(newItem);
							skip = 2;//check after j = j + skip
						}
						if (this.matchPattern((uint) j, (uint) i, (Array) new int[][] { new int[] { 1, 0 } }, (Array) new int[][] { new int[] { 0, 1 } , new int[] {0,-1}}))
						{
							newItem = new Vector3(j+1,i,-1);
							this.hintGemsList.Push(newItem);
							skip = 1;//check after j = j + skip
						}
	      	
	     		// Example: an anchor at j=2 that matches only the third shape sets skip to 1, so j
	     		// becomes 3 here and 4 after the loop step, and column 3 is never an anchor in
	     		// this row.
	     		j = j + skip;
	    	}
	  }
  }
  
  //lecture lignes
  for (j = 0; j < match3.fieldCols; j++)
  {
			 // Column pass: the same three checks turned by 90 degrees, with (0,1) as the first
			 // argument.
			 for (i = 0; i < match3.fieldRows; i++)
			 {
				//prevent adding block when add mode and block is in zone
	    	if (j > this.fieldLockedCmin - 1 && j < this.fieldLockedCmax + 1 && i > this.fieldLockedRmin - 1 && i < this.fieldLockedRmax + 1 && match3.addMode)
	     	continue;
					
	    	if (!RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(this.grid[j], string.Empty, new object[] {i}), "unUsed") && !RuntimeServices.ToBool(RuntimeServices.GetSlice(this.cellBlocksArray[j], string.Empty, new object[] {i})))
	    	{
	     		newItem = new Vector3();
	     		skip = 0;
	     		
	     		//checking zone vertical 1 bloc ect
	     		if (this.matchPattern((uint) j, (uint) i, (Array) new int[][] { new int[] { 0, 1 } }, (Array) new int[][] { new int[] { -1, 1 }, new int[] {1,1} }))
	     		{
							// Direction 2 is stored at the anchor for the (-1,1)/(1,1) and (0,2)
							// shapes; the (-1,0)/(1,0) shape stores the next row's cell, (j, i+1),
							// with direction -2.
							newItem = new Vector3(j,i,2);
							this.hintGemsList.Push(newItem);
							skip = 1;//check after i = i + skip
		     	}
		     	if (this.matchPattern((uint) j, (uint) i, (Array) new int[][] { new int[] { 0, 1 } }, (Array) new int[][] { new int[] { 0, 2 } }))
		     	{
							newItem = new Vector3(j,i,2);
							this.hintGemsList.Push(newItem);
							skip = 2;//check after i = i + skip
						}
						if (this.matchPattern((uint) j, (uint) i, (Array) new int[][] { new int[] { 0, 1 } }, (Array) new int[][] { new int[] { -1, 0 } , new int[] {1,0}}))
						{
							newItem = new Vector3(j,i+1,-2);
							this.hintGemsList.Push(newItem);
							skip = 1;//check after i = i + skip
						}
	      	
	     		// As in the row pass, the skip is added on top of the loop's own i++, so a skip of
	     		// 2 advances three cells.
	     		i = i + skip;
	    	}
	  }
  }

 }
}
