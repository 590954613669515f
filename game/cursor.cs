/*
 * Persistent object that applies the custom or system cursor from a saved option and keeps it in
 * step with the static gameCursor flag. When other code sets doorOn, it hides the system cursor
 * and moves this object along with the mouse while playing cursor_anim. A mouse release then parks
 * it at y 999 and stops the following for 2.2 seconds through hideCursorTime.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class cursor : MonoBehaviour
{
	public static bool gameCursor;
	public static bool doorOn;
	public static bool objOn;
	private Ray ray1;
	private bool clickDoor;
	private float timeHide;
	public Texture2D cursorTexture;
	private CursorMode cursorMode = CursorMode.Auto;
	public Vector2 hotSpot = new Vector2(7, 0);
	private int lastValueCursor;
	private int changeOnce;
	
	public virtual void Awake ()
	{
		UnityEngine.Object.DontDestroyOnLoad (transform.gameObject);
	}
	
	public virtual void Start ()
	{
		// Element 1 of saved option 5 picks the cursor: 1 selects the texture and 0 selects the
		// system cursor.
		lastValueCursor = RuntimeServices.UnboxInt32 (RuntimeServices.GetSlice (saveGame.optionsList [5], string.Empty, new object[] { 1 }));
		if (lastValueCursor == 1) {
			gameCursor = true;
			Cursor.SetCursor (cursorTexture, hotSpot, cursorMode);
		} else if (lastValueCursor == 0) {
			gameCursor = false;
			Cursor.SetCursor (null, Vector2.zero, cursorMode);
		}
	}
	
	public virtual void hideCursorTime ()
	{
		// Counts up only after a door click; once past 2.2 s, clickDoor clears and Update may
		// follow the mouse again.
		if (clickDoor) {
			timeHide += Time.deltaTime;
			if (timeHide > 2.2f) {
				clickDoor = false;
			}
		}
	}
	
	public virtual void Update ()
	{
		// lastValueCursor is reused as a marker, 11 or 22, so SetCursor runs only when gameCursor
		// changes; the values set by Start never match it, so the first frame sets the cursor
		// again.
		if (gameCursor && lastValueCursor != 11) {
			Cursor.SetCursor (cursorTexture, hotSpot, cursorMode);
			lastValueCursor = 11;
		} else if (!gameCursor && lastValueCursor != 22) {
			Cursor.SetCursor (null, Vector2.zero, cursorMode);
			lastValueCursor = 22;
		}
		
		if (gameCursor && clickDoor == false) {
			if (doorOn) {
				ray1 = Camera.main.ScreenPointToRay (Input.mousePosition);
				Screen.showCursor = false;
				// Offsets of 11 and -19 world units from the mouse ray origin place the object
				// beside the pointer.
				var cursorX = ray1.origin.x + 11;
				var cursorPos = transform.position;
				cursorPos.x = cursorX;
				transform.position = cursorPos;
				var cursorY = ray1.origin.y - 19;
				var cursorPos2 = transform.position;
				cursorPos2.y = cursorY;
				transform.position = cursorPos2;
				animation.Play ("cursor_anim");
				changeOnce = 0;
				if (Input.GetMouseButtonUp (0)) {
					clickDoor = true;
					doorOn = false;
					var hiddenY = 999;
					var hiddenPos = transform.position;
					hiddenPos.y = hiddenY;
					transform.position = hiddenPos;
					timeHide = 0;
				}
			}
			
			// changeOnce makes this restore run once after doorOn clears; following the mouse
			// resets it to 0.
			if (doorOn == false && changeOnce != 2) {
				Screen.showCursor = true;
				var hiddenY = 999;
				var hiddenPos = transform.position;
				hiddenPos.y = hiddenY;
				transform.position = hiddenPos;
				changeOnce = 2;
			}
		}
		
		hideCursorTime ();
	}
}
