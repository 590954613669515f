/*
 * Turns the movement delta of each mouse GUI event into a main drag direction, where one axis is
 * -1 or 1 and the other is 0, and stores it with the raw delta in static fields for other code to
 * read. Any non-mouse event sets all four fields back to zero.
 */
using UnityEngine;

[System.Serializable]
public class match3_dragMouse : MonoBehaviour {
	static public int dragGemDirX;
	static public int dragGemDirY;
	static public float dragGemAbsX;
	static public float dragGemAbsY;

	public virtual void OnGUI() {
		Event currentEvent = Event.current;
		if (currentEvent.isMouse) {
			float deltaXAbs = Mathf.Abs(currentEvent.delta.x);
			float deltaYAbs = Mathf.Abs(currentEvent.delta.y);
			dragGemAbsX = currentEvent.delta.x;
			dragGemAbsY = currentEvent.delta.y;
			// When both axes move the same amount, no branch matches and the last direction is
			// kept. GUI y grows downward, so a negative y delta sets dirY to 1.
			if (deltaXAbs > deltaYAbs && currentEvent.delta.x < 0) {
				dragGemDirX = -1;
				dragGemDirY = 0;
			} else if (deltaXAbs > deltaYAbs && currentEvent.delta.x > 0) {
				dragGemDirX = 1;
				dragGemDirY = 0;
			} else if (deltaXAbs < deltaYAbs && currentEvent.delta.y < 0) {
				dragGemDirX = 0;
				dragGemDirY = 1;
			} else if (deltaXAbs < deltaYAbs && currentEvent.delta.y > 0) {
				dragGemDirX = 0;
				dragGemDirY = -1;
			}
		} else {
			dragGemDirX = 0;
			dragGemDirY = 0;
			dragGemAbsX = 0;
			dragGemAbsY = 0;
		}
	}
}
