/*
 * Slides gems down into emptied cells for each column index queued in affectAboveListInd. Each gem
 * moved shifts its sprite by spacing and its plane is recorded in moveDownList, with a per-plane
 * count in moveDownAmplList. A cell under an "unUsed" cell is handed to diagonalAbove instead.
 * Afterwards the queues are cleared and isDown is set only when affectAboveList was empty.
 */
using UnityEngine;

public partial class match3 : MonoBehaviour {

	/*
	 * This Function let grounded gems to move down if a neighbour gets destroyed
	 */ 
	public virtual void affectAbove() {

		isDown = false;
		var affectAboveListCur = affectAboveList;
		if (affectAboveListCur.length > 0) {

			for (int i = 0; i < affectAboveListInd.length; i++) {

				var col = System.Convert.ToInt32 (affectAboveListInd [i]);

				// Each affected column is pushed to noClickGems at most once.
				var noClickCount=0;
				for (var h = 0; h < noClickGems.length; h++) {
					if (object.Equals (col, noClickGems [h])) {
						noClickCount++;
					}
				}
				if (noClickCount==0) {
					noClickGems.Push (col);
				}


				// k stops one short of the top, so k + 1 stays in range. One upward pass moves
				// every gem above a gap down one row: [A, null, B, C] becomes [A, B, null, C] at k
				// = 1, then [A, B, C, null] at k = 2.
				for (int k = 0; k < fieldRows - 1; k++) {

					var column = (UnityScript.Lang.Array)grid [col];
					var sprites = (UnityScript.Lang.Array)spriteArray [col];

					if (object.Equals (column [k], "null") && !object.Equals (column [k + 1], "null") && !object.Equals (column [k + 1], "unUsed")) {

						if (((k + 1) < fieldRows) && !object.Equals (column [k + 1], "null")) {
							column [k] = column [k + 1];
							column [k + 1] = "null";
							sprites [k] = sprites [k + 1];
							var sprite = (GameObject)sprites [k];
							Vector3 spritePos = sprite.transform.position;
							spritePos.y -= spacing;
							sprite.transform.position = spritePos;
							var listedCount = 0;
							var plane = sprite.transform.Find("plane");
							plane.animation.Stop();
							var amplit = 1;
							Vector3 planePos = plane.transform.localPosition;
							planePos.z -= spacing;
							plane.transform.localPosition = planePos;
							// A plane already listed has its count raised by one; a new plane is
							// pushed with count 1.
							if (moveDownList.length > 0) {
								for (int j = 0; j < moveDownList.length; j++) {
									if (object.Equals (plane, moveDownList [j])) {
										listedCount++;
										var amp = System.Convert.ToInt32 (moveDownAmplList [j]);
										amp = amp + 1;
										moveDownAmplList [j] = amp;
									}
								}
							} else {
								moveDownList.Push (plane);
								moveDownAmplList.Push (amplit);
								maxAmpl = amplit;
								// Counted as listed, so the push below does not add it twice.
								listedCount++;

							}
							if (listedCount > 0) {
								listedCount = 0;
							} else if (listedCount == 0) {
								moveDownList.Push (plane);
								moveDownAmplList.Push (amplit);
								if (maxAmpl < amplit) {
									maxAmpl = amplit;
								}
							}
						}
					} else if (object.Equals (column [k], "null") && !object.Equals (column [k + 1], "null") && object.Equals (column [k + 1], "unUsed") && (k < fieldRows - 3) && (k < System.Convert.ToDouble (HeightArray [col]))) {
						diagonalAbove (col, k, i, affectAboveListCur);
					}
				}
				// On the last index, columns from affectAboveList2 not already queued are
				// appended. The loop re-reads the length, so they are processed in this same call.
				if (i == (affectAboveListInd.length - 1) && (affectAboveList2.length > 0)) {
					for (var m = 0; m < affectAboveList2.length; m++) {
						var queuedCount = 0;
						for (var n = 0; n < affectAboveListInd.length; n++) {
							if (object.Equals (affectAboveList2 [m], affectAboveListInd [n])) {
								queuedCount++;
							}
						}
						if (queuedCount == 0) {
							affectAboveListInd.Push (affectAboveList2 [m]);
						}
					}
					affectAboveList2.Clear();
				}
			}
			MoveDownTime = Time.timeSinceLevelLoad;

		} else {
			isDown = true;
		}

		bombDelList.Clear ();
		bombDelListInd.Clear ();
		affectAboveList.Clear ();
		affectAboveListInd.Clear ();
		addNG = true;
	
	}

}
