/*
 * Turns mouse input on the board into gem selections, swaps and bomb triggers. clickGem has two
 * paths. A button release while clickNoDrag is set counts as a click; otherwise, while gemActive
 * is set, a press point and a drag direction pick a neighbor to swap with. Both paths map a world
 * point to a column i and row j. They then reject cells that are unused, blocked, listed in
 * noClickGems, pushed back in depth, or inside the locked area in addMode, and record picks in the
 * shared selectGem01 and selectGem02 arrays. The drag path sets clickNoDrag when its press lands
 * on the board, which the click path needs on a later release.
 */
using System;

public partial class match3 : UnityEngine.MonoBehaviour {

/// <summary>
/// Compares with the Boo runtime's == rules instead of C# reference equality on the boxed values
/// held in the UnityScript arrays.
/// </summary>
private static bool sameValue(object left, object right) {
		return Boo.Lang.Runtime.RuntimeServices.EqualityOperator(left, right);
}

/// <summary>
/// Uses the Boo runtime truth test, under which a null cell reads as not set.
/// </summary>
private static bool isSet(object value) {
		return Boo.Lang.Runtime.RuntimeServices.ToBool(value);
}

/// <summary>
/// A cell may hold either a GameObject or a component; both resolve to the child transform named
/// "plane", and Transform.Find returns null when there is none.
/// </summary>
private static UnityEngine.Transform planeOf(object sprite) {
		if (sprite is UnityEngine.GameObject) {
			return ((UnityEngine.GameObject)sprite).transform.Find("plane");
		}
		return ((UnityEngine.Component)sprite).transform.Find("plane");
}

virtual public void clickGem () {
		// A release only counts as a click when clickNoDrag was set by an earlier press on the
		// board in the gemActive branch, which clears it again after a drag swap.
		if (UnityEngine.Input.GetMouseButtonUp(0) && clickNoDrag) {
			isDragging = true;
			UnityEngine.Ray ray = UnityEngine.Camera.main.ScreenPointToRay (UnityEngine.Input.mousePosition);
			bool isInBoard=true;
			// The board spans half a spacing beyond the first and last cell centers; a point on or
			// past any edge falls through to gemSelection=false below.
			if (!(ray.origin.x <= match3.offsetX - 0.5f * spacing)) {
				if (!(ray.origin.x >= match3.offsetX + (fieldCols-1) * spacing + 0.5f * spacing)) {
					if (!(ray.origin.y <= match3.offsetY - 0.5f * spacing)) {
						if (!(ray.origin.y >= match3.offsetY + (fieldRows-1) * spacing + 0.5f * spacing)) {						
							hintDelete=true;
							hintlastTime=UnityEngine.Time.timeSinceLevelLoad;
							// Ceil of the shifted position picks the cell whose center is nearest:
							// with offsetX 0 and spacing 1, x = 1.6 gives ceil(1.1) = 2 and x =
							// 2.3 gives ceil(1.8) = 2, so column 2 covers (1.5, 2.5].
							int i = (int)(UnityEngine.Mathf.Ceil ((ray.origin.x - match3.offsetX - 0.5f *spacing ) / match3.spacing));
							int j = (int)(UnityEngine.Mathf.Ceil ((ray.origin.y - match3.offsetY - 0.5f * spacing ) / match3.spacing));	
							string gridType = (string)cellAt(grid, i, j);
							// noClickGems entries are compared with the column index i alone, and
							// the null-sprite test is only reached through this loop.
							if (!sameValue(cellAt(grid, i, j), "unUsed") && !isSet(cellAt(cellBlocksArray, i, j))) {
								for (int h=0; h< noClickGems.length; h++){	
									if (sameValue(noClickGems[h], i) || sameValue(cellAt(spriteArray, i, j), null)) {isInBoard=false;}
								}
							}else{isInBoard=false;}
							if (isSet(cellAt(spriteArray, i, j))){	
									UnityEngine.Transform plane= planeOf(cellAt(spriteArray, i, j));
									// A sprite whose plane child sits at local z below -5 cannot
									// be picked.
									if (!(plane.transform.localPosition.z>=-5)){isInBoard=false;}				
							}
							// Bounds are inclusive, i from fieldLockedCmin through fieldLockedCmax
							// and likewise for rows, and the area only blocks input while addMode
							// is set.
							if (i > fieldLockedCmin - 1 && i < fieldLockedCmax + 1) {
								if (j > fieldLockedRmin - 1 && j < fieldLockedRmax + 1) {
									if (addMode) {
										isInBoard = false;
									}					
								}
							}					
							if (isInBoard) {
								selectGem01 = new UnityScript.Lang.Array(new object[]{i,j,gridType});	
								gemSelection=true;
								// Picking the same cell twice in a row fires it if its type is one
								// of the three bomb names; each fired bomb costs one move and
								// increments unFortGemMode.
								if (sameValue(selectGem01[0], selectGem02[0]) && sameValue(selectGem01[1], selectGem02[1]) && sameValue(selectGem01[2], selectGem02[2])) {
									C15chips = 0;
									dontLookTime = 0;
									if (sameValue(selectGem01 [2], "GemBomb01")) {
										Bomb01 (Convert.ToUInt32(selectGem01 [0]),Convert.ToUInt32(selectGem01 [1]));
										MoveCount--;
										unFortGemMode ++;
										a1=1;
									} else if (sameValue(selectGem01 [2], "GemBomb02")) {					
										Bomb02 (Convert.ToUInt32(selectGem01 [0]),Convert.ToUInt32(selectGem01 [1]),(uint)(match3.fieldCols + 1) ,(uint)(match3.fieldCols + 1));
										MoveCount--;
										unFortGemMode ++;
										a1=1;
									} else if (sameValue(selectGem01 [2], "GemBomb04")) {
										Bomb04 (Convert.ToUInt32(selectGem01 [0]),Convert.ToUInt32(selectGem01 [1]),(uint)(match3.fieldCols + 1) ,(uint)(match3.fieldCols + 1));
										MoveCount--;
										unFortGemMode ++;
										a1=1;
									}
									// The reset column fieldCols+1 lies past the last column
									// fieldCols-1, so it never equals a real column and differs
									// from any by at least 2, failing both the same-cell and
									// adjacency tests on the next click.
									selectGem01 = new UnityScript.Lang.Array(new object[]{fieldCols+1,0,"unselect"});	
									selectGem02 = new UnityScript.Lang.Array(new object[]{fieldCols+1,4,"unselect"});	
									gemSelection=false;
								} else if (sameValue(selectGem01 [1], selectGem02 [1]) &&  UnityEngine.Mathf.Abs (Convert.ToInt32(selectGem01 [0]) - Convert.ToInt32(selectGem02 [0]))==1) {									
									makeSwap ();
									selectGem01 = new UnityScript.Lang.Array(new object[]{fieldCols+1,0,"unselect"});	
									selectGem02 = new UnityScript.Lang.Array(new object[]{fieldCols+1,4,"unselect"});	
									gemSelection=false;									
								} else if (sameValue(selectGem01 [0], selectGem02 [0]) &&  UnityEngine.Mathf.Abs (Convert.ToInt32(selectGem01 [1]) - Convert.ToInt32(selectGem02 [1]))==1) {	
									makeSwap ();
									selectGem01 = new UnityScript.Lang.Array(new object[]{fieldCols+1,0,"unselect"});	
									selectGem02 = new UnityScript.Lang.Array(new object[]{fieldCols+1,4,"unselect"});	
									gemSelection=false;	
								} else {
									// A non-adjacent pick becomes the remembered selection, so the
									// next click is compared against it.
									selectGem02[0] = selectGem01[0];
									selectGem02[1] = selectGem01[1];
									selectGem02[2] = selectGem01[2];
									gemSelection=true;
								}
							}
							// Any click inside the board returns here, so gemSelection keeps the
							// value set above.
							return;
						}
					}
				}
			}
			gemSelection=false;
		}else if (gemActive) {
			UnityEngine.Ray ray = UnityEngine.Camera.main.ScreenPointToRay (UnityEngine.Input.mousePosition);
			int colStep=0;
			int rowStep=0;
			// clickOne latches the press position once; until clickOne is set again, later calls
			// compare against this posMouse.
			if (clickOne){
				posMouse = new UnityEngine.Vector2(ray.origin.x, ray.origin.y);
				clickOne=false;	
			}			
			if (!(posMouse.x <= match3.offsetX - 0.5f * spacing)) {
				if (!(posMouse.x >= match3.offsetX + (fieldCols-1) * spacing + 0.5f * spacing)) {
					if (!(posMouse.y <= match3.offsetY - 0.5f * spacing)) {
						if (!(posMouse.y >= match3.offsetY + (fieldRows-1) * spacing + 0.5f * spacing)) {
							bool isInBoard = true;
							clickNoDrag=true;
							int i = (int)(UnityEngine.Mathf.Ceil ((posMouse.x - match3.offsetX - 0.5f * spacing) / match3.spacing));
							int j = (int)(UnityEngine.Mathf.Ceil ((posMouse.y - match3.offsetY - 0.5f * spacing) / match3.spacing));
							string gridType = (string)cellAt(grid, i, j);
							if (!sameValue(cellAt(grid, i, j), "unUsed") && !isSet(cellAt(cellBlocksArray, i, j))) {
								for (int h=0; h< noClickGems.length; h++){	
									if (sameValue(noClickGems[h], i) || sameValue(cellAt(spriteArray, i, j), null)) {isInBoard=false;}
								}
							}else{isInBoard=false;}
							if (isSet(cellAt(spriteArray, i, j))){	
									UnityEngine.Transform plane= planeOf(cellAt(spriteArray, i, j));
									if (!(plane.transform.localPosition.z>=-5)){isInBoard=false;}				
							}
							if (i > fieldLockedCmin - 1 && i < fieldLockedCmax + 1) {
								if (j > fieldLockedRmin - 1 && j < fieldLockedRmax + 1) {
									if (addMode) {
										isInBoard = false;
									}					
								}
							}							
							// A drag counts as horizontal when x moved more than 10 units and y
							// less than 10; the sign of the x difference sets colStep to -1 or +1.
							// The same rule with axes swapped sets rowStep. The drag end is read
							// from ray2, not from this frame's ray.
							if (!(UnityEngine.Mathf.Abs (posMouse.x - ray2.origin.x) <= 10) && !(UnityEngine.Mathf.Abs (posMouse.y - ray2.origin.y) >= 10)){
								if(!(posMouse.x - ray2.origin.x <= 0)){
									colStep=-1;
								}else if(!(posMouse.x - ray2.origin.x >= 0)){
									colStep=1;
								}rowStep=0;
								secondDrag=true;
							} else if (!(UnityEngine.Mathf.Abs (posMouse.x - ray2.origin.x) >= 10) && !(UnityEngine.Mathf.Abs (posMouse.y - ray2.origin.y) <= 10)){
								if(!(posMouse.y - ray2.origin.y <= 0)){
									rowStep=-1;
								}else if(!(posMouse.y - ray2.origin.y >= 0)){
									rowStep=1;
								}colStep=0;
								secondDrag=true;
							}
							// With both steps 0 this tests the pressed cell itself.
							if (i + colStep  > fieldLockedCmin - 1 && i + colStep < fieldLockedCmax + 1) {
								if (j + rowStep > fieldLockedRmin - 1 && j + rowStep < fieldLockedRmax + 1) {
									if (addMode) {
										secondDrag = false;
									}					
								}
							}														
							// The target must lie on the board, be used and unblocked, and not sit
							// below depth -5, otherwise the swap is cancelled.
							if (i + colStep < 0 || i + colStep > fieldCols - 1 || j + rowStep < 0 || j + rowStep > fieldRows-1
								|| sameValue(cellAt(grid, i + colStep, j + rowStep), "unUsed")
								|| isSet(cellAt(cellBlocksArray, i + colStep, j + rowStep))) {
								secondDrag=false;
							} else if (isSet(cellAt(spriteArray, i + colStep, j + rowStep))){	
									UnityEngine.Transform plane= planeOf(cellAt(spriteArray, i + colStep, j + rowStep));
									if (!(plane.transform.localPosition.z>=-5)){secondDrag=false;}				
							}							
							if (isInBoard && secondDrag ) {				
								selectGem01 = new UnityScript.Lang.Array(new object[]{i,j,gridType});	
								hintDelete=true;
								hintlastTime=UnityEngine.Time.timeSinceLevelLoad;
								// The target is bounds-checked again from the stored selection; a
								// null sprite there leaves both selections and gemActive
								// unchanged.
								if ((Convert.ToInt32(selectGem01[0]) + colStep < fieldCols) && (Convert.ToInt32(selectGem01[0]) + colStep >= 0) && (Convert.ToInt32(selectGem01[1]) + rowStep < fieldRows) && (Convert.ToInt32(selectGem01[1]) + rowStep >= 0)) {
									int iNew=Convert.ToInt32(selectGem01[0]) + colStep;
									int jNew=Convert.ToInt32(selectGem01[1]) + rowStep;
									if (!sameValue(cellAt(spriteArray, iNew, jNew), null)) {
										selectGem02[0] = iNew;
										selectGem02[1] = jNew;
										selectGem02[2] = cellAt(grid, iNew, jNew);
										// Both selections are filled before makeSwap runs and
										// reset only after it returns; clearing gemActive stops
										// further drag handling.
										isDragging=false;
										makeSwap();
										clickNoDrag=false;
										selectGem01 = new UnityScript.Lang.Array(new object[]{fieldCols+1,0,"unselect"});	
										selectGem02 = new UnityScript.Lang.Array(new object[]{fieldCols+1,4,"unselect"});	
										gemActive =false;
									} 
								}
							}				
						}
					}
				}
			}
		}
	}
}
