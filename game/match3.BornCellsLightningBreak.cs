using UnityEngine;
using Boo.Lang.Runtime;
using JsArray = UnityScript.Lang.Array;

//create grid
//each cell is = cycle in levels byte depending on level choosen array
//find museful places to put new cell


public partial class match3 : MonoBehaviour
{

 /// <summary>
 /// The board shines for 0.2 seconds once 5 seconds have passed since gLastTime. After that window
 /// gLastTime is reset to the current time, which starts a new cycle.
 /// </summary>
 public virtual void glossyField()
 {
	 if (curTime >= gLastTime + 5 && curTime < gLastTime + 5.2f){
		 glossy = true;
         globalGlossy = true;
    }
	 else if (curTime < gLastTime + 5) {
        glossy = false;
        globalGlossy = false;
    }
	 else if (curTime > gLastTime + 5.2f) {
        glossy = false;
        globalGlossy = false;
        gLastTime = curTime;
    }
 }
	
//рожденье новых клеток на основе уровн€
 public virtual void  BornCells()
 {
	// New cells are only added while the board holds at least one cell and fewer than half of
	// cellsCount. timeLock makes the timer start once for each such stretch.
	if (cellsLeft > 0 && cellsLeft < (cellsCount/2)){
		if (timeLock == false){
			timeStart = Time.timeSinceLevelLoad;
			timeLock = true;
		}
		float timeLeft = curTime - timeStart - BornCellsDelay;
		
		// A new cell is due after 24 seconds in time mode 1 and after 35 seconds in time mode 0.
		if ((timeLeft > 24) && m3_timeLine.timeGameMode == 1 || (timeLeft > 35) && m3_timeLine.timeGameMode == 0)
		{
			//create new cell
			
			int col = 0;
			int row = 0;
			// The loop runs until it finds a free cell. Setting h to 5 exits it, and setting h to
			// 0 retries the draw. If no free spot exists, it never ends.
			for (int h = 0; h<2; h++){
			//recalc the bubble's location
			col = Random.Range(0, fieldCols);
			row = Random.Range(0, fieldRows);
			
			//check for busy or empty
			if (!RuntimeServices.ToBool(((JsArray)cellArray[col])[row]) && //нашли пустое место в массиве ячеек - cellArray
			         !object.Equals(((JsArray)levels.currentLevelcell[col])[row], "empty") && //проверка по уровню current level
			         	!object.Equals(((JsArray)levels.currentLevelcell[col])[row], "blocked") ){
				//create cell
				if (studyCellFirst == 0 && (studyOnce == 0 && window_options.optionsHints == 1)) studyDelay = true;
				 else cellCreate(col,row);

				timeStart = curTime;
				BornCellsDelay = 0;

				h = 5;
				oncePlus = 0;
			}
			else h = 0;//если не пробежитс€ весь массив искать пустое место
			}
			//for every alive cell + 1 check the coord than isn't creating new frame
			int cellCounter = 0;
			for (int i = 0; i<fieldCols; i++){//поиск пустых место в массиве cellArray
				for (int j = 0; j<fieldRows; j++)
				if (RuntimeServices.ToBool(((JsArray)cellArray[i])[j])) cellCounter++;
			}
			
			oncePlus = 1;
			//update new value range меен€етс€ количество клеток дл€ определени€ конца игры
			cellsLeft = cellCounter;
			h_studying.studyPos = new Vector2(col*spacing + offsetX, row*spacing + offsetY);
		}

	}
	else if(cellsLeft >= cellsCount/2)
		timeLock = false;
 }
 //cell creation
 public virtual void  cellCreate(int col , int row)
 {
	 cellSprite = (GameObject)Resources.Load("match3/cell");
	 ((JsArray)cellArray[col])[row] = (GameObject)Instantiate(cellSprite, new Vector3(col*spacing + offsetX, row*spacing + offsetY, 550), Quaternion.Euler(90, 180, 0));
	 ((GameObject)((JsArray)cellArray[col])[row]).animation.Play("cell_born");
	 GameObject cellBornP = (GameObject)Resources.Load("particles/match3/p_cell_born");
	 Instantiate(cellBornP, new Vector3(col*spacing + offsetX, row*spacing + offsetY, 530), Quaternion.Euler(180, 0, 0));
 }
 public virtual void  bonusFXCreate(string path, int x ,int y  , int scType)
 {
	 //scType - тип привд€зки к координатам 0-координаты сетки -масштаб клеток, 1-координаты экрана
	 
	 GameObject lighteningBonusChain = (GameObject)Resources.Load(path);//префаб самих молний
	  
	 // For scType 0, x and y are grid indices; for scType 1 they are world coordinates.
	 if (scType == 0)
		 Instantiate(lighteningBonusChain, new Vector3(x* spacing + offsetX, y*spacing + offsetY, 300) , Quaternion.Euler(0, 0, 0) );
     else if (scType == 1)
		 Instantiate(lighteningBonusChain, new Vector3(x, y , 300) , Quaternion.Euler(0, 0, 0) );
 }


 public virtual void  BonusLightningFunc()
 {
		string newGemTypePush;
		Vector2 newGemIndexPush;
		int lighteningBonus = 10;
		JsArray lighteningDelList = new JsArray();
		JsArray lighteningTempList = new JsArray();
		
		for (int i = 0; i<lighteningBonus; i++)
		{			
			// The int overload of Random.Range excludes its maximum, so fieldCols and fieldRows let
			// the last column and the last row be picked too.
			int randomX = Random.Range(0 , fieldCols);
			int randomY = Random.Range(0 , fieldRows);
			int arrayChecker = 0;
			
		//exclude Gems&Blocks in Add geom pos	&& exclude Bombs&unUsed		
		if (addMode && (randomX > fieldLockedCmin-1 && randomX < fieldLockedCmax+1)
			&& (randomY > fieldLockedRmin-1 && randomY < fieldLockedRmax+1) ) i--;
		else
		{	//підозрительно
		   object gem = ((JsArray)grid[randomX])[randomY];
		   if (!object.Equals(gem, "GemBomb01") && !object.Equals(gem, "GemBomb02")
		     && !object.Equals(gem, "GemBomb03") && !object.Equals(gem, "GemBomb04")
		     && !object.Equals(gem, "unUsed"))
		   {
			for (int e = 0; e<bombDelListInd.length; e++){//exclude to delete twice
				  if (randomX == ((Vector2)bombDelListInd[e]).x && randomY == ((Vector2)bombDelListInd[e]).y){
					 arrayChecker ++;
					 e = bombDelListInd.length;					
				  }
			}
			
				if (arrayChecker == 0){
					newGemTypePush = (string)((JsArray)grid[randomX])[randomY];
					newGemIndexPush = new Vector2(randomX, randomY);
					bombDelList.Push(newGemTypePush);
					bombDelListInd.Push(newGemIndexPush);
					lighteningDelList.Push(newGemIndexPush);// добавление в массив дл€ сортировки
					bonusFXCreate("particles/match3/bonusLightning", randomX, randomY, 0);
				}
				else if (arrayChecker > 0) arrayChecker = 0;
			}
			
			// On the last pass, if fewer than ten positions of this lightning are queued, the counter
			// steps back and picks again, so the sorting below always finds ten. Entries queued
			// earlier, such as a blast still going off, do not count toward the ten.
			if (i == lighteningBonus -1  && lighteningDelList.length < lighteningBonus) i--;
			
		}
			
		}
		
		//sorting for delList
		for (int i = 0; i<lighteningBonus; i++)
		{
			int minX = 99;
			int minXIndex = 0;
			for (int j= 0; j<lighteningDelList.length; j++)
			if (minX >= ((Vector2)lighteningDelList[j]).x){//ok
				minX = (int)((Vector2)lighteningDelList[j]).x;
				minXIndex = j;
				}
				lighteningTempList.Push(lighteningDelList[minXIndex]);
				lighteningDelList.RemoveAt(minXIndex);
		}
	
		//generation
		for (int i = 0; i<lighteningBonus-1; i++)
		{	
			GameObject lighteningBonusChain2 = (GameObject)Resources.Load("match3/lightningChain");//префаб делени€ молнии
			
			int lcX = (int)(((Vector2)lighteningTempList[i]).x*spacing + offsetX); //px from 1st lightningball
			int lcY = (int)(((Vector2)lighteningTempList[i]).y*spacing + offsetY);
			
			int lcXnext = (int)(((Vector2)lighteningTempList[i+1]).x*spacing + offsetX); //px from lightningHit
			int lcYnext = (int)(((Vector2)lighteningTempList[i+1]).y*spacing + offsetY);
			
			GameObject lightning = (GameObject)Instantiate(lighteningBonusChain2, new Vector3(lcX , lcY, 200) , Quaternion.Euler(0, 0, 0));

			// The strip starts at the current point, its length is the distance to the next point,
			// and its angle comes from acos of dx over that distance. For dx 3 and dy 4 the length
			// is 5 and acos(0.6) is about 53 degrees. A negative dy mirrors this to 360 minus the
			// angle.
			float length = Mathf.Sqrt(Mathf.Pow(lcXnext - lcX, 2) +Mathf.Pow(lcYnext - lcY, 2) );
			float angle = (Mathf.Acos((lcXnext - lcX)/length))*(180/Mathf.PI);
			
			Vector3 angles = lightning.transform.eulerAngles;
			if (lcYnext - lcY>=0) angles.z = angle;
			else if (lcYnext - lcY<0) angles.z = 360-angle;
			lightning.transform.eulerAngles = angles;
			
			Vector3 scale = lightning.transform.localScale;
			scale.x = length;
			lightning.transform.localScale = scale;
		}
	
			isSwapping = true;
			music_sounds_match3.numSoundM3bb = 64;
	
	if (M3Chaine)
	 findAndRemoveMatches();

		dontLookTime = 0;
 }
 public virtual void  BonusBreakFunc()
 {
		if(m3_button_break.bonusBreak == 1)
		{
		hintlastTime = curTime;//узнаем последнее врем€ активности дл€ дальнейших подсказок
		dontLookTime = 0;// сбрасываем счетчик ожидани€
			
		// The cursor is created only once while the bonus is active; it starts off-screen at y
		// 999.
		if(bonusBcursorOnce == 0){//once instance break bonus cursor
				 GameObject breakBonusCur = (GameObject)Resources.Load("particles/match3/p_bonusBreakCursor");
				 bonusBreakCursor = (GameObject)Instantiate(breakBonusCur, new Vector3(0, 999 , 200) , Quaternion.Euler(0, 0, 0) );
				bonusBcursorOnce = 1;
			}
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			bonusBreakCursor.transform.position = new Vector3(ray.origin.x, ray.origin.y , 200);
			
			
			
			if(Input.GetMouseButtonUp(0)){
			// The click position is turned into a grid index by rounding half a cell up. Bounds
			// are checked before grid is read.
			int col = Mathf.CeilToInt( ( ray2.origin.x - offsetX - 0.5f*spacing)/spacing);
			int row = Mathf.CeilToInt( ( ray2.origin.y - offsetY - 0.5f*spacing)/spacing);
			
			//check the active area for gems
			if (col >= 0 && col < fieldCols && row >= 0 && row < fieldRows 
					&& !object.Equals(((JsArray)grid[col])[row], "unUsed")){
			
				//exclude Gems&Blocks in Add mode   -CHECK FOR BUGS-
				if (!(addMode && (col > fieldLockedCmin-1 && col < fieldLockedCmax+1)
						&& (row > fieldLockedRmin-1 && row < fieldLockedRmax+1))){
					string newGemTypePush = null;
					Vector2 newGemIndexPush ;
					newGemTypePush = (string)((JsArray)grid[col])[row];
					newGemIndexPush = new Vector2(col,row );
					bombDelList.Push(newGemTypePush);
					bombDelListInd.Push(newGemIndexPush);
					
					m3_button_break.bonusBreak = 0;
					Destroy(bonusBreakCursor);
					m3_menu.m3Mech = 4;
					bonusBcursorOnce = 0;//re-set breakBonus cursor
					bonusBreakCount = 0;
					isSwapping = true;
					music_sounds_match3.numSoundM3bb = 56;
					checkBreakOnce = 1;
					timeBreakDelay = 0;
				}
			}}
			
			// A right click, or a left press beyond x = -330, cancels the bonus; bonusBreak 2
			// marks it as cancelled.
			if (Input.GetMouseButtonUp(1) || (Input.GetMouseButtonDown(0) && ray2.origin.x < -330)){
					bonusBcursorOnce = 0;//re-set breakBonus cursor
					m3_button_break.bonusBreak = 2;
					Destroy(bonusBreakCursor);
			}
			
		}
		
		// Match finding runs once, 0.1 seconds after a successful break.
		timeBreakDelay += Time.deltaTime;
		if (M3Chaine && timeBreakDelay > 0.1f && checkBreakOnce == 1)
		{
			findAndRemoveMatches();
			checkBreakOnce = 0;
		}
 }
}
