/*
 * Drives a fountain scene that places saved crystals into 25 slots. Start reads an earned count
 * and an already-placed count from saveGame.PlayerOptions, shows the placed crystals with their
 * glow and milestone effects, and parks the next unplaced crystal at a start point. Each Update
 * then animates one crystal at a time from that point into its slot and writes the new placed
 * count back to the save data before queueing the next. Update also starts the btnBack coroutine
 * every frame to handle hover, press and release for the back, OK and fountain buttons, using the
 * mouse ray Update computes first. Sounds are requested by writing codes into
 * music_sounds_fount.numSoundF and numSoundF1.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class fountain_crystals : MonoBehaviour {
	
	/// <summary>
	/// Start resets this to 0, and it is set to 1 on every frame a crystal is animating; nothing
	/// here sets it back to 0 afterwards.
	/// </summary>
	public static int nCrystalsFountain;
	/// <summary>
	/// Recomputed at the top of each Update; btnBack compares its origin x and y against rectangles
	/// around each button.
	/// </summary>
	private Ray ray1;
	/// <summary>
	/// True from a mouse press on a button until its release is handled; while it is true, hover
	/// textures and sounds are not updated.
	/// </summary>
	private bool click;
	
	/// <summary>
	/// Crystals earned, clamped to 25 in Start.
	/// </summary>
	private int newCrystals;
	/// <summary>
	/// Crystals already placed, clamped to 25; it is also the slot index of the crystal currently
	/// animating.
	/// </summary>
	private int oldCrystals;
	
	
	/// <summary>
	/// Slot order matters: index i holds crystal_(i+1), and the milestone checks use these indices.
	/// </summary>
	private Array ListCrystals;
	private bool moving = false;
	/// <summary>
	/// Per-crystal timer; starting at -0.5 gives half a second before the crystal begins to move.
	/// </summary>
	private float movingTime = -0.5f;
	
	/// <summary>
	/// Makes the arrival effects and sound fire on a single frame per crystal.
	/// </summary>
	private bool fxOnce = true;
	
	/// <summary>
	/// Target slot position of the animating crystal, saved before the crystal is moved to the
	/// start point.
	/// </summary>
	private Vector3 directPoint;
	
	/// <summary>
	/// True while the description window is open; blocks hover and press on the fountain button.
	/// </summary>
	private bool btnLocked;
	/// <summary>
	/// 1 means the window should open by itself after 1.5 s, 2 means it has opened, and 0 means
	/// closed; the wizard timer in Update only runs at 0.
	/// </summary>
	private int firstOnce = 0;
	
	
	private Transform buttonBack;
	private Transform buttonFountain;
	private Transform buttonOK;
	private Transform windowDescript;
	
	private Transform crystal_01;
	private Transform crystal_02;
	private Transform crystal_03;
	private Transform crystal_04;
	private Transform crystal_05;
	private Transform crystal_06;
	private Transform crystal_07;
	private Transform crystal_08;
	private Transform crystal_09;
	private Transform crystal_10;
	private Transform crystal_11;
	private Transform crystal_12;
	private Transform crystal_13;
	private Transform crystal_14;
	private Transform crystal_15;
	private Transform crystal_16;
	private Transform crystal_17;
	private Transform crystal_18;
	private Transform crystal_19;
	private Transform crystal_20;
	private Transform crystal_21;
	private Transform crystal_22;
	private Transform crystal_23;
	private Transform crystal_24;
	private Transform crystal_25;
	
	private Transform noLight1;
	private Transform noLight2;
	private Transform noLight3;
	private Transform noLight4;
	
	/// <summary>
	/// 0 means the start effect is not yet spawned, 2 means it is spawned, and 1 means the flight
	/// sound has been requested.
	/// </summary>
	private int sOnce = 0;
	/// <summary>
	/// Which button last played its hover sound (1 back, 2 OK, 3 fountain, 0 none), so each plays
	/// once per entry.
	/// </summary>
	private int soundOnce;
	/// <summary>
	/// Set to 1 when back is released, so the fountain button cannot open the window during the
	/// exit.
	/// </summary>
	private int clickExit;
	/// <summary>
	/// Counts up once all crystals are placed; set to -1 after triggering the wizard so it fires
	/// only once.
	/// </summary>
	private float wizardStartTime;
	
	public void Start () { 
		
		crystal_01 = transform.Find("crystal_01");
		crystal_02 = transform.Find("crystal_02");
		crystal_03 = transform.Find("crystal_03");
		crystal_04 = transform.Find("crystal_04");
		crystal_05 = transform.Find("crystal_05");
		crystal_06 = transform.Find("crystal_06");
		crystal_07 = transform.Find("crystal_07");
		crystal_08 = transform.Find("crystal_08");
		crystal_09 = transform.Find("crystal_09");
		crystal_10 = transform.Find("crystal_10");
		crystal_11 = transform.Find("crystal_11");
		crystal_12 = transform.Find("crystal_12");
		crystal_13 = transform.Find("crystal_13");
		crystal_14 = transform.Find("crystal_14");
		crystal_15 = transform.Find("crystal_15");
		crystal_16 = transform.Find("crystal_16");
		crystal_17 = transform.Find("crystal_17");
		crystal_18 = transform.Find("crystal_18");
		crystal_19 = transform.Find("crystal_19");
		crystal_20 = transform.Find("crystal_20");
		crystal_21 = transform.Find("crystal_21");
		crystal_22 = transform.Find("crystal_22");
		crystal_23 = transform.Find("crystal_23");
		crystal_24 = transform.Find("crystal_24");
		crystal_25 = transform.Find("crystal_25");
		
		// Offsets step by 0.2 in a 5-by-5 pattern: crystal_01 to crystal_05 use v = 0.8 with u
		// from 0.0 to 0.8, and crystal_21 to crystal_25 use v = 0.0; for example, crystal_07 gets
		// (0.2, 0.6).
		crystal_01.renderer.material.mainTextureOffset = new Vector2(0.0f, (0.8f));
		crystal_02.renderer.material.mainTextureOffset = new Vector2((0.2f), (0.8f));
		crystal_03.renderer.material.mainTextureOffset = new Vector2((0.4f), (0.8f));
		crystal_04.renderer.material.mainTextureOffset = new Vector2((0.6f), (0.8f));
		crystal_05.renderer.material.mainTextureOffset = new Vector2((0.8f), (0.8f));
		crystal_06.renderer.material.mainTextureOffset = new Vector2(0.0f, (0.6f));
		crystal_07.renderer.material.mainTextureOffset = new Vector2((0.2f), (0.6f));
		crystal_08.renderer.material.mainTextureOffset = new Vector2((0.4f), (0.6f));
		crystal_09.renderer.material.mainTextureOffset = new Vector2((0.6f), (0.6f));
		crystal_10.renderer.material.mainTextureOffset = new Vector2((0.8f), (0.6f));
		crystal_11.renderer.material.mainTextureOffset = new Vector2(0.0f, (0.4f));
		crystal_12.renderer.material.mainTextureOffset = new Vector2((0.2f), (0.4f));
		crystal_13.renderer.material.mainTextureOffset = new Vector2((0.4f), (0.4f));
		crystal_14.renderer.material.mainTextureOffset = new Vector2((0.6f), (0.4f));
		crystal_15.renderer.material.mainTextureOffset = new Vector2((0.8f), (0.4f));
		crystal_16.renderer.material.mainTextureOffset = new Vector2(0.0f, (0.2f));
		crystal_17.renderer.material.mainTextureOffset = new Vector2((0.2f), (0.2f));
		crystal_18.renderer.material.mainTextureOffset = new Vector2((0.4f), (0.2f));
		crystal_19.renderer.material.mainTextureOffset = new Vector2((0.6f), (0.2f));
		crystal_20.renderer.material.mainTextureOffset = new Vector2((0.8f), (0.2f));
		crystal_21.renderer.material.mainTextureOffset = new Vector2(0.0f, (0.0f));
		crystal_22.renderer.material.mainTextureOffset = new Vector2((0.2f), (0.0f));
		crystal_23.renderer.material.mainTextureOffset = new Vector2((0.4f), (0.0f));
		crystal_24.renderer.material.mainTextureOffset = new Vector2((0.6f), (0.0f));
		crystal_25.renderer.material.mainTextureOffset = new Vector2((0.8f), (0.0f));
		
		
		ListCrystals = new Array(new object[] { crystal_01, crystal_02, crystal_03, crystal_04, crystal_05,
					     crystal_06, crystal_07, crystal_08, crystal_09, crystal_10,
						 crystal_11, crystal_12, crystal_13, crystal_14, crystal_15,
						 crystal_16, crystal_17, crystal_18, crystal_19, crystal_20,
						 crystal_21, crystal_22, crystal_23, crystal_24, crystal_25 });
		
		noLight1 = transform.Find("noLight_1");
		noLight2 = transform.Find("noLight_2");
		noLight3 = transform.Find("noLight_3");
		noLight4 = transform.Find("noLight_4");
		
		buttonBack = transform.Find("button_back");
		buttonFountain = transform.Find("button_fountain");
		buttonOK = transform.Find("window_description/OK");
		windowDescript = transform.Find("window_description");
		
		
		// Unboxes element 1 of PlayerOptions[17] as the earned count, and element 1 of
		// PlayerOptions[18] below as the placed count.
		newCrystals = RuntimeServices.UnboxInt32(RuntimeServices.GetSlice(saveGame.PlayerOptions[17], string.Empty, new object[] { 1 }));
		if(newCrystals > 25) newCrystals = 25;
		oldCrystals = RuntimeServices.UnboxInt32(RuntimeServices.GetSlice(saveGame.PlayerOptions[18], string.Empty, new object[] { 1 }));
		if(oldCrystals >= 25) oldCrystals = 25;
		
		
		nCrystalsFountain = 0;
		
		
		// The guard keeps the index in 0..24. The slot position is saved and the crystal is moved
		// to (0, -275, 380), from which animCrystal lerps it back.
		if(newCrystals > oldCrystals && oldCrystals != 25){
			directPoint = ((Transform)ListCrystals[oldCrystals]).transform.position;
			((Transform)ListCrystals[oldCrystals]).transform.position = new Vector3 (0 ,-275 ,380);
		}
		
		// Clears pending sound codes; removeOther may set them again for milestones already
		// reached.
		music_sounds_fount.numSoundF = 0;
		music_sounds_fount.numSoundF1 = 0;
		
		// Slot oldCrystals is hidden as well, so a queued crystal stays invisible until
		// animCrystal enables it.
		removeOther(oldCrystals);
		
		// With nothing earned, Update opens the description window once 1.5 s have passed.
		if(newCrystals == 0) firstOnce = 1;
		else firstOnce = 0;
		
		h_menu_shop.menuShopLock = false;
		
	}
	
	/// <summary>
	/// Hides slots placedCount..24 and replays the glow and milestone effects for slots
	/// 0..placedCount-1. This version switches the noLight objects off immediately, whereas a live
	/// placement plays their animation instead.
	/// </summary>
	public void removeOther(int placedCount){
		
		// Nothing is hidden when placedCount is 25; with 0, every slot is hidden and no effects
		// spawn.
		for(int i = placedCount; i < 25; i++){
			((Transform)ListCrystals[i]).renderer.enabled = false;
		}
		// For example, placedCount 12 replays glows 0..11, the fountain water at 3, the middle
		// points at 7, and water_down_01 with rings at 11, leaving numSoundF 6 and numSoundF1 12.
		for(int j = 0; j < placedCount; j++){
			createFX(j, System.Convert.ToInt32(((Transform)ListCrystals[j]).transform.position.x), System.Convert.ToInt32(((Transform)ListCrystals[j]).transform.position.y));
			
			if(j == 3){
				newCrystalFX("fountain/water_fountain_01", 0 , 97, 600, 0, 0, 0);
				newCrystalFX("fountain/water_fountain_02", 0 , 216, 520, 0, 0, 0);
				music_sounds_fount.numSoundF1 = 12;
			}else if(j == 7){
				newCrystalFX("fountain/middlePoints", 0 , 10, 350, 0, 0, 0);
			}else if(j == 11){
				newCrystalFX("fountain/water_down_01", -160 , -79, 470, 0, 0, 0);
				newCrystalFX("fountain/water_rings", 0 , -178, 475, 0, 0, 0);
				music_sounds_fount.numSoundF = 6;
			}else if(j == 12){
				newCrystalFX("fountain/water_down_02", -85 , -90, 470, 0, 0, 0);
			}else if(j == 13){
				newCrystalFX("fountain/water_down_03", 85 , -90, 470, 0, 0, 0);
			}else if(j == 14){
				newCrystalFX("fountain/water_down_04", 160 , -74, 470, 0, 0, 0);
			}else if(j == 20){
				newCrystalFX("fountain/volumeBack", 0, 0, 750, 0, 0, 0);
			}else if(j == 21){
				noLight4.renderer.enabled = false;
			}else if(j == 22){
				noLight3.renderer.enabled = false;
			}else if(j == 23){
				noLight2.renderer.enabled = false;
			}else if(j == 24){
				noLight1.renderer.enabled = false;
			}
			
		}
		
	}
	
	/// <summary>
	/// Picks the glow tier by slot: 0..3 type1, 4..7 type2, 8..10 type3, 11..14 type4, 15..20
	/// type5, 21..24 type6, so index 9 gives type3. An index outside 0..24 leaves path null. The
	/// glow spawns at z 300.
	/// </summary>
	public void createFX(int index, int x, int y){
		string path = null;
		
		if(index <= 3) path = "fountain/glow_type1_01";
		else if(index > 3 && index <= 7) path = "fountain/glow_type2_01";
		else if(index > 7 && index <= 10) path = "fountain/glow_type3_01";
		else if(index > 10 && index <= 14) path = "fountain/glow_type4_01";
		else if(index > 14 && index <= 20) path = "fountain/glow_type5_01";
		else if(index > 20 && index <= 24) path = "fountain/glow_type6_01";
		
		GameObject FX_glow = (GameObject)Resources.Load(path);
		Instantiate (FX_glow, (Vector3.up * y + Vector3.right * x + Vector3.forward * 300), Quaternion.Euler(0, 0, 0));
	}
	
	/// <summary>
	/// Loads a prefab from Resources and spawns it at (x, y, z) with the given Euler rotation.
	/// </summary>
	public void newCrystalFX(string resourcePath, int x, int y, int z, int Rx, int Ry, int Rz){
		GameObject FX_glow = (GameObject)Resources.Load(resourcePath);
		Instantiate (FX_glow, (Vector3.up * y + Vector3.right * x + Vector3.forward * z), Quaternion.Euler(Rx, Ry, Rz));
	}
	
	
	
	/// <summary>
	/// Advances one crystal's timeline each call: a start effect on the first frame, flight from 0
	/// to about 0.56 s, arrival effects just after 0.6 s, and commit plus queueing of the next
	/// crystal after 1.4 s.
	/// </summary>
	public void animCrystal(Transform crystal, int X, int Y, int Z){ 
		movingTime += Time.deltaTime;
		
		((Transform)ListCrystals[oldCrystals]).renderer.enabled = true;
			// Runs during the initial delay, so the start effect appears at the start point.
			if(sOnce == 0){
				newCrystalFX("fountain/newCrystal_start", System.Convert.ToInt32(((Transform)ListCrystals[oldCrystals]).transform.position.x), System.Convert.ToInt32(((Transform)ListCrystals[oldCrystals]).transform.position.y), 400, 0, 0, 0);
				sOnce = 2;
			}
		// Lerp's t is 1.8 * movingTime, which reaches 1 at about 0.556 s; Lerp clamps t, so at 0.6
		// (t = 1.08) the crystal still sits exactly on X, Y. Z stays 380 during the flight.
		if(movingTime >= 0 && movingTime <= 0.6f){
			crystal.transform.position = new Vector3 (Mathf.Lerp(0,X,1.8f * movingTime) ,Mathf.Lerp(-275,Y,1.8f * movingTime) ,380);
			
			if(sOnce != 1){
				music_sounds_fount.numSoundF = 8;
				sOnce = 1;
			}
		}else if(movingTime > 0.6f && fxOnce){
			
			// Coordinates are rounded to whole units by Convert.ToInt32 before spawning.
			createFX(oldCrystals, System.Convert.ToInt32(((Transform)ListCrystals[oldCrystals]).transform.position.x), System.Convert.ToInt32(((Transform)ListCrystals[oldCrystals]).transform.position.y)); 
			newCrystalFX("fountain/newCrystal", System.Convert.ToInt32(((Transform)ListCrystals[oldCrystals]).transform.position.x), System.Convert.ToInt32(((Transform)ListCrystals[oldCrystals]).transform.position.y), 300, 0, 180, 180);
			
			fxOnce = false;
			
			music_sounds_fount.numSoundF = 10;
			
			// Restores the slot depth, since the flight left z at 380.
			Vector3 crystalPosition = ((Transform)ListCrystals[oldCrystals]).transform.position;
			crystalPosition.z = Z;
			((Transform)ListCrystals[oldCrystals]).transform.position = crystalPosition;
			
			// The same milestone table as removeOther, except that the noLight objects play their
			// animation.
			if(oldCrystals == 3){
				newCrystalFX("fountain/water_fountain_01", 0 , 97, 600, 0, 0, 0);
				newCrystalFX("fountain/water_fountain_02", 0 , 216, 520, 0, 0, 0);
				music_sounds_fount.numSoundF1 = 12;
			}else if(oldCrystals == 7){
				newCrystalFX("fountain/middlePoints", 0 , 10, 350, 0, 0, 0);
			}else if(oldCrystals == 11){
				newCrystalFX("fountain/water_down_01", -160 , -79, 470, 0, 0, 0);
				newCrystalFX("fountain/water_rings", 0 , -178, 475, 0, 0, 0);
				music_sounds_fount.numSoundF = 6;
			}else if(oldCrystals == 12){
				newCrystalFX("fountain/water_down_02", -85 , -90, 470, 0, 0, 0);
			}else if(oldCrystals == 13){
				newCrystalFX("fountain/water_down_03", 85 , -90, 470, 0, 0, 0);
			}else if(oldCrystals == 14){
				newCrystalFX("fountain/water_down_04", 160 , -74, 470, 0, 0, 0);
			}else if(oldCrystals == 20){
				newCrystalFX("fountain/volumeBack", 0, 0, 750, 0, 0, 0);
			}else if(oldCrystals == 21){
				noLight4.animation.Play();
			}else if(oldCrystals == 22){
				noLight3.animation.Play();
			}else if(oldCrystals == 23){
				noLight2.animation.Play();
			}else if(oldCrystals == 24){
				noLight1.animation.Play();
			}
			
		}else if(movingTime > 1.4f){
			// Reached only after the arrival branch has cleared fxOnce, so 0.6 to 1.4 s is a pause
			// with no changes.
			oldCrystals++;
			movingTime = -0.5f;
			sOnce = 0;
			fxOnce = true;
			
			// Persists the placed count to element 1 of PlayerOptions[18] and flags saveGame to
			// save.
			RuntimeServices.SetSlice(saveGame.PlayerOptions[18], string.Empty, new object[] { 1, oldCrystals });
			saveGame.mustSave = 4;
			
			// If more crystals are earned, parks the next one at the start point; otherwise Update
			// stops calling this method.
			if(newCrystals > oldCrystals){
				directPoint = ((Transform)ListCrystals[oldCrystals]).transform.position;
				((Transform)ListCrystals[oldCrystals]).transform.position = new Vector3 (0 ,-275 ,380);
			}
		
		}
	}
	
	/// <summary>
	/// A new instance starts every frame; most finish at the final yield, and only the back release
	/// stays suspended for 2 s.
	/// </summary>
	public IEnumerator btnBack(){
		
		if(click == false){
			// The hit area is ±40 by ±35 around the button's position; OK uses ±50 by ±25 and
			// fountain ±45 by ±32.
			if(ray1.origin.x > buttonBack.transform.position.x - 40 && ray1.origin.x < buttonBack.transform.position.x + 40 && ray1.origin.y > buttonBack.transform.position.y - 35 && ray1.origin.y < buttonBack.transform.position.y + 35){
				buttonBack.renderer.material.mainTexture = (Texture)Resources.Load("room/textures/button_pointer_active"); 
				buttonBack.renderer.material.SetVector("_Color", (new Vector4 (1,1,1,1)));
				if(soundOnce != 1){
					music_sounds_fount.numSoundF = 1;
					soundOnce = 1;
				}
			}else if(!(ray1.origin.x > buttonBack.transform.position.x - 40) || !(ray1.origin.x < buttonBack.transform.position.x + 40) || !(ray1.origin.y > buttonBack.transform.position.y - 35) || !(ray1.origin.y < buttonBack.transform.position.y + 35)){
				buttonBack.renderer.material.mainTexture = (Texture)Resources.Load("room/textures/button_pointer"); 
				buttonBack.renderer.material.SetVector("_Color", (new Vector4 (0.75f,.90f,1.30f,1)));
				if(soundOnce == 1) soundOnce = 0;
			}
			
			if(ray1.origin.x > buttonOK.transform.position.x - 50 && ray1.origin.x < buttonOK.transform.position.x + 50 && ray1.origin.y > buttonOK.transform.position.y - 25 && ray1.origin.y < buttonOK.transform.position.y + 25){
				buttonOK.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_OK_active"); 
				if(soundOnce != 2){
					music_sounds_fount.numSoundF = 1;
					soundOnce = 2;
				}
			}else if(!(ray1.origin.x > buttonOK.transform.position.x - 50) || !(ray1.origin.x < buttonOK.transform.position.x + 50) || !(ray1.origin.y > buttonOK.transform.position.y - 25) || !(ray1.origin.y < buttonOK.transform.position.y + 25)){
				buttonOK.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_OK"); 
				if(soundOnce == 2) soundOnce = 0;
			}
			
			if(ray1.origin.x > buttonFountain.transform.position.x - 45 && ray1.origin.x < buttonFountain.transform.position.x + 45 
							&& ray1.origin.y > buttonFountain.transform.position.y - 32 
							&& ray1.origin.y < buttonFountain.transform.position.y + 32 && btnLocked == false){
				buttonFountain.renderer.material.mainTexture = (Texture)Resources.Load("fountain/textures/btn_active"); 
				if(soundOnce != 3){
					music_sounds_fount.numSoundF = 1;
					soundOnce = 3;
				}
			}else if(!(ray1.origin.x > buttonFountain.transform.position.x - 45) 
					|| !(ray1.origin.x < buttonFountain.transform.position.x + 45) 
					|| !(ray1.origin.y > buttonFountain.transform.position.y - 32) 
					|| !(ray1.origin.y < buttonFountain.transform.position.y + 32)){
				// While the window is open, the fountain texture is left as the release set it.
				if(btnLocked == false){
					buttonFountain.renderer.material.mainTexture = (Texture)Resources.Load("fountain/textures/btn"); 
					if(soundOnce == 3) soundOnce = 0;
				}
			}
		}

		
		// A press on any button sets click and plays sound 2; the fountain is ignored while
		// locked.
		if (Input.GetMouseButtonDown (0)) {
			if(ray1.origin.x > buttonBack.transform.position.x - 40 && ray1.origin.x < buttonBack.transform.position.x + 40 && ray1.origin.y > buttonBack.transform.position.y - 35 && ray1.origin.y < buttonBack.transform.position.y + 35){
				buttonBack.renderer.material.mainTexture = (Texture)Resources.Load("room/textures/button_pointer_pressed"); 
				buttonBack.renderer.material.SetVector("_Color", (new Vector4 (0.75f,.90f,1.30f,1)));
				click = true;
				music_sounds_fount.numSoundF = 2;
			}
			if(ray1.origin.x > buttonOK.transform.position.x - 50 && ray1.origin.x < buttonOK.transform.position.x + 50 && ray1.origin.y > buttonOK.transform.position.y - 25 && ray1.origin.y < buttonOK.transform.position.y + 25){
				buttonOK.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_OK_pressed"); 
				click = true;
				music_sounds_fount.numSoundF = 2;
			}
			if(ray1.origin.x > buttonFountain.transform.position.x - 45 && ray1.origin.x < buttonFountain.transform.position.x + 45 
							&& ray1.origin.y > buttonFountain.transform.position.y - 32 
							&& ray1.origin.y < buttonFountain.transform.position.y + 32 && btnLocked == false){
				buttonFountain.renderer.material.mainTexture = (Texture)Resources.Load("fountain/textures/btn_pressed");
			  	click = true;
				music_sounds_fount.numSoundF = 2;
			}
		}
		
		
		// Only acts if the press began on a button; releasing elsewhere just clears click.
		if(Input.GetMouseButtonUp(0) && click == true){
			
							//******* BTN BACK *********//
			if(ray1.origin.x > buttonBack.transform.position.x - 40 && ray1.origin.x < buttonBack.transform.position.x + 40 && ray1.origin.y > buttonBack.transform.position.y - 35 && ray1.origin.y < buttonBack.transform.position.y + 35){
				// click is not reset here, so hover and later releases are ignored while this
				// instance waits 2 s and then loads house_loc_scene.
				buttonBack.renderer.material.mainTexture = (Texture)Resources.Load("room/textures/button_pointer"); 
				h_darkScreen.sceneExit = true;
				h_wizard.wizardAnims = 2;
				music_sounds.soundFade = 2;
				clickExit = 1;
				
				yield return new WaitForSeconds(2);
				
				h_darkScreen.sceneExit = false;
				h_wizard.wizardAnims = 1;
				Application.LoadLevel("house_loc_scene");
							//******* BTN OK *********//	
			}else if(ray1.origin.x > buttonOK.transform.position.x - 50 && ray1.origin.x < buttonOK.transform.position.x + 50 && ray1.origin.y > buttonOK.transform.position.y - 25 && ray1.origin.y < buttonOK.transform.position.y + 25){
				// Closes the window, unlocks the fountain, and sets firstOnce to 0 so the wizard
				// timer can start.
				windowDescript.animation.Play("w_fountain_2");
				music_sounds_fount.numSoundF = 4;
				btnLocked = false;
				click = false;
				firstOnce = 0;
			}else if(ray1.origin.x > buttonFountain.transform.position.x - 45 && ray1.origin.x < buttonFountain.transform.position.x + 45 
							&& ray1.origin.y > buttonFountain.transform.position.y - 32 
							&& ray1.origin.y < buttonFountain.transform.position.y + 32 && clickExit == 0){
				// Here the test is clickExit rather than btnLocked, so a click during the exit
				// cannot reopen the window.
				buttonFountain.renderer.material.mainTexture = (Texture)Resources.Load("fountain/textures/btn_pressed");
				windowDescript.animation.Play("w_fountain_1");
				music_sounds_fount.numSoundF = 3;
				btnLocked = true;
				click = false;
			}else{
				// A release outside all buttons cancels the press.
				click = false;
			}
		}
		
		yield return null;
	}
	
		
	public void Update () {
		
		// Must come before the StartCoroutine call below, which reads this ray.
		ray1 = Camera.main.ScreenPointToRay (Input.mousePosition);
	
		// Opens the window at most once, because firstOnce moves on to 2.
		if(firstOnce == 1 && Time.timeSinceLevelLoad > 1.5f){
			windowDescript.animation.Play("w_fountain_1");
			music_sounds_fount.numSoundF = 3;
			btnLocked = true;
			firstOnce = 2;
		}	
		
		// The oldCrystals < 25 test keeps the ListCrystals index within range.
		if(newCrystals > oldCrystals && Time.timeSinceLevelLoad > 1.5f && oldCrystals < 25){	
			animCrystal ((Transform)ListCrystals[oldCrystals], (int)directPoint.x, (int)directPoint.y, (int)(directPoint.z));
			nCrystalsFountain = 1;
		}
		
		// With nothing pending and the window closed, waits 1 s and then triggers the wizard
		// animation once.
		if(newCrystals == oldCrystals && firstOnce == 0 && wizardStartTime >= 0){
			wizardStartTime += Time.deltaTime;
			if(wizardStartTime > 1 && Time.timeSinceLevelLoad > 1.5f){
				h_wizard.wizardAnims = 1;
				wizardStartTime = -1;
			}
		}
		
		StartCoroutine(btnBack());
		
		// Counts down a shared timer each frame while it is positive.
		if(h_fireworks_window.BrightHouseFXtime > 0){h_fireworks_window.BrightHouseFXtime -= Time.deltaTime;}
		
	}
}
