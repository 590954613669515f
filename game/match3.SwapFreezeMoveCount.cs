/*
 * Runs three bonus effects on the match-3 board through shared fields, where grid[col][row] holds
 * a gem name and spriteArray[col][row] holds that gem's GameObject. BonusSwapFunc is a two-step
 * state machine on m3_button_freeze.bonusSwap. State 1 picks a target name, and state 2 previews
 * recolouring every gem of the hovered colour into it, then commits or cancels and ends in state 0
 * or 10. BonusFreezeFunc attaches a freeze particle to one random gem when bonusFreeze is 2.
 * MoveCountModeFunc attaches a highlight particle to one random gem when its timer and mode flags
 * allow. Cells that are "unUsed", hold GemBomb01 to GemBomb04, or lie in the locked rectangle
 * while addMode is on are passed over in all three.
 */
using UnityEngine;
using UnityScript.Lang;

public partial class match3 : MonoBehaviour 
{
	/// <summary>
	/// Acts only while bonusSwap is 1 or 2; any other value leaves the board and cursors untouched.
	/// </summary>
	public virtual void BonusSwapFunc () 
	{
		// State 1: the gem picked here sets BonusSwapName, the colour that state 2 paints onto
		// other gems.
		if (m3_button_freeze.bonusSwap == 1) {
			// hintlastTime is pinned to curTime on every frame spent choosing.
			hintlastTime = curTime;
			
			// bonusScursorOnce makes the cursor spawn once per state entry; both exits from this
			// state reset it to 0 so the next state can spawn its own cursor.
			if (bonusScursorOnce == 0) {	
				GameObject prefab = (GameObject)Resources.Load("particles/match3/p_bonusSwapCursor2");
				// Spawned at y 999, then moved to the mouse position a few lines below in the same
				// frame.
				bonusSwapCursor1 = (GameObject)Instantiate (prefab, new Vector3 (0, 999, 200), Quaternion.Euler (0, 0, 0));
				bonusScursorOnce = 1;
			}			
			
			Ray ray1 = Camera.main.ScreenPointToRay (Input.mousePosition);
			bonusSwapCursor1.transform.position = new Vector3 (ray1.origin.x, ray1.origin.y, 200);

			
			if (Input.GetMouseButtonUp(0)) {
				// The cell index comes from the pointer, e.g. with spacing 1 and offsetX 0, x 2.3
				// gives Ceil(1.8) = 2 and x 1.6 gives Ceil(1.1) = 2, so column c covers (c - 0.5,
				// c + 0.5] around its center c*spacing+offsetX. It reads ray2, not the ray1
				// computed above.
				int m3posClX = (int)Mathf.Ceil((ray2.origin.x - offsetX -0.5f*spacing)/spacing);
				int m3posLnY = (int)Mathf.Ceil((ray2.origin.y - offsetY -0.5f*spacing)/spacing);

				// The range test comes first, so the grid and block lookups after it only run with
				// in-range indices.
				if (m3posClX>=0 && m3posClX<fieldCols && m3posLnY>=0 && m3posLnY<fieldRows) 
					if ((string)((Array)grid[m3posClX])[m3posLnY] != "unUsed" &&
				    (string)((Array)grid[m3posClX])[m3posLnY] != "GemBomb01" && (string)((Array)grid[m3posClX])[m3posLnY] != "GemBomb02" && (string)((Array)grid[m3posClX])[m3posLnY] != "GemBomb03" && (string)((Array)grid[m3posClX])[m3posLnY] != "GemBomb04" &&
						!isSet(((Array)cellBlocksArray[m3posClX])[m3posLnY])
				    ) {
						// Empty branch: a click inside the locked rectangle in addMode is ignored
						// and the state stays 1.
						if (addMode && m3posClX>fieldLockedCmin-1 && m3posClX<fieldLockedCmax+1 && m3posLnY>fieldLockedRmin-1 && m3posLnY<fieldLockedRmax+1) {}
						else {
							m3_button_freeze.bonusSwap = 2;
							bonusScursorOnce = 0;						
							BonusSwapName = (string)((Array)grid[m3posClX])[m3posLnY];
							music_sounds_match3.numSoundM3bb = 60;
						}
					}
			}
			
			// A right-button release, or a left press left of x -330, cancels: the state becomes
			// 10 and the cursor is destroyed.
			if (Input.GetMouseButtonUp(1) || (Input.GetMouseButtonDown(0) && ray2.origin.x < -330) ) {
				bonusScursorOnce = 0;
				m3_button_freeze.bonusSwap = 10;
				Destroy(bonusSwapCursor1);
			}
			
	
		} else if (m3_button_freeze.bonusSwap == 2) { //second cursor
			
			int m3posClX, m3posLnY;
			hintlastTime = curTime;
			
			// On the first frame of state 2, the second cursor is snapped to the center of the
			// cell under the pointer and the board is indexed once.
			if (bonusScursorOnce == 0) {				
				GameObject prefab = (GameObject)Resources.Load("particles/match3/p_bonusSwapCursor1");
				bonusSwapCursor2 = (GameObject)Instantiate (prefab, new Vector3 (0, 999, 200), Quaternion.Euler (0, 0, 0));
				m3posClX = (int)Mathf.Ceil((ray2.origin.x - offsetX -0.5f*spacing)/spacing);
				m3posLnY = (int)Mathf.Ceil((ray2.origin.y - offsetY -0.5f*spacing)/spacing);
				bonusSwapCursor2.transform.position = new Vector3 (m3posClX*spacing+offsetX, m3posLnY*spacing+offsetY, 200);	
				
				bonusScursorOnce = 1;
				
				//making new array with rules such as with grids but for the facilitate choice of the positions which is around BonusSwapName
				
				gridRemember = new Array ();
				// gridRemember groups usable cells (not unUsed, no block, bombs included) by gem
				// name; each group is a list of [col, row, name] entries, and the name in entry 0
				// labels the group. gridOldversus keeps every cell's name from before any preview.
				gridOldversus = new Array ();
				for (int gridCol=0; gridCol<fieldCols; gridCol++) {
					gridOldversus.Push (new Array ());
					for (int gridRow=0; gridRow<fieldRows; gridRow++) {
						
						// The very first usable cell opens group 0.
						if (gridRemember.length==0 && (string)((Array)grid[gridCol])[gridRow] != "unUsed" && !isSet(((Array)cellBlocksArray[gridCol])[gridRow])) {
							gridRemember.Push (new Array ());
							((Array)gridRemember[0]).Push (new Array(gridCol, gridRow, ((Array)grid[gridCol])[gridRow]));
						} else if (gridRemember.length>0 && (string)((Array)grid[gridCol])[gridRow] != "unUsed" && !isSet(((Array)cellBlocksArray[gridCol])[gridRow])) {
							for (int m3numRem=0; m3numRem<gridRemember.length; m3numRem++) {
								if ((string)((Array)grid[gridCol])[gridRow]==(string)((Array)((Array)gridRemember[m3numRem])[0])[2]) {
									((Array)gridRemember[m3numRem]).Push (new Array(gridCol, gridRow, ((Array)grid[gridCol])[gridRow]));
									// Setting m3numRem to 99 ends the scan once the cell has
									// joined its group, so the new-group check below cannot fire
									// for it.
									m3numRem=99;
								}
								
								// A name that has matched no group by the last one starts a new
								// group at the end of the list.
								if (m3numRem==gridRemember.length-1 && (string)((Array)grid[gridCol])[gridRow]!=(string)((Array)((Array)gridRemember[m3numRem])[0])[2]) {
									gridRemember.Push (new Array ());
									((Array)gridRemember[m3numRem+1]).Push (new Array(gridCol, gridRow, ((Array)grid[gridCol])[gridRow]));
								}
							}
						}
						((Array)gridOldversus[gridCol])[gridRow] = ((Array)grid[gridCol])[gridRow];
					}
				}
				
			}
			
			Ray ray1 = Camera.main.ScreenPointToRay (Input.mousePosition);
			// The first cursor keeps following the mouse, while the second stays on the cell where
			// state 2 began.
			bonusSwapCursor1.transform.position = new Vector3 (ray1.origin.x, ray1.origin.y, 200);
			
			m3posClX = (int)Mathf.Ceil((ray2.origin.x - offsetX -0.5f*spacing)/spacing);
			m3posLnY = (int)Mathf.Ceil((ray2.origin.y - offsetY -0.5f*spacing)/spacing);			
			
			if (m3posClX>=0 && m3posClX<fieldCols && m3posLnY>=0 && m3posLnY<fieldRows) {			
				
				// gNameSwap1 is the name under the pointer now; gNameSwap2 is the name previewed
				// on an earlier frame.
				gNameSwap1 = (string)((Array)grid[m3posClX])[m3posLnY];
				if ((string)((Array)grid[m3posClX])[m3posLnY] != "unUsed" && (string)((Array)grid[m3posClX])[m3posLnY] != "GemBomb01" && (string)((Array)grid[m3posClX])[m3posLnY] != "GemBomb02" && (string)((Array)grid[m3posClX])[m3posLnY] != "GemBomb03" && (string)((Array)grid[m3posClX])[m3posLnY] != "GemBomb04" &&
				    !isSet(((Array)cellBlocksArray[m3posClX])[m3posLnY]) 
				    ) {
					if (addMode && m3posClX>fieldLockedCmin-1 && m3posClX<fieldLockedCmax+1 && m3posLnY>fieldLockedRmin-1 && m3posLnY<fieldLockedRmax+1) {}
					else {
						
						// The preview is redrawn only when the hovered name changes and is not the
						// target. Cells that are already recoloured read as BonusSwapName, so
						// hovering them triggers nothing.
						if (gNameSwap2 != gNameSwap1 && gNameSwap1 != BonusSwapName) {
							
							string texturePath;
							Transform gemObj;
							
							// gridRemember still holds the pre-preview names, e.g. target Red,
							// hover Blue, then Green: every Blue gem turns Red, then every Green
							// gem turns Red and the Blue gems are painted back to Blue.
							for (int m3numRem=0; m3numRem<gridRemember.length; m3numRem++) {
								
								if (gNameSwap1==(string)((Array)((Array)gridRemember[m3numRem])[0])[2]) {
									for (int m3reload=0; m3reload<((Array)gridRemember[m3numRem]).length; m3reload++) { 
										Array remCell = (Array)((Array)gridRemember[m3numRem])[m3reload];
										((Array)grid[(int)remCell[0]])[(int)remCell[1]] = BonusSwapName;
										
										gemObj = ((GameObject)((Array)spriteArray[(int)remCell[0]])[(int)remCell[1]]).transform.Find ("plane/gem");
										// Textures are loaded by gem name, so grid and the sprite
										// stay in step.
										texturePath = "match3/textures/"+BonusSwapName;
										gemObj.renderer.material.mainTexture = (Texture2D)Resources.Load(texturePath);										
									}
								}
								
								if (gNameSwap2==(string)((Array)((Array)gridRemember[m3numRem])[0])[2])								
									for (int m3add=0; m3add<((Array)gridRemember[m3numRem]).length; m3add++) { 
										Array remCell = (Array)((Array)gridRemember[m3numRem])[m3add];
										((Array)grid[(int)remCell[0]])[(int)remCell[1]] = gNameSwap2;
										
										gemObj = ((GameObject)((Array)spriteArray[(int)remCell[0]])[(int)remCell[1]]).transform.Find ("plane/gem");
										texturePath = "match3/textures/"+gNameSwap2;
										gemObj.renderer.material.mainTexture = (Texture2D)Resources.Load(texturePath);										
									}
							}
							
							// The current hover becomes the group to restore on the next change or
							// on cancel.
							gNameSwap2 = gNameSwap1;
							
							music_sounds_match3.numSoundM3bb = 60;
						}						
						
						
						// Commit tests gridOldversus, so releasing over a cell that originally
						// held BonusSwapName does not commit. The grid already holds the previewed
						// names, so committing only leaves the state machine and sets flags.
						if (Input.GetMouseButtonUp (0) && (string)((Array)gridOldversus[m3posClX])[m3posLnY] != BonusSwapName) {
							m3_button_freeze.bonusSwap = 0;
							Destroy(bonusSwapCursor1); Destroy(bonusSwapCursor2);
							m3_menu.m3Mech = 2;					
							bonusScursorOnce = 0;
							bonusSwapCount = 0; //set default
							isSwapping = true;
							
							music_sounds_match3.numSoundM3bb = 59;							
								
							dontLookTime = 0;

						}
							
						
					}
				}	//GemBomb
			}
			
			// Cancelling here also undoes the preview by painting the group named gNameSwap2 back
			// to its own name.
			if (Input.GetMouseButtonUp(1) || (Input.GetMouseButtonDown(0) && ray2.origin.x < -330) ) {
				bonusScursorOnce = 0;
				m3_button_freeze.bonusSwap = 10;
				Destroy(bonusSwapCursor1); Destroy(bonusSwapCursor2);

				for (int m3numRem=0; m3numRem<gridRemember.length; m3numRem++)
					if (gNameSwap2==(string)((Array)((Array)gridRemember[m3numRem])[0])[2])								
						for (int m3add=0; m3add<((Array)gridRemember[m3numRem]).length; m3add++) { 
							Array remCell = (Array)((Array)gridRemember[m3numRem])[m3add];
							((Array)grid[(int)remCell[0]])[(int)remCell[1]] = gNameSwap2;						
							string texturePath;
							Transform gemObj;					
							gemObj = ((GameObject)((Array)spriteArray[(int)remCell[0]])[(int)remCell[1]]).transform.Find ("plane/gem");					
							texturePath = "match3/textures/"+gNameSwap2;
							gemObj.renderer.material.mainTexture = (Texture2D)Resources.Load(texturePath);										
						}
				
			}
		
		}
	}

	public virtual void BonusFreezeFunc () 
	{
		// Requires time mode 1, no move-count or bright mode, a running level and no dark screen;
		// after one pass bonusFreeze becomes 10.
		if (m3_button_freeze.bonusFreeze == 2 
		    && MoveCountMode==false && addModeBright==false && m3_timeLine.timeGameMode==1 
		    && endLevel==false && darkScreenLock==false) {

			// A rejected cell sets numFreez to 0, which the increment turns into 1, so another
			// draw follows; only success sets 50. The loop therefore draws until some cell passes
			// every check.
			for (int numFreez=0; numFreez<2; numFreez++) {
				// The int overload of Random.Range excludes its upper bound, so fieldCols and
				// fieldRows let the last column and row be picked too.
				int m3posClX = Random.Range (0,fieldCols);
				int m3posLnY = Random.Range (0,fieldRows);
				// freezeGemPos keeps the last drawn cell, rejected ones included.
				freezeGemPos = new Vector2 (m3posClX, m3posLnY);
				
				if (addMode && m3posClX>fieldLockedCmin-1 && m3posClX<fieldLockedCmax+1 && m3posLnY>fieldLockedRmin-1 && m3posLnY<fieldLockedRmax+1) numFreez=0;
				else if (isSet(((Array)cellBlocksArray[m3posClX])[m3posLnY])) numFreez = 0;
				else if ((string)((Array)grid[m3posClX])[m3posLnY] != "GemBomb01" && (string)((Array)grid[m3posClX])[m3posLnY] != "GemBomb02" && (string)((Array)grid[m3posClX])[m3posLnY] != "GemBomb03" && (string)((Array)grid[m3posClX])[m3posLnY] != "GemBomb04" && (string)((Array)grid[m3posClX])[m3posLnY] != "unUsed") {	//если пустое поле или блок-блок, то пропускаем
					Transform f_FreezeObj = ((GameObject)((Array)spriteArray[m3posClX])[m3posLnY]).transform.Find("plane");	
					if (f_FreezeObj.transform.childCount==1) {	//брали только случайное поле без подсветки замороженности
						// A plane with exactly one child has no particle attached yet; any earlier
						// freeze or highlight raises the count and gets the gem passed over.
						numFreez = 50;
						// While studyFreezeFirst is 0 no particle is attached. Instead, tutorial
						// step 14 starts at the gem's world position, the screen locks, the plane
						// is kept in studyFrObj and PlayerOptions[29][1] is set to 1.
						if (studyFreezeFirst==0) { h_studying.studyPosFreeze = new Vector2 (m3posClX*spacing+offsetX, m3posLnY*spacing+offsetY); h_studying.study = 14; darkScreenLock=true; studyFreezeFirst=1; studyFrObj= f_FreezeObj; studyDelay=true; ((Array)saveGame.PlayerOptions[29])[1] = 1; }
						else {
						GameObject prefab = (GameObject)Resources.Load("particles/match3/p_freeze");
						GameObject setFreezeObj;
						// Created at the cell center at z 470, then parented to the gem's plane.
						setFreezeObj = (GameObject)Instantiate (prefab, new Vector3 (m3posClX*spacing+offsetX,m3posLnY*spacing+offsetY,470), Quaternion.Euler (0, 0, 0));
						setFreezeObj.transform.parent = f_FreezeObj.transform;
						
						// Local x and z are zeroed one at a time after parenting, so the particle
						// sits on the plane's origin in x and z and keeps the local y that
						// parenting produced.
						Vector3 freezeLocalPos = setFreezeObj.transform.localPosition;
						freezeLocalPos.x = 0;
						setFreezeObj.transform.localPosition = freezeLocalPos;
						freezeLocalPos = setFreezeObj.transform.localPosition;
						freezeLocalPos.z = 0;
						setFreezeObj.transform.localPosition = freezeLocalPos;
						
						music_sounds_match3.numSoundM3bb = 62;
						}											
					} else numFreez = 0;
					
				} else numFreez = 0;
				
			}
			
			
			
			m3_button_freeze.bonusFreeze = 10;
		}
	}

	public virtual void MoveCountModeFunc () {	
		// BrightGemsTime is never reset here, so once a threshold below is passed it stays passed.
		BrightGemsTime += Time.deltaTime;
		

		if (BrightGemsTime > 0.1f && brightCheck==0) 
		{ BrightGemMode = 0; brightCheck = 1; } //makes all gems colored even first round


		// A highlight round needs BrightGemMode 0 or unFortGemMode of at least 3, plus more than
		// 0.24 s accumulated. Each round ends with BrightGemMode 1 and unFortGemMode 0, so another
		// round waits until one of them changes again.
		if ( BrightGemMode == 0 || unFortGemMode>=3 ) {
			if (BrightGemsTime > 0.24f) {
				// Outside move-count and bright modes, a round still resets both flags without
				// placing a highlight.
				if (MoveCountMode || addModeBright) {

					// Uses the same retry loop as BonusFreezeFunc, but cellBlocksArray is not
					// checked here.
					for (int numBrightGem=0; numBrightGem<2; numBrightGem++) {
						int m3posClX = Random.Range (0,fieldCols);
						int m3posLnY = Random.Range (0,fieldRows);
						
						if (addMode && m3posClX>fieldLockedCmin-1 && m3posClX<fieldLockedCmax+1 && m3posLnY>fieldLockedRmin-1 && m3posLnY<fieldLockedRmax+1) numBrightGem=0;
						else if ((string)((Array)grid[m3posClX])[m3posLnY] != "GemBomb01" && (string)((Array)grid[m3posClX])[m3posLnY] != "GemBomb02" && (string)((Array)grid[m3posClX])[m3posLnY] != "GemBomb03" && (string)((Array)grid[m3posClX])[m3posLnY]!= "GemBomb04" && (string)((Array)grid[m3posClX])[m3posLnY]!="unUsed") {	//если пустое поле или блок-блок, то пропускаем
							Transform brightGemObj = ((GameObject)((Array)spriteArray[m3posClX])[m3posLnY]).transform.Find("plane");	
							if (brightGemObj.transform.childCount==1) {	//брали только случайное поле без подсветки замороженности
								GameObject prefab = (GameObject)Resources.Load("particles/match3/p_moveMode");
								GameObject setBrightObj;
								// The highlight sits at z 400. Unlike the freeze particle, it
								// keeps the local position that parenting gives it, since setting
								// the parent keeps the world position.
								setBrightObj = (GameObject)Instantiate (prefab, new Vector3 (m3posClX*spacing+offsetX,m3posLnY*spacing+offsetY,400), Quaternion.Euler (0, 0, 0));
								setBrightObj.transform.parent = brightGemObj.transform;
								// brightCountBorn counts the highlights placed, and studyPosBright
								// holds the world position of the latest one.
								numBrightGem = 50; brightCountBorn++;

								h_studying.studyPosBright = new Vector2 (m3posClX*spacing+offsetX, m3posLnY*spacing+offsetY);

							} else numBrightGem = 0;
							
						} else numBrightGem = 0;

					}
				}

				BrightGemMode = 1;
				unFortGemMode = 0;
			}

		}
		
	}
}
