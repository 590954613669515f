/*
 * Removes matched gems from the board and then settles what follows from the removal.
 * findAndRemoveMatches builds parallel lists of matched groups and their coordinates, adds the
 * pending bomb list as one more group, and then handles each cell in turn. For each cell it scores
 * it, breaks background or wall cells, destroys the sprite, sets the grid slot to "null" and
 * queues the cell for affectAbove to refill. After that it places bombs, chains them, drops gems
 * and checks for possible moves. checkNoMoreMoves is called repeatedly and moves the shared
 * noMMcheck state forward on a timer.
 */
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

public partial class match3 : MonoBehaviour{
	/// <summary>
	/// Reads element index of a late-bound array through the Boo runtime slice call; setSlotAt
	/// below writes one the same way.
	/// </summary>
	private static object slotAt(object row,object index) {
		return RuntimeServices.GetSlice(row,string.Empty,new object[]{index});
	}
	private static void setSlotAt(object row,object index,object value) {
		RuntimeServices.SetSlice(row,string.Empty,new object[]{index,value});
	}
	private static object propOf(object target,string name) {
		return UnityRuntimeServices.GetProperty(target,name);
	}
	/// <summary>
	/// Uses the runtime equality operator, so a grid cell holding a string compares with "null",
	/// "unUsed" or a gem name by value.
	/// </summary>
	private static bool sameAs(object a,object b) {
		return RuntimeServices.EqualityOperator(a,b);
	}
	/// <summary>
	/// Values that are not already a UnityEngine.Object are coerced by the runtime first, so
	/// Destroy receives the right type.
	/// </summary>
	private static Object asUnityObject(object value) {
		if(!(value is Object)) value=RuntimeServices.Coerce(value,typeof(Object));
		return (Object)value;
	}
	public virtual void findAndRemoveMatches() {
		// ---find matches---------------------------
		isDown=false;
		// madeMove stays false until the whole pass, including refilling and the possible-moves
		// check, has finished at the end of the method.
		madeMove=false;
		// symbolCan is true only across group selection, so addSymbols runs while it is set and is
		// closed again below.
		symbolCan=true;
		int cellSoundSet=0;
		int matchSoundSet=0;
		Array matchGemList=null;
		// matchGemIndList parallels matchGemList: entry [i][j] holds the x,y of gem [i][j]. In
		// chain mode both come from the chain lists, and a first chain longer than 2 gets a symbol
		// at its first cell.
		if(!M3Chaine) matchGemList=lookForMatches(0,fieldCols,0,fieldRows); else {
			matchGemList=chaineList;
			matchGemIndList=chaineListInd;
			if(chaineListInd.length>0 && RuntimeServices.UnboxInt32(propOf(chaineListInd[0],"length"))>2) addSymbols(RuntimeServices.UnboxInt32(propOf(slotAt(chaineListInd[0],0),"x")),RuntimeServices.UnboxInt32(propOf(slotAt(chaineListInd[0],0),"y")));
		}
		symbolCan=false;
		// Both bomb lists are pushed together so the indices stay aligned; queued bomb deletions
		// become the last group of this pass.
		matchGemList.Push(bombDelList);
		matchGemIndList.Push(bombDelListInd);
		for(int i=0; i<matchGemList.length; i++) {
		for(int j=0; j<RuntimeServices.UnboxInt32(propOf(matchGemList[i],"length")); j++) {
			dontLookTime=0;
			int x=RuntimeServices.UnboxInt32(propOf(slotAt(matchGemIndList[i],j),"x"));
			int y=RuntimeServices.UnboxInt32(propOf(slotAt(matchGemIndList[i],j),"y"));
			// A cell is removed only when its entry and sprite are not "null", the grid cell is
			// not "unUsed" and no block covers it; a covered cell loses its block instead (else
			// branch further down).
			if(!sameAs(slotAt(matchGemList[i],j),"null") && !sameAs(slotAt(spriteArray[x],y),"null") && !sameAs(slotAt(grid[x],y),"unUsed") && !isSet(slotAt(cellBlocksArray[x],y))) { 
				// bomb & symbol
				if(matchSoundSet==0) {
					// matchSoundSet and cellSoundSet make each sound trigger once per call, not
					// once per gem.
					music_sounds_match3.numSoundM3m=1;
					matchSoundSet=1;
				}
				// Bomb scoring rises by tier: GemBomb01 gives 5 points, 02 gives 10, 03 gives 20
				// and 04 gives 30, counted in pointsStatistics[2..5] with numSoundM3b 1..4; only
				// 01 and 02 spawn a particle here.
				if(sameAs(slotAt(grid[x],y),"GemBomb01")) {
					Object.Instantiate(Resources.Load("particles/match3/p_bomb01"),new Vector3(x*spacing+offsetX,y*spacing+offsetY,400),Quaternion.Euler(0,0,0));
					pointsCount=pointsCount+5;
					pointsStatistics[2]=RuntimeServices.InvokeBinaryOperator("op_Addition",pointsStatistics[2],1);
					music_sounds_match3.numSoundM3b=1;
					bonusFreezeCount++;
					bonusSwapCount++;
					// The swap-bonus flow effect appears only while bonusSwapCount is still below
					// the menu's requirement.
					if(bonusSwapCount<m3_menu.bonusSNeed && m3_menu.BonusHave>=2 && m3_menu.studyBonusHave>1) createSmth("particles/match3/p_bonusSFlow",x*spacing+offsetX,y*spacing+offsetY,300);
				}
				else if(sameAs(slotAt(grid[x],y),"GemBomb02")) {
					Object.Instantiate(Resources.Load("particles/match3/p_bomb02"),new Vector3(x*spacing+offsetX,y*spacing+offsetY,400),Quaternion.Euler(0,0,0));
					pointsCount=pointsCount+10;
					pointsStatistics[3]=RuntimeServices.InvokeBinaryOperator("op_Addition",pointsStatistics[3],1);
					music_sounds_match3.numSoundM3b=2;
					bonusFreezeCount++;
					bonusSwapCount++;
					if(bonusSwapCount<m3_menu.bonusSNeed && m3_menu.BonusHave>=2 && m3_menu.studyBonusHave>1) createSmth("particles/match3/p_bonusSFlow",x*spacing+offsetX,y*spacing+offsetY,300);
				}
				else if(sameAs(slotAt(grid[x],y),"GemBomb03")) {
					pointsCount=pointsCount+20;
					pointsStatistics[4]=RuntimeServices.InvokeBinaryOperator("op_Addition",pointsStatistics[4],1);
					music_sounds_match3.numSoundM3b=3;
					bonusFreezeCount++;
					bonusSwapCount++;
					if(bonusSwapCount<m3_menu.bonusSNeed && m3_menu.BonusHave>=2 && m3_menu.studyBonusHave>1) createSmth("particles/match3/p_bonusSFlow",x*spacing+offsetX,y*spacing+offsetY,300);
				}
				else if(sameAs(slotAt(grid[x],y),"GemBomb04")) {
					pointsCount=pointsCount+30;
					pointsStatistics[5]=RuntimeServices.InvokeBinaryOperator("op_Addition",pointsStatistics[5],1);
					music_sounds_match3.numSoundM3b=4;
					bonusFreezeCount++;
					bonusSwapCount++;
					if(bonusSwapCount<m3_menu.bonusSNeed && m3_menu.BonusHave>=2 && m3_menu.studyBonusHave>1) createSmth("particles/match3/p_bonusSFlow",x*spacing+offsetX,y*spacing+offsetY,300);
				}
				C15chips++;
				bonusLightningCount++;
				rememberStatistics(x,y);
				saveAcheves();
				// Without a dark cell, a light cell under the gem breaks for 25 points and lowers
				// cellsLeft; otherwise a gem-break or bomb-break effect plays. A dark cell is
				// destroyed instead.
				if(!isSet(slotAt(cellDarkArray[x],y))) { //light bg
					if(isSet(slotAt(cellArray[x],y))) {
						Object.Instantiate(Resources.Load("particles/match3/p_cell_broke"),new Vector3(x*spacing+offsetX,y*spacing+offsetY,400),Quaternion.Euler(0,0,0));
						pointsCount=pointsCount+25;
						pointsStatistics[0]=RuntimeServices.InvokeBinaryOperator("op_Addition",pointsStatistics[0],1);
						Destroy(asUnityObject(slotAt(cellArray[x],y)));
						//bg sound1
						if(cellSoundSet==0) {
							music_sounds_match3.numSoundM3=17;
							cellSoundSet=1;
						}
						cellsLeft--;
					}
					else if(!isSet(slotAt(cellArray[x],y))) {
						int inBombList=0;
						// inBombList becomes 1 when this cell is in the bomb list, choosing the bomb-break
						// effect over the gem-break one.
						for(int s=0; s<bombDelList.length; s++) if(sameAs(propOf(bombDelListInd[s],"x"),x) && sameAs(propOf(bombDelListInd[s],"y"),y)) inBombList=1;
						if(!sameAs(slotAt(grid[x],y),"null")) {
							if(inBombList==1) Object.Instantiate(Resources.Load("particles/match3/p_bomb_broke"),new Vector3(x*spacing+offsetX,y*spacing+offsetY,390),Quaternion.Euler(180,0,0));
							else if(inBombList==0) Object.Instantiate(Resources.Load("particles/match3/p_gem_broke"),new Vector3(x*spacing+offsetX,y*spacing+offsetY,390),Quaternion.Euler(180,0,0));
						}
					}
				}
				else if(isSet(slotAt(cellDarkArray[x],y))) {
					Destroy(asUnityObject(slotAt(cellDarkArray[x],y)));
					createSmth("particles/match3/p_cell3_broke",x*spacing+offsetX,y*spacing+offsetY,250);
					music_sounds_match3.numSoundM3c2=1;
				}
				//MoveCountMode-->BG
				if(MoveCountMode==true || addModeBright==true) {
					// A gem whose "plane" child has more than one child counts as bright: 100
					// points, and brightCount goes down by one.
					Transform plane=((GameObject)slotAt(spriteArray[x],y)).transform.Find("plane");
					if(plane.transform.childCount>1) {
						BrightGemsCount++;
						pointsCount=pointsCount+100;
						pointsStatistics[6]=RuntimeServices.InvokeBinaryOperator("op_Addition",pointsStatistics[6],1);
						brightCount--;
						createSmth("particles/match3/p_brightGemBoom",x*spacing+offsetX,y*spacing+offsetY,300);
						music_sounds_match3.numSoundM3=61;
					}
				}
				// remove gem & cell
				Destroy(asUnityObject(slotAt(spriteArray[x],y)));
				// affectAboveListInd keeps the column so affectAbove knows which columns to shift.
				// Resetting delayNoPossibles and noMMcheck restarts the no-moves check, and fxOnce
				// lets addModeBombs play its effect again.
				setSlotAt(grid[x],y,"null");
				affectAboveList.Push(slotAt(matchGemList[i],j));
				affectAboveListInd.Push(x);
				delayNoPossibles=0;
				noMMcheck=0;
				fxOnce=true;
				BrightGemsTime=0;
				brightCheck=0;
				//-----------------free
				if(m3_button_freeze.bonusFreeze==10 && MoveCountMode==false && addModeBright==false) {
					// Unity's Destroy takes effect after the current frame, so the sprite
					// destroyed above can still be read here. freezeGemPos is set to (99,99)
					// whenever bonusFreeze is 10; bonusFreeze drops to 1 only for a bright gem.
					Transform plane=((GameObject)slotAt(spriteArray[x],y)).transform.Find("plane");
					freezeGemPos=new Vector2(99,99);
					if(plane.transform.childCount>1) {
						m3_button_freeze.bonusFreeze=1;
						createSmth("particles/match3/p_bonusFFlow",x*spacing+offsetX,y*spacing+offsetY,300);
					}
				}
				// remove wall
				if(x+1<fieldCols && isSet(slotAt(cellBlocksArray[x+1],y)) && sameAs(slotAt(levels.currentLevelcell[x+1],y),"cell1")) {
					Destroy(asUnityObject(slotAt(cellBlocksArray[x+1],y)));
					music_sounds_match3.numSoundM3c=1;
					createSmth("particles/match3/p_cell1_broke",(x+1)*spacing+offsetX,y*spacing+offsetY,250);
				}
				if(x-1>=0 && isSet(slotAt(cellBlocksArray[x-1],y)) && sameAs(slotAt(levels.currentLevelcell[x-1],y),"cell1")) {
					Destroy(asUnityObject(slotAt(cellBlocksArray[x-1],y)));
					music_sounds_match3.numSoundM3c=1;
					createSmth("particles/match3/p_cell1_broke",(x-1)*spacing+offsetX,y*spacing+offsetY,250);
				}
				if(y+1<fieldRows && isSet(slotAt(cellBlocksArray[x],y+1)) && sameAs(slotAt(levels.currentLevelcell[x],y+1),"cell1")) {
					Destroy(asUnityObject(slotAt(cellBlocksArray[x],y+1)));
					music_sounds_match3.numSoundM3c=1;
					createSmth("particles/match3/p_cell1_broke",x*spacing+offsetX,(y+1)*spacing+offsetY,250);
				}
				if(y-1>=0 && isSet(slotAt(cellBlocksArray[x],y-1)) && sameAs(slotAt(levels.currentLevelcell[x],y-1),"cell1")) {
					Destroy(asUnityObject(slotAt(cellBlocksArray[x],y-1)));
					music_sounds_match3.numSoundM3c=1;
					createSmth("particles/match3/p_cell1_broke",x*spacing+offsetX,(y-1)*spacing+offsetY,250);
				}
			}
			else if(isSet(slotAt(cellBlocksArray[x],y))) {
				// The block is removed but the gem under it stays; the effect and sound follow the
				// level's cell type, cell2 or cell1.
				Destroy(asUnityObject(slotAt(cellBlocksArray[x],y)));
				if(sameAs(slotAt(levels.currentLevelcell[x],y),"cell2")) {
					music_sounds_match3.numSoundM3c=2;
					createSmth("particles/match3/p_cell2_broke",x*spacing+offsetX,y*spacing+offsetY,250);
				}
				else if(sameAs(slotAt(levels.currentLevelcell[x],y),"cell1")) {
					music_sounds_match3.numSoundM3c=1;
					createSmth("particles/match3/p_cell1_broke",x*spacing+offsetX,y*spacing+offsetY,250);
				}
			}
		}
		// These are reset after each group, so gem drops wait until the removals are done.
		delayAbove=0;
		canAbove=1;
		}
		// New bombs are created only outside chain mode, but ChainBombs runs in both modes.
		if(!M3Chaine) AddBombs();
		ChainBombs();
		// ---check down--------
		if(!lockAbove) {
			// With addNG set, affectAbove runs a second time before new gems are added.
			affectAbove();
			if(addNG==true) {
				affectAbove();
				addNewGems();
			}
		}
		MoveDownNewGemsTime=Time.timeSinceLevelLoad;
		// --check possibles---------
		if(!M3Chaine && noMMcheck==0) { if(!lookForPossibles()) noMMcheck=1; else noMMcheck=-1; }
		else if(M3Chaine==true) {
			// In chain mode, an empty hint list switches on the random-move chain and ends play
			// with noMoreMoves.
			HintPossiblesChaine();
			if(hintGemsList.length==0) {
				rndMoveChaine=1;
				rndMoveChaineTime=0;
				noMoreMoves=true;
				testActive=false;
			}
		}
		madeMove=true;
	}
	public virtual void checkNoMoreMoves() {
		// noMMcheck: 0 means unchecked, -1 means moves exist, 1 means no possible moves found and
		// 2 means that was confirmed. The delay grows only while it is positive. After 0.5s at 1,
		// no pending matches confirms 2; a match resets it to 0.
		if(noMMcheck>0) delayNoPossibles=delayNoPossibles+Time.deltaTime;
		if(delayNoPossibles>0.5f && noMMcheck==1) {
			if(lookForMatches(0,fieldCols,0,fieldRows).length==0) noMMcheck=2;
			else {
				noMMcheck=0;
				delayNoPossibles=0;
			}
		}
		if(noMMcheck==2) {
    		// At state 2 without addMode, noMoreMoves is set once the delay passes 0.5s; with
    		// addMode, bombs are placed after 1.5s and the state resets.
    		if(addMode==false && delayNoPossibles>0.5f) noMoreMoves=true;
    		else if(addMode==true && delayNoPossibles>1.5f) {
    			addModeBombs();
    			noMMcheck=0;
    			delayNoPossibles=0;
    		}
    		// Without addMode the delay keeps running, so after 4.5s the grid is reshuffled and
    		// the state returns to 0; with addMode the 1.5s branch has already reset it.
    		if(delayNoPossibles>4.5f) {
        		if(addMode==false) { RandomNewGrid(); music_sounds_match3.numSoundM3=31; }
        		noMMcheck=0;
        		delayNoPossibles=0;
        	}
        }
    }
    public virtual void addModeBombs() {
    	Array bombPositions=null;
    	// Positions come from the level when it lists any; otherwise the four fixed coordinates
    	// below are used.
    	if(levels.addBombPos.length>0) bombPositions=levels.addBombPos;
    	else bombPositions=new Array(new object[] {new Vector2(2,2),new Vector2(2,9),new Vector2(11,2),new Vector2(11,9)});
    	// fxOnce keeps the creation effect to one play until another gem removal sets it again.
    	if(fxOnce==true) {
    		for(int i=0; i<bombPositions.length; i++) createSmth("particles/match3/bombsCreate",((Vector2)(bombPositions[i])).x*spacing+offsetX,((Vector2)(bombPositions[i])).y*spacing+offsetY,350);
    		fxOnce=false;
    	}
    	for(int i=0; i<bombPositions.length; i++) {
    		// Each position becomes GemBomb01 in the grid, and its old sprite is swapped for a new
    		// bomb sprite at depth 480.
    		setSlotAt(grid[(int)((Vector2)(bombPositions[i])).x],(int)((Vector2)(bombPositions[i])).y,"GemBomb01");
    		Destroy(asUnityObject(slotAt(spriteArray[(int)((Vector2)(bombPositions[i])).x],(int)((Vector2)(bombPositions[i])).y)));
    		gameSprite=(GameObject)Resources.Load("match3/GemBomb01");
    		setSlotAt(spriteArray[(int)((Vector2)(bombPositions[i])).x],(int)((Vector2)(bombPositions[i])).y,(GameObject)Object.Instantiate(gameSprite,new Vector3((((Vector2)(bombPositions[i])).x)*spacing+offsetX,(((Vector2)(bombPositions[i])).y)*spacing+offsetY,480),Quaternion.Euler(90,180,0)));
        }
    }
    /// <summary>
    /// Loads the prefab at path and spawns it at (x,y,z) with no rotation; the coordinates are
    /// unboxed to float.
    /// </summary>
    public virtual void createSmth(string path,object x,object y,object z) {
    	GameObject prefab;
    	prefab=(GameObject)Resources.Load(path);
    	Object.Instantiate(prefab,new Vector3(RuntimeServices.UnboxSingle(x),RuntimeServices.UnboxSingle(y),RuntimeServices.UnboxSingle(z)),Quaternion.Euler(0,0,0));
    }
}
