/*
 * A Unity confirmation window for a shop purchase. When another script sets wWantBuy to 1, Update
 * brings the window to y 0, plays its opening animation, locks the shop menu and the door, and
 * sets wWantBuy to 10. Every frame Update also starts the buttons coroutine. That coroutine
 * hit-tests the mouse ray origin against fixed rectangles around OK, Cancel and the tick, swaps
 * their textures and requests sounds through music_sounds.numSound. Releasing the mouse over OK or
 * Cancel moves the window away, unlocks the menu and door, and reports wWantBuy 2 or 3. buyingOK
 * applies the purchase held in wwbData: index 0 picks a shop category, index 1 is the value stored
 * and index 2 is the point cost.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;

[System.Serializable]
public class h_wantBuy_window : MonoBehaviour
{
	/// <summary>
	/// Values set in this file: 1 asks Update to open the window, 10 means it is open, 2 means OK
	/// was released over and 3 means Cancel was released over.
	/// </summary>
	static public int wWantBuy = 0;
	/// <summary>
	/// Mirrors the tick. It is true when the tick sits at z -10 and slot 1 of
	/// saveGame.PlayerOptions[15] is 1, and false at z 10 with slot 1 equal to 0.
	/// </summary>
	static public bool wWantBuyHide = false;
//-------------------------------------------------------------
	private Transform wwb_OK;
	private Transform wwb_cancel;
	private Transform wwb_tick;
//-------------------------------------------------------------
	static public UnityScript.Lang.Array wwbData = new UnityScript.Lang.Array(new object[] { 99, 99, 99 });
//------------------------------------------------------------
	private bool animOnce = true;
	/// <summary>
	/// Set by any handled press and cleared on any mouse release. While it is set, hover texture
	/// updates and further presses are skipped.
	/// </summary>
	private bool click = false;
	private Ray ray1;
	/// <summary>
	/// Lets the hover sound play only once per entry into a button. It is reset only when the
	/// pointer is outside both buttons.
	/// </summary>
	private bool soundOnce = true;
//---------------------------------------
	static object ItemAt(object list, int index)
	{
		// The save lists are typed as object, so reads and writes go through the Boo runtime slice
		// calls with a single index.
		return RuntimeServices.GetSlice(list, string.Empty, new object[] { index });
	}
	static void SetItemAt(object list, int index, object value)
	{
		RuntimeServices.SetSlice(list, string.Empty, new object[] { index, value });
	}
//---------------------------------------
	public void Start ()
	{
		wwb_OK = transform.Find("OK");
		wwb_cancel = transform.Find("Cancel");
		wwb_tick = transform.Find("tick");
		// The saved tick state sets both the tick depth and the flag. A slot value other than 0 or
		// 1 leaves the tick position and wWantBuyHide unchanged.
		if (RuntimeServices.EqualityOperator(ItemAt(saveGame.PlayerOptions[15], 1), 0))
			{
			Vector3 pos = wwb_tick.transform.localPosition; pos.z = 10; wwb_tick.transform.localPosition = pos;
			wWantBuyHide = false;
			}
		else if (RuntimeServices.EqualityOperator(ItemAt(saveGame.PlayerOptions[15], 1), 1))
			{
			Vector3 pos = wwb_tick.transform.localPosition; pos.z = -10; wwb_tick.transform.localPosition = pos;
			wWantBuyHide = true;
			}
	}
//---------------------------------------
	public IEnumerator buttons ()
	{
		// Only the ray origin's x and y are used, so every hit test is a rectangle in world units
		// around a button's position.
		ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);
	//---------------------------------------- OK		
		if (!click)
			{
			// The OK rectangle is asymmetric: -50 to +45 in x and ±25 in y. With OK at x 100, only
			// 50 < x < 145 counts as a hit. The else branch tests the outside with strict bounds,
			// so a point exactly on an edge keeps the current texture.
			if (ray1.origin.x > wwb_OK.transform.position.x - 50 && ray1.origin.x < wwb_OK.transform.position.x + 45 && ray1.origin.y > wwb_OK.transform.position.y -25 && ray1.origin.y < wwb_OK.transform.position.y +25)
				{
				wwb_OK.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_OK_active");
				if (soundOnce == true)
					{
					music_sounds.numSound = 1;
					soundOnce = false;
					}
				}
			else if (ray1.origin.x < wwb_OK.transform.position.x - 50 || (ray1.origin.x > wwb_OK.transform.position.x + 45 || (ray1.origin.y < wwb_OK.transform.position.y -25 || (ray1.origin.y > wwb_OK.transform.position.y +25)))) wwb_OK.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_OK");
	//---------------------------------------- CANCEL		
			if (ray1.origin.x > wwb_cancel.transform.position.x - 45 && ray1.origin.x < wwb_cancel.transform.position.x + 50 && ray1.origin.y > wwb_cancel.transform.position.y -25 && ray1.origin.y < wwb_cancel.transform.position.y +25)
				{
				// Cancel uses the mirrored rectangle, -45 to +50 in x and ±25 in y, and shares
				// soundOnce with OK.
				wwb_cancel.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_cancel_active");
				if (soundOnce == true)
					{
					music_sounds.numSound = 1;
					soundOnce = false;
					}
				}
			else if (ray1.origin.x < wwb_cancel.transform.position.x - 45 || (ray1.origin.x > wwb_cancel.transform.position.x + 50 || (ray1.origin.y < wwb_cancel.transform.position.y -25 || (ray1.origin.y > wwb_cancel.transform.position.y +25)))) wwb_cancel.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_cancel");
	//---------------------------------------- SOUNDS
			if (!(ray1.origin.x > wwb_OK.transform.position.x - 50 && ray1.origin.x < wwb_OK.transform.position.x + 45 && ray1.origin.y > wwb_OK.transform.position.y -25 && ray1.origin.y < wwb_OK.transform.position.y +25) && !(ray1.origin.x > wwb_cancel.transform.position.x - 45 && ray1.origin.x < wwb_cancel.transform.position.x + 50 && ray1.origin.y > wwb_cancel.transform.position.y -25 && ray1.origin.y < wwb_cancel.transform.position.y +25))
				{
				// Reached only when the pointer is outside both rectangles, so moving straight
				// from OK to Cancel plays no second hover sound.
				soundOnce = true;
				}
			}
		// On one press the order is OK, then Cancel, then the tick, so only one of them reacts.
		if (Input.GetMouseButtonDown(0)&& !click)
		{
	//---------------------------------------- OK
		if (ray1.origin.x > wwb_OK.transform.position.x - 50 && ray1.origin.x < wwb_OK.transform.position.x + 45 && ray1.origin.y > wwb_OK.transform.position.y -25 && ray1.origin.y < wwb_OK.transform.position.y +25)
			{
			wwb_OK.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_OK_pressed");
			click = true;
			music_sounds.numSound = 2;
			}
	//---------------------------------------- CANCEL	
		else if (ray1.origin.x > wwb_cancel.transform.position.x - 45 && ray1.origin.x < wwb_cancel.transform.position.x + 50 && ray1.origin.y > wwb_cancel.transform.position.y -25 && ray1.origin.y < wwb_cancel.transform.position.y +25) {
			wwb_cancel.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_cancel_pressed");
			click = true;
			music_sounds.numSound = 2;
			}
	//---------------------------------------- TICK
		else if (ray1.origin.x > wwb_tick.transform.position.x - 14 && ray1.origin.x < wwb_tick.transform.position.x + 14 && ray1.origin.y > wwb_tick.transform.position.y -13 && ray1.origin.y < wwb_tick.transform.position.y +14){
			// The tick rectangle is -14 to +14 in x and -13 to +14 in y. The toggle follows the
			// sign of the tick's local z and writes the new state to the save slot. At z exactly 0
			// nothing toggles, but sound 3 and click still apply.
			if (wwb_tick.localPosition.z < 0) { Vector3 pos = wwb_tick.transform.localPosition; pos.z = 10; wwb_tick.transform.localPosition = pos; wWantBuyHide = false; SetItemAt(saveGame.PlayerOptions[15], 1, 0); }
			else if (wwb_tick.localPosition.z > 0) { Vector3 pos = wwb_tick.transform.localPosition; pos.z = -10; wwb_tick.transform.localPosition = pos; wWantBuyHide = true; SetItemAt(saveGame.PlayerOptions[15], 1, 1); }
			music_sounds.numSound = 3;
			click = true;
			} 
		}
	//-------------------------------OK CANCEL BUTTONS UP
		if (Input.GetMouseButtonUp(0))
		{
			// Cleared on every release, even away from the buttons, so the next press is handled
			// again.
			click = false;
			if (ray1.origin.x > wwb_OK.transform.position.x - 50 && ray1.origin.x < wwb_OK.transform.position.x + 45 && ray1.origin.y > wwb_OK.transform.position.y -25 && ray1.origin.y < wwb_OK.transform.position.y +25)
				{
				// y 2222 moves the window out of view. The flags are then released after a 0.4
				// second wait, and only the coroutine instance started on this release frame runs
				// that code after the yield.
				Vector3 pos = transform.position; pos.y = 2222; transform.position = pos;
				music_sounds.numSound = 10; 
				yield return new WaitForSeconds(0.4f);
			
				h_menu_shop.menuShopLock = false;
				door.LockDoor = false;
				animOnce = true;
				wWantBuy = 2;
				}
			else if (ray1.origin.x > wwb_cancel.transform.position.x - 45 && ray1.origin.x < wwb_cancel.transform.position.x + 50 && ray1.origin.y > wwb_cancel.transform.position.y -25 && ray1.origin.y < wwb_cancel.transform.position.y +25) {
				// Same close as OK, but the unlocking and the result value 3 happen at once, with
				// no wait.
				Vector3 pos = transform.position; pos.y = 2222; transform.position = pos;
				music_sounds.numSound = 10; 			
				h_menu_shop.menuShopLock = false;
				door.LockDoor = false;
				animOnce = true;
				wWantBuy = 3;
				}
		}
	}
	/// <summary>
	/// Deducts the cost first. For example, 500 points with wwbData[2] = 120 leaves 380, which is
	/// written to slot 1 of saveGame.PlayerOptions[7]. A category from 0 to 13 stores wwbData[1] in
	/// buyElements and in the matching shopOptions entry at currentHouse + 1, then spawns its
	/// effect. Any other category, such as the initial 99, still deducts points but stores nothing.
	/// </summary>
	public void buyingOK()
	{
		h_wizard.wizardAnims = 5;
		match3.allPointsCount = match3.allPointsCount - System.Convert.ToInt32(wwbData[2]);
//---------------------------------NEW POINT COUNT
		SetItemAt(saveGame.PlayerOptions[7], 1, match3.allPointsCount);
//---------------------------------BUY CLOCK
		if (RuntimeServices.EqualityOperator(wwbData[0], 0)) 
			{	menu_element_globals.buyElements[0] = wwbData[1]; SetItemAt(saveGame.shopOptions[0], EnterYourName.currentHouse + 1, wwbData[1]); buyFX("buy_clock");}
//---------------------------------BUY COLUMNS
		else if (RuntimeServices.EqualityOperator(wwbData[0], 1))
			{	menu_element_globals.buyElements[1] = wwbData[1]; SetItemAt(saveGame.shopOptions[1], EnterYourName.currentHouse + 1, wwbData[1]); buyFX("buy_column");}
//---------------------------------BUY DOOR			
		else if (RuntimeServices.EqualityOperator(wwbData[0], 2)) 
			{	menu_element_globals.buyElements[2] = wwbData[1]; SetItemAt(saveGame.shopOptions[2], EnterYourName.currentHouse + 1, wwbData[1]); buyFX("buy_door");}
//---------------------------------BUY ELEMENTS			
		else if (RuntimeServices.EqualityOperator(wwbData[0], 3)) 
			{	menu_element_globals.buyElements[3] = wwbData[1]; SetItemAt(saveGame.shopOptions[3], EnterYourName.currentHouse + 1, wwbData[1]); buyFX("buy_elements");}
//---------------------------------BUY FLOWERS
		else if (RuntimeServices.EqualityOperator(wwbData[0], 4)) 
			{	menu_element_globals.buyElements[4] = wwbData[1]; SetItemAt(saveGame.shopOptions[4], EnterYourName.currentHouse + 1, wwbData[1]); buyFX("buy_flowers");}
//---------------------------------BUY GROUND			
		else if (RuntimeServices.EqualityOperator(wwbData[0], 5)) 
			{	menu_element_globals.buyElements[5] = wwbData[1]; SetItemAt(saveGame.shopOptions[5], EnterYourName.currentHouse + 1, wwbData[1]); buyFX("buy_ground");}
//---------------------------------BUY LAMPS			
		else if (RuntimeServices.EqualityOperator(wwbData[0], 6))
			{	menu_element_globals.buyElements[6] = wwbData[1]; SetItemAt(saveGame.shopOptions[6], EnterYourName.currentHouse + 1, wwbData[1]); buyFX("buy_lamps");}
//---------------------------------BUY ROOF			
		else if (RuntimeServices.EqualityOperator(wwbData[0], 7)) 
			{	menu_element_globals.buyElements[7] = wwbData[1]; SetItemAt(saveGame.shopOptions[7], EnterYourName.currentHouse + 1, wwbData[1]); buyFX("buy_roof");}
//---------------------------------BUY STAIRS
		else if (RuntimeServices.EqualityOperator(wwbData[0], 8)) 
			{	menu_element_globals.buyElements[8] = wwbData[1]; SetItemAt(saveGame.shopOptions[8], EnterYourName.currentHouse + 1, wwbData[1]); buyFX("buy_stairs");}
//---------------------------------BUY STEPS
		else if (RuntimeServices.EqualityOperator(wwbData[0], 9)) 
			{	menu_element_globals.buyElements[9] = wwbData[1]; SetItemAt(saveGame.shopOptions[9], EnterYourName.currentHouse + 1, wwbData[1]); buyFX("buy_steps");}
//---------------------------------BUY WALLS
		else if (RuntimeServices.EqualityOperator(wwbData[0], 10)) 
			{	menu_element_globals.buyElements[10] = wwbData[1]; SetItemAt(saveGame.shopOptions[10], EnterYourName.currentHouse + 1, wwbData[1]); buyFX("buy_walls");}
//---------------------------------BUY WINDOW
		else if (RuntimeServices.EqualityOperator(wwbData[0], 11)) 
			{	menu_element_globals.buyElements[11] = wwbData[1]; SetItemAt(saveGame.shopOptions[11], EnterYourName.currentHouse + 1, wwbData[1]); buyFX("buy_window");}
//---------------------------------BUY WPS
		else if (RuntimeServices.EqualityOperator(wwbData[0], 12)) 
			{	menu_element_globals.buyElements[12] = wwbData[1]; SetItemAt(saveGame.shopOptions[12], EnterYourName.currentHouse + 1, wwbData[1]); buyFX("buy_wps");}
//---------------------------------BUY WPS GROUND
		else if (RuntimeServices.EqualityOperator(wwbData[0], 13)) 
			{	menu_element_globals.buyElements[13] = wwbData[1]; SetItemAt(saveGame.shopOptions[13], EnterYourName.currentHouse + 1, wwbData[1]); buyFX("buy_wps_ground");}
		// Set after every call, whatever the category was.
		saveGame.mustSave = 4;
	}
	public void buyFX (string path)
	{
		// The effect name is joined to this folder: "buy_clock" becomes
		// "house_location/buy_clock".
		string folder = "house_location/";
		string fullPath = folder + path;
		// Resources.Load returns null when the prefab path does not exist, and the cast then
		// leaves prefab null for Instantiate.
		GameObject prefab = (GameObject)Resources.Load(fullPath);
		Instantiate(prefab);
	}
//-------------------------------------------------------------
	public void Update () 
	{
		// A new coroutine is started every frame. It runs at once up to its first yield, so only a
		// frame that releases over OK leaves an instance waiting.
		StartCoroutine(buttons());
		// animOnce and the switch of wWantBuy to 10 together keep the opening from running again
		// until a button resets animOnce.
		if (wWantBuy == 1 && animOnce == true) 
			{
			Vector3 pos = transform.position; pos.y = 0; transform.position = pos;
			animation.Play("w_wantBuy_1"); 
			h_menu_shop.menuShopLock = true; 
			animOnce = false;
			// Locking the door together with the shop menu keeps both closed while the window is
			// open. Both are unlocked by OK or Cancel.
			door.LockDoor = true;
			wWantBuy = 10;
			music_sounds.numSound = 9;
			}
	}
}
