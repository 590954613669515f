/*
 * Shows and hides a tutorial popup. Other code writes a step number into the static study field.
 * Every frame, Update refreshes the mouse ray, runs the OK-button logic and starts ActiveStudy.
 * For a positive step, ActiveStudy plays the opening animations and places the window, pointer,
 * darkening overlay and OK button. It also loads the step's text texture and sets sound indices
 * and shop or door locks, then overwrites study with 0 or a value from 100 to 400 that no branch
 * matches, so the setup runs once. Releasing over OK sets study to -1 or -3; the next ActiveStudy
 * call plays the closing animations, waits, moves the popup off-screen and clears locks.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class h_studying : MonoBehaviour {
	[System.NonSerialized]
	public static bool studyNow;
	[System.NonSerialized]
	public static int study;
	[System.NonSerialized]
	public static Vector2 studyPos;
	[System.NonSerialized]
	public static Vector2 studyPosFreeze;
	[System.NonSerialized]
	public static Vector2 studyPosBright;
	private Ray ray1;
	/// <summary>
	/// True once the mouse was pressed inside the OK button. It is needed so a release counts only
	/// for a press that began on the button, and it stops the hover textures from replacing the
	/// pressed one.
	/// </summary>
	private bool click;
	private Transform windowText;
	private Transform arrow;
	private Transform dark;
	private Transform buttonOK;
	/// <summary>
	/// Reset to 0 by each show branch and set to 1 by the first hide coroutine. Update starts a new
	/// coroutine every frame while study stays negative, so this keeps the closing sound indices
	/// from being set again.
	/// </summary>
	private int sOnce;
	/// <summary>
	/// 1 after a bonus step is shown, so OK leads to the how-to-play hint and step -3 instead of
	/// -1. It becomes 2 after that, and the bonus steps cannot set it back because bonusStudyOnce
	/// blocks them.
	/// </summary>
	private int howPlaySummon;
	/// <summary>
	/// Makes steps 10, 11 and 13 show only once per lifetime of this component. After that, those
	/// study values stay set and do nothing.
	/// </summary>
	private int bonusStudyOnce;
	/// <summary>
	/// Keeps the hover sound from being requested every frame while the pointer stays over OK. It
	/// is cleared when the pointer leaves the button.
	/// </summary>
	private int soundOnce;
	
	/// <summary>
	/// Caches the child transforms that every step moves. The lookup must run before the first
	/// Update, because ActiveStudy uses these references at once.
	/// </summary>
	public virtual void Start() {
		windowText = transform.Find("window");
		arrow = transform.Find("pointer_grp");
		dark = transform.Find("dark");
		buttonOK = transform.Find("OK");
		studyNow = false;
	}
	
	/// <summary>
	/// Started anew every frame by Update. Show branches set everything up without waiting, and
	/// hide branches wait for the closing animation before moving the popup away.
	/// </summary>
	public virtual IEnumerator ActiveStudy () {
		// Steps 1 to 3 need gameModeCrystals to be 0. In any other mode no branch matches, so
		// study keeps its value and nothing is shown.
		if (study == 1 && gameMode_crystals.gameModeCrystals == 0) {
			animation.Play("studying_1");
			transform.position = new Vector3(-215,-130,50);
			arrow.transform.localPosition = new Vector3(-210,-93,-5);
			arrow.transform.eulerAngles = new Vector3(0,0,338);
			// Moving the button to y 999 puts it out of view, so steps 1 to 3 offer no OK to close
			// them. Their leftover values 100, 200 and 300 keep the window open until other code
			// changes study.
			buttonOK.transform.position = new Vector3(0,999,0);
			dark.transform.localPosition = new Vector3(-220,-95,20);
			dark.animation.Play("study_darkScreen_1");
			windowText.transform.localScale = new Vector3(526,1,114);
			windowText.renderer.material.mainTexture = (Texture2D)Resources.Load("windows_options/study_fw");
			h_menu_shop.menuShopLock = true;
			door.LockDoor = true;
			// 100 matches no branch, so the setup above is not repeated next frame.
			study = 100;
			music_sounds.numSound = 9;
			music_sounds_match3.numSoundM3 = 8;
			sOnce = 0;
			studyNow = true;
			yield break;
		} else if (study == 2 && gameMode_crystals.gameModeCrystals == 0) {
			// Width over height scaled by 9/16 is 1 on a 16:9 screen. On 1024x768 it is 1.333 ×
			// 0.5625 = 0.75, so the window x becomes 240 × 0.75 = 180, which keeps it near the
			// right edge on narrower screens.
			var aspectScale = ((float)Camera.main.pixelWidth/Camera.main.pixelHeight)*9/16;
			animation.Play("studying_1");
			transform.position = new Vector3(240*aspectScale,220,50);
			arrow.transform.localPosition = new Vector3(240,40,-5);
			arrow.transform.eulerAngles = new Vector3(0,0,120);
			buttonOK.transform.position = new Vector3(0,999,0);
			dark.transform.localPosition = new Vector3(270,105,20);
			dark.animation.Play("study_darkScreen_1");
			windowText.transform.localScale = new Vector3(526,1,114);
			windowText.renderer.material.mainTexture = (Texture2D)Resources.Load("windows_options/study_toFountain");
			h_menu_shop.menuShopLock = true;
			door.LockDoor = true;
			study = 200;
			music_sounds.numSound = 9;
			music_sounds_match3.numSoundM3 = 8;
			sOnce = 0;
			studyNow = true;
			yield break;
		} else if (study == 3 && gameMode_crystals.gameModeCrystals == 0) {
			animation.Play("studying_1");
			transform.position = new Vector3(100,50,50);
			arrow.transform.localPosition = new Vector3(-180,-88,-5);
			arrow.transform.eulerAngles = new Vector3(0,0,-30);
			buttonOK.transform.position = new Vector3(0,999,0);
			dark.transform.localPosition = new Vector3(-220,-120,20);
			dark.animation.Play("study_darkScreen_1");
			windowText.transform.localScale = new Vector3(526,1,114);
			windowText.renderer.material.mainTexture = (Texture2D)Resources.Load("windows_options/study_trophy");
			h_menu_shop.menuShopLock = true;
			study = 300;
			music_sounds.numSound = 9;
			music_sounds_match3.numSoundM3 = 8;
			sOnce = 0;
			studyNow = true;
			yield break;
		} else if (study == 4) {
			animation.Play("studying_1");
			transform.position = new Vector3(32,190,50);
			arrow.transform.localPosition = new Vector3(36,-138,-5);
			arrow.transform.eulerAngles = new Vector3(0,0,-30);
			buttonOK.transform.localPosition = new Vector3(0,-60,-10);
			dark.transform.localPosition = new Vector3(0,-120,20);
			dark.animation.Play("study_darkScreen_1");
			windowText.transform.localScale = new Vector3(526,1,114);
			windowText.renderer.material.mainTexture = (Texture2D)Resources.Load("windows_options/study_elemChanged");
			study = 0;
			music_sounds.numSound = 9;
			music_sounds_match3.numSoundM3 = 8;
			sOnce = 0;
			studyNow = true;
			yield break;
		} else if (study == 5) {
			var windowPos = new Vector2();
			int arrowLocalPosY = 0;
			int arrowDirect = 0;
			// A target in the upper half (y ≥ 0) puts the window 120 below it with the arrow
			// rotated 180 degrees. Otherwise the window goes 180 above it.
			if (studyPos.y >= 0) {
			  windowPos.y = studyPos.y-120;
			  arrowLocalPosY = 70;
			  arrowDirect = 180;
	        } else if (studyPos.y < 0) {
			  windowPos.y = studyPos.y+180;
			  arrowLocalPosY = -110;
			  arrowDirect = 0;
			}
			animation.Play("studying_1");
			transform.position = new Vector3(40,windowPos.y,50);
			arrow.transform.localPosition = new Vector3(studyPos.x-40,arrowLocalPosY,45);
			arrow.transform.eulerAngles = new Vector3(0,0,arrowDirect);
			buttonOK.transform.localPosition = new Vector3(0,-60,-10);
			// The overlay is a child of the window, so subtracting the window position puts the
			// circle over the target in world space. Example: studyPos (100, 50) gives window y
			// -70 and the arrow at local x 60, and the overlay sits at local (60, 50 + 70 + 15 =
			// 135).
			dark.transform.localPosition = new Vector3(studyPos.x-40,studyPos.y-windowPos.y+15,70);
			dark.animation.Play("study_darkScreen_1");
			windowText.transform.localScale = new Vector3(526,1,114);
			windowText.renderer.material.mainTexture = (Texture2D)Resources.Load("windows_options/study_newCell");
			dark.renderer.material.mainTexture = (Texture2D)Resources.Load("windows_options/dark_screen_circle");
			study = 0;
			music_sounds.numSound = 9;
			music_sounds_match3.numSoundM3 = 8;
			sOnce = 0;
			studyNow = true;
			yield break;
		} else if (study == 6) {
			animation.Play("studying_1");
			transform.position = new Vector3(32,220,50);
			arrow.transform.localPosition = new Vector3(35,-185,-5);
			arrow.transform.eulerAngles = new Vector3(0,0,-30);
			buttonOK.transform.localPosition = new Vector3(0,-88,-10);
			dark.transform.localPosition = new Vector3(0,-205,20);
			dark.animation.Play("study_darkScreen_1");
			windowText.transform.localScale = new Vector3(526,1,172);
			windowText.renderer.material.mainTexture = (Texture2D)Resources.Load("windows_options/study_makeRow");
			study = 0;
			music_sounds.numSound = 9;
			music_sounds_match3.numSoundM3 = 8;
			sOnce = 0;
			studyNow = true;
			yield break;
		} else if (study == 7) {
			// The window appears only 1.5 seconds after level load. Before that, study stays 7, so
			// the branch retries every frame while the shop lock and studyNow are already set.
			if (Time.timeSinceLevelLoad > 1.5f) {
				animation.Play("studying_1");
				transform.position = new Vector3(0,50,50);
				arrow.transform.localPosition = new Vector3(0,0,20);
				arrow.transform.eulerAngles = new Vector3(0,0,0);
				buttonOK.transform.localPosition = new Vector3(0,-150,-10);
				dark.transform.localPosition = new Vector3(0,0,20);
				dark.animation.Play("study_darkScreen_1");
				windowText.transform.localScale = new Vector3(774,1,314);
				windowText.renderer.material.mainTexture = (Texture2D)Resources.Load("windows_options/study_needEnergy");
				study = 100;
				music_sounds.numSound = 9;
				music_sounds_match3.numSoundM3 = 8;
			}
			h_menu_shop.menuShopLock = true;
			sOnce = 0;
			studyNow = true;
			yield break;
		} else if (study == 8) {
			animation.Play("studying_1");
			transform.position = new Vector3(145,-133,50);
			arrow.transform.localPosition = new Vector3(103,-143,-5);
			arrow.transform.eulerAngles = new Vector3(0,0,-30);
			buttonOK.transform.localPosition = new Vector3(0,-88,-10);
			dark.transform.localPosition = new Vector3(0,-215,20);
			dark.animation.Play("study_darkScreen_1");
			dark.renderer.material.mainTexture = (Texture2D)Resources.Load("windows_options/dark_screen_circle2");
			windowText.transform.localScale = new Vector3(526,1,172);
			study = 0;
			music_sounds.numSound = 9;
			music_sounds_match3.numSoundM3 = 8;
			sOnce = 0;
			studyNow = true;
		} else if (study == 9) {
			// As with step 7, nothing happens until 1.5 seconds after level load, and study stays
			// 9 until then.
			if (Time.timeSinceLevelLoad > 1.5f) {
				animation.Play("studying_1");
				transform.position = new Vector3(100,50,50);
				arrow.transform.localPosition = new Vector3(0,0,20);
				arrow.transform.eulerAngles = new Vector3(0,0,0);
				buttonOK.transform.localPosition = new Vector3(0,-144,-10);
				dark.transform.localPosition = new Vector3(0,0,20);
				dark.animation.Play("study_darkScreen_1");
				windowText.transform.localScale = new Vector3(620,1,301);
				windowText.renderer.material.mainTexture = (Texture2D)Resources.Load("windows_options/study_trophyRoom");
				study = 100;
				music_sounds.numSound = 9;
				music_sounds_match3.numSoundM3 = 8;
				music_sounds_room.numSoundR = 3;
				sOnce = 0;
				studyNow = true;
			}
		} else if (study == 10 || study == 11 || study == 13) {
			// Steps 10, 11 and 13 share one layout and differ only in window height.
			if (bonusStudyOnce == 0) {
				if (study == 10) transform.position = new Vector3(-20,88,50);
				else if (study == 11) transform.position = new Vector3(-20,173,50);
				else if (study == 13) transform.position = new Vector3(-20,5,50);
				animation.Play("studying_1");
				dark.transform.localPosition = new Vector3(-372,22,20);
				arrow.transform.localPosition = new Vector3(-293,0,-5);
				arrow.transform.eulerAngles = new Vector3(0,0,-90);
				buttonOK.transform.localPosition = new Vector3(0,-60,-10);
				dark.animation.Play("study_darkScreen_1");
				dark.renderer.material.mainTexture = (Texture2D)Resources.Load("windows_options/dark_screen_circle");
				windowText.transform.localScale = new Vector3(526,1,114);
				windowText.renderer.material.mainTexture = (Texture2D)Resources.Load("windows_options/study_bonus");
				study = 0;
				music_sounds.numSound = 9;
				music_sounds_match3.numSoundM3 = 8;
				sOnce = 0;
				studyNow = true;
				// Marks that OK should open the how-to-play hint instead of the normal close.
				howPlaySummon = 1;
				bonusStudyOnce = 1;
				yield break;
			}
		} else if (study == 12) {
			animation.Play("studying_1");
			transform.position = new Vector3(100,50,50);
			arrow.transform.localPosition = new Vector3(0,0,20);
			arrow.transform.eulerAngles = new Vector3(0,0,0);
			buttonOK.transform.localPosition = new Vector3(0,-144,-10);
			dark.transform.localPosition = new Vector3(0,0,20);
			dark.animation.Play("study_darkScreen_1");
			windowText.transform.localScale = new Vector3(620,1,301);
			windowText.renderer.material.mainTexture = (Texture2D)Resources.Load("windows_options/study_houseComplete");
			h_menu_shop.menuShopLock = true;
			door.LockDoor = true;
			// 400 keeps the door locked until OK is released. btnOK clears door.LockDoor only when
			// study is 400.
			study = 400;
			music_sounds.numSound = 9;
			sOnce = 0;
			studyNow = true;
		} else if (study == 14) {
			var windowPosFN = new Vector2();
			int arrowLocalPosYFN = 0;
			int arrowDirectFN = 0;
			// Same placement as step 5, with offsets of 149 and 209 and arrow y values of 90 and
			// -130 for the taller window.
			if (studyPosFreeze.y >= 0) {
			  windowPosFN.y = studyPosFreeze.y-149;
			  arrowLocalPosYFN = 90;
			  arrowDirectFN = 180;
	        } else if (studyPosFreeze.y < 0) {
			  windowPosFN.y = studyPosFreeze.y+209;
			  arrowLocalPosYFN = -130;
			  arrowDirectFN = 0;
			}
			animation.Play("studying_1");
			transform.position = new Vector3(40,windowPosFN.y,50);
			arrow.transform.localPosition = new Vector3(studyPosFreeze.x-40,arrowLocalPosYFN,-5);
			arrow.transform.eulerAngles = new Vector3(0,0,arrowDirectFN);
			buttonOK.transform.localPosition = new Vector3(0,-88,-10);
			dark.transform.localPosition = new Vector3(studyPosFreeze.x-40,studyPosFreeze.y-windowPosFN.y+15,70);
			dark.animation.Play("study_darkScreen_1");
			windowText.transform.localScale = new Vector3(526,1,172);
			windowText.renderer.material.mainTexture = (Texture2D)Resources.Load("windows_options/study_freezeGem");
			dark.renderer.material.mainTexture = (Texture2D)Resources.Load("windows_options/dark_screen_circle");
			study = 0;
			music_sounds.numSound = 9;
			music_sounds_match3.numSoundM3 = 8;
			sOnce = 0;
			studyNow = true;
			yield break;
		} else if (study == 15) {
			animation.Play("studying_1");
			transform.position = new Vector3(32,170,50);
			arrow.transform.localPosition = new Vector3(-168,-165,-5);
			arrow.transform.eulerAngles = new Vector3(0,0,0);
			buttonOK.transform.localPosition = new Vector3(0,-88,-10);
			dark.transform.localPosition = new Vector3(-168,-200,20);
			dark.animation.Play("study_darkScreen_1");
			windowText.transform.localScale = new Vector3(526,1,172);
			windowText.renderer.material.mainTexture = (Texture2D)Resources.Load("windows_options/study_blocks1");
			study = 0;
			music_sounds.numSound = 9;
			music_sounds_match3.numSoundM3 = 8;
			sOnce = 0;
			studyNow = true;
			yield break;
		} else if (study == 16) {
			animation.Play("studying_1");
			transform.position = new Vector3(-40,135,50);
			arrow.transform.localPosition = new Vector3(-48,-180,-5);
			arrow.transform.eulerAngles = new Vector3(0,0,0);
			buttonOK.transform.localPosition = new Vector3(0,-88,-10);
			dark.transform.localPosition = new Vector3(-48,-150,20);
			dark.animation.Play("study_darkScreen_1");
			windowText.transform.localScale = new Vector3(526,1,172);
			windowText.renderer.material.mainTexture = (Texture2D)Resources.Load("windows_options/study_blocks2");
			study = 0;
			music_sounds.numSound = 9;
			music_sounds_match3.numSoundM3 = 8;
			sOnce = 0;
			studyNow = true;
			yield break;
		} else if (study == 17) {
			animation.Play("studying_1");
			transform.position = new Vector3(30,100,50);
			arrow.transform.localPosition = new Vector3(0,0,55);
			arrow.transform.eulerAngles = new Vector3(0,0,0);
			buttonOK.transform.localPosition = new Vector3(0,-88,-10);
			dark.transform.localPosition = new Vector3(0,-150,20);
			dark.animation.Play("study_darkScreen_1");
			windowText.transform.localScale = new Vector3(526,1,172);
			windowText.renderer.material.mainTexture = (Texture2D)Resources.Load("windows_options/study_darkSquares");
			study = 0;
			music_sounds.numSound = 9;
			music_sounds_match3.numSoundM3 = 8;
			sOnce = 0;
			studyNow = true;
			yield break;
		} else if (study == 18) {
			var windowPosBR = new Vector2();
			int arrowLocalPosYBR = 0;
			int arrowDirectBR = 0;
			// Laid out like step 14, but with the shorter window scale and OK position.
			if (studyPosBright.y >= 0) {
			  windowPosBR.y = studyPosBright.y-149;
			  arrowLocalPosYBR = 90;
			  arrowDirectBR = 180;
	        } else if (studyPosBright.y < 0) {
			  windowPosBR.y = studyPosBright.y+209;
			  arrowLocalPosYBR = -130;
			  arrowDirectBR = 0;
			}
			animation.Play("studying_1");
			transform.position = new Vector3(40,windowPosBR.y,50);
			arrow.transform.localPosition = new Vector3(studyPosBright.x-40,arrowLocalPosYBR,-5);
			arrow.transform.eulerAngles = new Vector3(0,0,arrowDirectBR);
			buttonOK.transform.localPosition = new Vector3(0,-60,-10);
			dark.transform.localPosition = new Vector3(studyPosBright.x-40,studyPosBright.y-windowPosBR.y+15,70);
			dark.animation.Play("study_darkScreen_1");
			windowText.transform.localScale = new Vector3(526,1,114);
			windowText.renderer.material.mainTexture = (Texture2D)Resources.Load("windows_options/study_brightElements");
			dark.renderer.material.mainTexture = (Texture2D)Resources.Load("windows_options/dark_screen_circle");
			study = 0;
			music_sounds.numSound = 9;
			music_sounds_match3.numSoundM3 = 8;
			sOnce = 0;
			studyNow = true;
			yield break;
		} else if (study == 19) {
			animation.Play("studying_1");
			transform.position = new Vector3(0,50,50);
			arrow.transform.localPosition = new Vector3(0,0,55);
			arrow.transform.eulerAngles = new Vector3(0,0,0);
			buttonOK.transform.localPosition = new Vector3(0,-88,-10);
			dark.transform.localPosition = new Vector3(0,0,20);
			dark.animation.Play("study_darkScreen_1");
			windowText.transform.localScale = new Vector3(526,1,172);
			windowText.renderer.material.mainTexture = (Texture2D)Resources.Load("windows_options/study_fallCrystals");
			study = 100;
			music_sounds.numSound = 9;
			music_sounds_match3.numSoundM3 = 8;
			sOnce = 0;
			studyNow = true;
			h_menu_shop.menuShopLock = true;
			yield break;
		} else if (study == -1) {
			animation.Play("studying_2");
			dark.animation.Play("study_darkScreen_2");
			// Coroutines from earlier frames are still waiting, so only the first one sets the
			// closing sound indices.
			if (sOnce == 0) {
				music_sounds.numSound = 10;
				music_sounds_match3.numSoundM3 = 9;
				music_sounds_room.numSoundR = 4;
				sOnce = 1;
			}
			// Waits for the length of the component's default clip. During this wait study is
			// still -1, so Update keeps starting more coroutines, and each of them also resets the
			// position and flags when its wait ends.
			yield return new WaitForSeconds(animation.clip.length);
			Vector3 hiddenPos = transform.position;
			// Only y changes, so the popup leaves the view while keeping x and z.
			hiddenPos.y = 2222;
			transform.position = hiddenPos;
			match3.darkScreenLock = false;
			h_menu_shop.menuShopLock = false;
			study = 0;
			studyNow = false;
			yield break;
		} else if (study == -2) { 
			animation.Play("studying_2");
			dark.animation.Play("study_darkScreen_2");
			if (sOnce == 0) {
				music_sounds.numSound = 10;
				music_sounds_match3.numSoundM3 = 9;
				music_sounds_room.numSoundR = 4;
				sOnce = 1;
			}
			yield return new WaitForSeconds(animation.clip.length);
			Vector3 hiddenPos = transform.position;
			hiddenPos.y = 2222;
			transform.position = hiddenPos;
			match3.darkScreenLock = false;
			study = 0;
			studyNow = false;
			yield break;
		} else if (study == -3) {
			animation.Play("studying_2");
			dark.animation.Play("study_darkScreen_2");
			if (sOnce == 0) {
				music_sounds.numSound = 10;
				music_sounds_match3.numSoundM3 = 9;
				music_sounds_room.numSoundR = 4;
				sOnce = 1;
			}
			yield return new WaitForSeconds(animation.clip.length);
			Vector3 hiddenPos = transform.position;
			hiddenPos.y = 2222;
			transform.position = hiddenPos;
			h_menu_shop.menuShopLock = false;
			study = 0;
			studyNow = false;			
		}
	}
	
	/// <summary>
	/// Polled once per frame. It uses ray1's origin x and y as the pointer position and tests a 100
	/// × 50 box centred on the OK button.
	/// </summary>
	public virtual void btnOK () {
		if (!click) {
			// Hover: shows the active texture and requests the hover sound once per entry. It is
			// skipped while a press is held.
			if (ray1.origin.x > buttonOK.transform.position.x-50 && ray1.origin.x < buttonOK.transform.position.x+50 && ray1.origin.y > buttonOK.transform.position.y-25 && ray1.origin.y < buttonOK.transform.position.y+25) {
				buttonOK.renderer.material.mainTexture = (Texture2D)Resources.Load("windows_options/button_OK_active");
				if (soundOnce != 1) {
					music_sounds.numSound = 1;
					music_sounds_match3.numSoundM3 = 1;
					music_sounds_room.numSoundR = 1;
					soundOnce = 1;
				}
			}
			// Outside the box, the normal texture returns and the hover-sound guard is cleared.
			if (ray1.origin.x < buttonOK.transform.position.x-50 || ray1.origin.x > buttonOK.transform.position.x+50 || ray1.origin.y < buttonOK.transform.position.y-25 || ray1.origin.y > buttonOK.transform.position.y+25) {
				buttonOK.renderer.material.mainTexture = (Texture2D)Resources.Load("windows_options/button_OK");
				soundOnce = 0;
			}
		}
		// A press inside the box shows the pressed texture and arms the click.
		if (Input.GetMouseButtonDown(0)) {
		  if (ray1.origin.x > buttonOK.transform.position.x-50 && ray1.origin.x < buttonOK.transform.position.x+50 && ray1.origin.y > buttonOK.transform.position.y-25 && ray1.origin.y < buttonOK.transform.position.y+25) {
				  buttonOK.renderer.material.mainTexture = (Texture2D)Resources.Load("windows_options/button_OK_pressed");
				  click = true;
				  music_sounds.numSound = 2;
				  music_sounds_match3.numSoundM3 = 2;
				  music_sounds_room.numSoundR = 2;
			  }
		}
		// A release completes the click only if it is still inside the box. Any release clears
		// click, so moving off the button cancels the click.
		if (Input.GetMouseButtonUp(0) && click == true) {
			if (ray1.origin.x > buttonOK.transform.position.x-50 && ray1.origin.x < buttonOK.transform.position.x+50 && ray1.origin.y > buttonOK.transform.position.y-25 && ray1.origin.y < buttonOK.transform.position.y+25) {
				// Door unlock belongs to step 12, whose leftover value is 400.
				if (study == 400) door.LockDoor = false;
				// After a bonus step, OK opens the how-to-play hint and uses close step -3. Any
				// other OK uses -1.
				if (howPlaySummon == 1) {
					m3_window_howPlay.howPlayHint = true;
					m3_window_howPlay.HPopacityOne = 11;
					study = -3;
					howPlaySummon = 2;
				} else study = -1;
			}
			click = false;	
		}
	}
	
	/// <summary>
	/// ray1 must be updated before btnOK reads it. ActiveStudy then sees any study change that
	/// btnOK made in the same frame.
	/// </summary>
	public virtual void Update () {
		ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);
		btnOK();
		// A new coroutine starts every frame. Show branches finish at once, but hide branches
		// overlap for the whole length of the closing animation.
		StartCoroutine(ActiveStudy());
		return;
	}
	
	public virtual void Main () {
	}
}
