/*
 * Runs the match3 board each frame and closes a level when it is over. Update advances timers,
 * lets clicks through only when no dark screen, bonus state or end of level blocks them, and then
 * moves gems, runs the tutorial step and calls TheEnd. TheEnd spots the end of a level by one of
 * three routes (board emptied, moves used up, bright gems gone) and calls saveGameHere, which
 * writes progress counters and achievements into saveGame and sets its mustSave field. TheEnd
 * reads option slots 16 and 21 before saveGameHere advances them, so those rotating counters pick
 * the bonus mode of the next emptied board. TESTdata and testBombCreate are debug hooks driven by
 * the mouse and keyboard.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;
using Array = UnityScript.Lang.Array;

public partial class match3 : MonoBehaviour
{
		/// <summary>
		/// Writes the level result to saveGame. The saveOnce flag makes repeat calls do nothing
		/// until other code sets it again.
		/// </summary>
		public virtual void saveGameHere(){
			if (saveOnce){ // once!

				int lvlSave = levels.Level + 1;
				// The next level is stored, but a result of 15 is held at 14: Level 13 saves 14,
				// and Level 14 also saves 14.
				if (lvlSave == 15) lvlSave = 14;
				((Array)saveGame.PlayerOptions[8])[1] = lvlSave;
				saveStatistics();
				// The fast-finish achievement needs timed mode and needs the level to end within a
				// fifth of LevelTime plus paused time; with LevelTime 120 and 5 s paused, that
				// means at most 29 s since the level loaded.
				if(m3_timeLine.timeGameMode == 1 && !MoveCountMode && Time.timeSinceLevelLoad <=(levels.LevelTime * 0.2f) + darkScreen.pauseTime && CshortTimeNon){
					((Array)saveGame.achOptions[4])[1] = 1;
					h_menu_shop.newAcheve = true;
				}
				// 10 levels
				C10levels += 1;
				// The C10levelsNon flag has to be set as well, so reaching 10 completed levels
				// alone does not grant this achievement.
				if(C10levels >= 10 && C10levelsNon){
					((Array)saveGame.achOptions[1])[1] = 1;
					h_menu_shop.newAcheve = true;
				}
				// dead man
				int isDeadtimeCount = ReadOption(saveGame.PlayerOptions[13]);
				// This slot is not incremented here: values above 8 reset to 1, and any other
				// value is written back unchanged.
				if(isDeadtimeCount > 8) isDeadtimeCount = 1;
				((Array)saveGame.PlayerOptions[13])[1] = isDeadtimeCount;
				
				int combo5 = 0;
				// Slot 16 rotates: from 0 it becomes 2, then 3, then 4 wraps to 1 and adds one to
				// slot 17. After the first save it cycles through 1, 2, 3, and TheEnd checks for
				// 3.
				if(ReadOption(saveGame.PlayerOptions[16]) == 0) ((Array)saveGame.PlayerOptions[16])[1] = 2;
				else{ // COMBO5
					isDeadtimeCount = ReadOption(saveGame.PlayerOptions[16]) + 1;
					if(isDeadtimeCount == 4){
						combo5 = ReadOption(saveGame.PlayerOptions[17]) + 1;
						((Array)saveGame.PlayerOptions[17])[1] = combo5;
						isDeadtimeCount = 1;};
					((Array)saveGame.PlayerOptions[16])[1] = isDeadtimeCount;}
				if(combo5 > 25) pointsCount += 3000;

				allPointsCount += pointsCount;
				// timed
				if(timedPlayingTime > 0 && !MoveCountMode){
					// Paused time is taken out of both the clock and the played time, so the bonus
					// is based on active play.
					float elapsedTime = curTime - darkScreen.pauseTime;
					// Divides by elapsedTime; if curTime equals the pause time this becomes a zero
					// divisor and the float result is not finite.
					float playedShare = (timedPlayingTime - darkScreen.pauseTime) / elapsedTime;
					// The bonus falls from 550 toward 250 as elapsed time nears LevelTime plus
					// pause time, and is scaled by the played share. Example: LevelTime 100, no
					// pause, curTime 50, timedPlayingTime 50 gives a share of 1 and (550 - 150) *
					// 1 = 400 points.
					int timedExtraPoints =(int)((550 - 300 * elapsedTime / (levels.LevelTime + darkScreen.pauseTime)) * playedShare);
					// Slot 6 of pointsStatistics holds this timed bonus, and it is added to both
					// the level score and the running total.
					pointsStatistics[6] = timedExtraPoints;
					allPointsCount += timedExtraPoints;
					pointsCount += timedExtraPoints;
				}
				
				((Array)saveGame.PlayerOptions[7])[1] = allPointsCount;
				((Array)saveGame.PlayerOptions[14])[1] = gemsLevel;
				int newCount;
				// Slot 19 rotates: 0 becomes 2, it then counts up to 5, and 6 wraps to 1.
				if(ReadOption(saveGame.PlayerOptions[19]) != 0)
					newCount = ReadOption(saveGame.PlayerOptions[19]) + 1;
				else newCount = 2;
				if(newCount > 5) newCount = 1;
				((Array)saveGame.PlayerOptions[19])[1] = newCount;
				
				// saveOnce is cleared partway through, but the writes below still run because the
				// guard was checked on entry.
				saveOnce = false;
				// Slot 10 adds up BrightGemsCount over all saved levels.
				if(ReadOption(saveGame.PlayerOptions[10]) != 0) newCount = ReadOption(saveGame.PlayerOptions[10]) + BrightGemsCount;
				else newCount = BrightGemsCount;
				((Array)saveGame.PlayerOptions[10])[1] = newCount;
				
				// Slot 21 rotates: 0 becomes 2, and below 4 it goes up by one. At 4 or more it
				// keeps rising while bright mode is off, and returns to 1 after a level played in
				// bright mode. TheEnd turns on bright mode when this slot is 4 or more.
				if(ReadOption(saveGame.PlayerOptions[21]) != 0){
					if(ReadOption(saveGame.PlayerOptions[21]) < 4) newCount = ReadOption(saveGame.PlayerOptions[21]) + 1;
					else if(ReadOption(saveGame.PlayerOptions[21]) >= 4 && !addModeBright) newCount = ReadOption(saveGame.PlayerOptions[21]) + 1;
					else if(ReadOption(saveGame.PlayerOptions[21]) >= 4 && addModeBright) newCount = 1;
					((Array)saveGame.PlayerOptions[21])[1] = newCount;
				}
				else ((Array)saveGame.PlayerOptions[21])[1] = 2;	
				
				// Only levels 7 and up touch slot 23.
				if(levels.Level >= 7){
					if(ReadOption(saveGame.PlayerOptions[23]) != 0) newCount = ReadOption(saveGame.PlayerOptions[23]) + 1;
					else newCount = 1;
					// Slot 23 counts up from 1 and is written only below a cap, 14 in chain mode
					// and 4 otherwise, so it stops at 13 or 3.
					if(M3Chaine == true && newCount < 14) ((Array)saveGame.PlayerOptions[23])[1] = newCount;
					else if(!M3Chaine && newCount < 4) ((Array)saveGame.PlayerOptions[23])[1] = newCount;}

				// saveGame is told to persist through mustSave instead of being written here.
				saveGame.mustSave = 4;
			}
		}
		/// <summary>
		/// Runs the one-time tutorial step, only while hints are on (optionsHints == 1) and
		/// studyDelay is set.
		/// </summary>
		public virtual void study(){
			if (window_options.optionsHints == 1 && studyDelay){
				// On the first pass the dark screen locks input and cellsLeft goes up by one for
				// the tutorial cell about to be made. Slot 28 records that the tutorial was shown.
				if (studyCellFirst == 0  && studyOnce == 0){
					// stady ON
					h_studying.study = 5;
					darkScreenLock = true;
					cellsLeft += 1;
					studyOnce = 1;
					studyCellFirst = 1;
					((Array)saveGame.PlayerOptions[28])[1] = 1;
				}
				if(studyOnce == 1){
					studyOnceTime += Time.deltaTime;
					// After one second, studyPos is turned into grid indices by taking away the
					// board offset and dividing by spacing. The cast to int truncates the result.
					if (studyOnceTime >= 1){
						cellCreate((int)((h_studying.studyPos.x - offsetX) / spacing),(int)((h_studying.studyPos.y - offsetY) / spacing));
						timeStart = curTime;
						studyDelay = false;
						studyOnce = 2;
					}
				}
				
			// The freeze demo also needs studyDelay still set, because it sits inside the hints
			// check.
			if(studyFreezeFirst == 1){//frize
						studyFrTime += Time.deltaTime;
						if (studyFrTime > 1.0f){
						// The particle prefab is loaded from Resources each time this runs and is
						// created at depth 470.
						GameObject freezePrefab = (GameObject) UnityEngine.Resources.Load("particles/match3/p_freeze");
						GameObject freeze;
						freeze = (GameObject) Instantiate(freezePrefab, new UnityEngine.Vector3(h_studying.studyPosFreeze.x, h_studying.studyPosFreeze.y, 470), Quaternion.Euler(0, 0, 0));
						freeze.transform.parent = studyFrObj.transform;
						// Parenting to studyFrObj changes the local position, so x and z are reset
						// to 0 and only y stays as computed.
						Vector3 freezePos = freeze.transform.localPosition;
						freezePos.x = 0;
						freezePos.z = 0;
						freeze.transform.localPosition = freezePos;
							// Moving to state 2 makes the effect play once.
							music_sounds_match3.numSoundM3bb = 62;
							studyFreezeFirst = 2;
							studyDelay = false;}}
			}
		}
		/// <summary>
		/// Checks for the three ways a level can end and calls saveGameHere once for each end.
		/// </summary>
		public virtual void TheEnd(){
			// This route applies only to the plain mode, after cellsLeft runs out and allSymbols
			// is still at its -1 marker.
			if (cellsLeft <= 0 && allSymbols == -1  && MoveCountMode == false && addModeBright == false){
				endLevelDelay += UnityEngine.Time.deltaTime;
				// The board is counted only after more than 0.08 s, then the delay and the counter
				// are reset for the next check.
				if (endLevelDelay > 0.08f){
					for (int gx = 0; gx < fieldCols; gx++){
						for (int gy = 0; gy < fieldRows; gy++){
							// A cell counts as occupied when its cellArray entry is a live Unity
							// object.
							if ((UnityEngine.Object)((Array)cellArray[gx])[gy] != null) checkCell++;}}
					cellsLeft = checkCell;
					if (cellsLeft == 0){
							// The options read here come from the last saved level. Slot 16 at 3
							// starts add mode, slot 21 at 4 or more starts bright mode, and
							// otherwise allSymbols 16 ends the level.
							if(ReadOption(saveGame.PlayerOptions[16]) == 3){
								allSymbols = 0;
								addMode = true;}
							else if(ReadOption(saveGame.PlayerOptions[21]) >= 4) addModeBright = true;
							else{
							allSymbols = 16;
							addMode = false;}}
					checkCell = 0; endLevelDelay = 0;}
			}
			// While darkScreenLock is set the level cannot end, so the tutorial step has to finish
			// first.
			if (allSymbols >= 16 &&  endLevel == false  && MoveCountMode == false && darkScreenLock == false){
				saveGameHere();
				endLevel = true;
				timeOverLock = true;}
			if (MoveCount <= 0 && MoveCountMode && endLevel == false){
				endLevelDelay += UnityEngine.Time.deltaTime;
				// In move mode the level ends 1.4 s after the last move, which gives any running
				// animations time to finish.
				if (endLevelDelay > 1.4f){
					saveGameHere();
					endLevel = true;
					timeOverLock = true;}
			}
			// In bright mode the level ends when brightCount reaches 0.
			if (brightCount <= 0 && addModeBright && endLevel == false  && darkScreenLock == false){
				saveGameHere();
				endLevel = true;
				timeOverLock = true;}
		}
		/// <summary>
		/// Debug check started by a right-click: each sprite's name should be its grid value plus
		/// the "(Clone)" that Instantiate adds.
		/// </summary>
		public virtual void TESTdata(){
			bool rightClick = false;
			if (Input.GetMouseButtonDown(1)) rightClick = true;
			if (rightClick == true){
				Array error = new Array();
				string mismatch = null;
				Debug.Log("==========================================================");
				for (int ix = 0; ix < fieldCols; ix++){
					for (int iy = 0; iy < fieldRows; iy++){
						string expectedName = ((Array)grid[ix])[iy]+ "(Clone)";
						if (((GameObject)((Array)spriteArray[ix])[iy]).name != expectedName){
						// The row and column digits are joined with no separator.
						mismatch = "Ind = " + ix + iy + "  " + ((GameObject)((Array)spriteArray[ix])[iy]).name + " != " + ((Array)grid[ix])[iy];
						error.Push(mismatch);}
					}
				}
				Debug.Log("ERROR LIST = " + error);
			}
		}
		/// <summary>
		/// Debug placement under the cursor: B, N, M and V set bomb types 01 to 04 at depth 480,
		/// and C and G set plain gems at depth 500. Only one key is handled per frame.
		/// </summary>
		public virtual void testBombCreate(){// test func
			Ray ray;								
			int col, row;
			string spritePath;
			if (Input.GetKeyDown(KeyCode.B)){
				ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				// The accepted area reaches half a spacing past the first and last cell centres on
				// each axis.
				if (ray.origin.x > offsetX - 0.5f * spacing){
					if (ray.origin.x < offsetX  + (fieldCols - 1) * spacing + 0.5f * spacing){
						if (ray.origin.y > offsetY - 0.5f * spacing){
							if (ray.origin.y < offsetY + (fieldRows - 1) * spacing +  0.5f * spacing){
				// Ceil of (x - offsetX - 0.5 * spacing) / spacing gives the nearest column: with
				// offsetX 0 and spacing 1, x 0.2 gives ceil(-0.3) = 0 and x 0.7 gives ceil(0.2) =
				// 1.
				col = (int) Mathf.Ceil((ray.origin.x - offsetX - 0.5f * spacing) / spacing);				
				row = (int) Mathf.Ceil((ray.origin.y - offsetY - 0.5f * spacing) / spacing);
				((Array)grid[col])[row] = "GemBomb01";
				// The old sprite is destroyed, then the new one is loaded from Resources under
				// match3/ using the grid name.
				Destroy((UnityEngine.Object)((Array)spriteArray[col])[row]);
				spritePath = "match3/" + ((Array)grid[col])[row];
				gameSprite = (GameObject) UnityEngine.Resources.Load(spritePath); ((Array)spriteArray[col])[row] = (GameObject) Instantiate(gameSprite, new UnityEngine.Vector3(col * spacing + offsetX, row * spacing + offsetY, 480), Quaternion.Euler(90, 180, 0));}}}}
			}else
			if (Input.GetKeyDown(KeyCode.N)){
				ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				if (ray.origin.x > offsetX - 0.5f * spacing){
					if (ray.origin.x < offsetX  + (fieldCols - 1) * spacing + 0.5f * spacing){
						if (ray.origin.y > offsetY - 0.5f * spacing){
							if (ray.origin.y < offsetY + (fieldRows - 1) * spacing +  0.5f * spacing){
				col = (int) Mathf.Ceil((ray.origin.x - offsetX - 0.5f * spacing) / spacing);				
				row = (int) Mathf.Ceil((ray.origin.y - offsetY - 0.5f * spacing) / spacing);
				((Array)grid[col])[row] = "GemBomb02";
				Destroy((UnityEngine.Object)((Array)spriteArray[col])[row]);
				spritePath = "match3/" + ((Array)grid[col])[row];
				gameSprite = (GameObject) UnityEngine.Resources.Load(spritePath); ((Array)spriteArray[col])[row] = (GameObject) Instantiate(gameSprite, new UnityEngine.Vector3(col * spacing + offsetX, row * spacing + offsetY, 480), Quaternion.Euler(90, 180, 0));}}}}
			}else
			if (Input.GetKeyDown(KeyCode.M)){
				ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				if (ray.origin.x > offsetX - 0.5f * spacing){
					if (ray.origin.x < offsetX  + (fieldCols - 1) * spacing + 0.5f * spacing){
						if (ray.origin.y > offsetY - 0.5f * spacing){
							if (ray.origin.y < offsetY + (fieldRows - 1) * spacing +  0.5f * spacing){
				col = (int) Mathf.Ceil((ray.origin.x - offsetX - 0.5f * spacing) / spacing);				
				row = (int) Mathf.Ceil((ray.origin.y - offsetY - 0.5f * spacing) / spacing);
				((Array)grid[col])[row] = "GemBomb03";
				Destroy((UnityEngine.Object)((Array)spriteArray[col])[row]);
				spritePath = "match3/" + ((Array)grid[col])[row];
				gameSprite = (GameObject) UnityEngine.Resources.Load(spritePath); ((Array)spriteArray[col])[row] = (GameObject) Instantiate(gameSprite, new UnityEngine.Vector3(col * spacing + offsetX, row * spacing + offsetY, 480), Quaternion.Euler(90, 180, 0));}}}}
			}else
			if (Input.GetKeyDown(KeyCode.V)){
				ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				if (ray.origin.x > offsetX - 0.5f * spacing){
					if (ray.origin.x < offsetX  + (fieldCols - 1) * spacing + 0.5f * spacing){
						if (ray.origin.y > offsetY - 0.5f * spacing){
							if (ray.origin.y < offsetY + (fieldRows - 1) * spacing +  0.5f * spacing){
				col = (int) Mathf.Ceil((ray.origin.x - offsetX - 0.5f * spacing) / spacing);				
				row = (int) Mathf.Ceil((ray.origin.y - offsetY - 0.5f * spacing) / spacing);
				((Array)grid[col])[row] = "GemBomb04";
				Destroy((UnityEngine.Object)((Array)spriteArray[col])[row]);
				spritePath = "match3/" + ((Array)grid[col])[row];
				gameSprite = (GameObject) UnityEngine.Resources.Load(spritePath); ((Array)spriteArray[col])[row] = (GameObject) Instantiate(gameSprite, new UnityEngine.Vector3(col * spacing + offsetX, row * spacing + offsetY, 480), Quaternion.Euler(90, 180, 0));}}}}
			}else
			if (Input.GetKeyDown(KeyCode.C)){
				ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				if (ray.origin.x > offsetX - 0.5f * spacing){
					if (ray.origin.x < offsetX  + (fieldCols - 1) * spacing + 0.5f * spacing){
						if (ray.origin.y > offsetY - 0.5f * spacing){
							if (ray.origin.y < offsetY + (fieldRows - 1) * spacing +  0.5f * spacing){
				col = (int) Mathf.Ceil((ray.origin.x - offsetX - 0.5f * spacing) / spacing);				
				row = (int) Mathf.Ceil((ray.origin.y - offsetY - 0.5f * spacing) / spacing);
				((Array)grid[col])[row] = "Gem03";
				Destroy((UnityEngine.Object)((Array)spriteArray[col])[row]);
				spritePath = "match3/" + ((Array)grid[col])[row];
				gameSprite = (GameObject) UnityEngine.Resources.Load(spritePath); ((Array)spriteArray[col])[row] = (GameObject) Instantiate(gameSprite, new UnityEngine.Vector3(col * spacing + offsetX, row * spacing + offsetY, 500), Quaternion.Euler(90, 180, 0));}}}}
			}else
			if (Input.GetKeyDown(KeyCode.G)){
				ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				if (ray.origin.x > offsetX - 0.5f * spacing){
					if (ray.origin.x < offsetX  + (fieldCols - 1) * spacing + 0.5f * spacing){
						if (ray.origin.y > offsetY - 0.5f * spacing){
							if (ray.origin.y < offsetY + (fieldRows - 1) * spacing +  0.5f * spacing){
				col = (int) Mathf.Ceil((ray.origin.x - offsetX - 0.5f * spacing) / spacing);				
				row = (int) Mathf.Ceil((ray.origin.y - offsetY - 0.5f * spacing) / spacing);
				((Array)grid[col])[row] = "Gem05";
				Destroy((UnityEngine.Object)((Array)spriteArray[col])[row]);
				spritePath = "match3/" + ((Array)grid[col])[row];
				gameSprite = (GameObject) UnityEngine.Resources.Load(spritePath); ((Array)spriteArray[col])[row] = (GameObject) Instantiate(gameSprite, new UnityEngine.Vector3(col * spacing + offsetX, row * spacing + offsetY, 500), Quaternion.Euler(90, 180, 0));}}}}
			// The G key also switches on bright mode, even when the cursor is off the board.
			addModeBright = true;
			}else
			if (Input.GetKeyDown(KeyCode.H)){
				// The H key turns hints on and sets the music and sound levels.
				window_options.optionsHints = 1;
				window_options.optionsMusic = 50;
				window_options.optionsSound = 70;
			}
		}
		/// <summary>
		/// Main per-frame driver. The order matters: timers and curTime are updated before the
		/// input, bonus and end-of-level steps that read them.
		/// </summary>
		public virtual void Update(){
			ray2 = Camera.main.ScreenPointToRay(Input.mousePosition);
			delayClick += UnityEngine.Time.deltaTime;
			rndMoveChaineTime += UnityEngine.Time.deltaTime;
			// Releasing the left button re-arms the click and drag state.
			if (Input.GetMouseButtonUp(0)){
				clickOne = true;
				secondDrag = false;
				hintDelete = false;}
			curTime = UnityEngine.Time.timeSinceLevelLoad;
			// timedPlayingTime grows only in timed mode without a move limit, and saveGameHere's
			// bonus uses it.
			if(m3_timeLine.timeGameMode == 1 && !MoveCountMode)timedPlayingTime += UnityEngine.Time.deltaTime;

			// test
			if(rndMove)RandomMove();
			if (darkScreenLock)BornCellsDelay += UnityEngine.Time.deltaTime;
			
			// random point
			if (rndMoveChaine == 1  && rndMoveChaineTime > 4){ RandomNewGrid(); music_sounds_match3.numSoundM3 = 31; rndMoveChaine = 0;	}

			checkNoMoreMoves();//chack os proposal is at the board
			
			// Input and bonus steps stop once the level ends, the screen is dark, or no moves are
			// left.
			if (endLevel == false && darkScreenLock == false && noMoreMoves == false){
				// Clicks need madeMove, a 0.25 s gap since the last click, and no swap or break
				// bonus in progress. The mode then picks the plain or the chain click handler.
				if	(madeMove && delayClick > 0.25f)
				if(m3_button_freeze.bonusSwap == 0 || m3_button_freeze.bonusSwap == 10)
				if(m3_button_break.bonusBreak != 1){
				if	(MoveCountMode == false && M3Chaine == false) clickGem();//plain
				else if(MoveCountMode && MoveCount > 0 && M3Chaine == false) clickGem();//plain
				else if(brightCount > 0 && addModeBright) clickGem();//специальный режим
				// chaine
				if (MoveCountMode == false && M3Chaine) clickGemChaine();
				else if(MoveCountMode && MoveCount > 0 && M3Chaine) clickGemChaine();// режим со мувами
				}
				// Hint and the steps below run every frame that passes the outer check, whether or
				// not a click was allowed.
				Hint();
				
				if(!darkScreen.timeLevelOut && !MoveCountMode) BornCells();
				// The freeze bonus is offered only after 100 s since the level loaded.
				if(Time.timeSinceLevelLoad > 100 && !endLevel) BonusFreezeFunc();
				
				BonusBreakFunc();
				BonusSwapFunc();
				
				
				if(brightCount > 0 && brightCountBorn < 10)MoveCountModeFunc();
			}
			

			// Gem movement, the tutorial step, falling and the end-of-level check all pause while
			// a swap or break bonus is in progress.
			if(m3_button_freeze.bonusSwap == 0 || m3_button_freeze.bonusSwap == 10)
			if(m3_button_break.bonusBreak != 1){
				if(M3Chaine == false) moveGems();
				study();
				moveDown();
				TheEnd();
			}
			// bonusLOnce makes sure the lightning button is signalled only once per charge.
			if(bonusLightningCount >= m3_menu.bonusLNeed && bonusLOnce == 0){
				m3_button_lightning.bonusLightning = 2;
				bonusLOnce = 1;}
			
			if(m3_button_lightning.bonusLightning == 1){
				BonusLightningFunc();
				m3_button_lightning.bonusLightning = 0;
				bonusLOnce = 0;
				// After lightning fires the counter drops to -15, so the next charge needs 15 more
				// than bonusLNeed; with bonusLNeed 20 it has to rise by 35.
				bonusLightningCount = -15;	
			}
			
			if(m3_button_break.bonusBreak == 2){
				bonusBreakCount = 0;
				m3_button_break.bonusBreak = 0;
			}
			
			// Fewer than 4 cells left turns on cellGlow.
			if (cellsLeft < 4) cellGlow = true; else cellGlow = false;
		}
}
