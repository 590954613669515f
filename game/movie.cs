/*
 * Runs a paged story cutscene. Start caches child transforms, sets the clock hands from the system
 * time and moves some objects to holding heights. Update then starts BtnClick and periodStory as
 * new coroutines every frame. Each release on Next increments clickNext and sets animOnce, which
 * periodStory reads to play that page's one-shot effects and then its delayed changes. Page four
 * arms elemAnim's timed sequence. The Next after it, or Skip, fades out and loads house_loc_scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class movie : MonoBehaviour {
	/// <summary>
	/// System hour in x and minute in y, read once in Start.
	/// </summary>
	private Vector2 clockTime;
	private Transform BTNnext;
	private Transform BTNskip;
	private Transform cloudL;
	private Transform cloudR;
	private Transform gearBig;
	private Transform gear;
	private Transform house1;
	private Transform house1_up;
	private Transform house1_back;
	private Transform house2;
	private Transform house2_up;
	private Transform house2_back;
	private Transform lamp1;
	private Transform lamp2;
	private Transform lamp3;
	private Transform sky;
	private Transform stars;
	private Transform vLight;
	private Transform glowDotsL1;
	private Transform glowDotsL2;
	private Transform glowDotsR1;
	private Transform glowDotsR2;
	private Transform lampGlow1;
	private Transform lampGlow2;
	private Transform lampGlow3;
	private Transform darkScrn;
	private Transform water;
	private Transform smoke;
	private Transform windy1;
	private Transform windy2;
	private Transform windy3;
	private Transform windy4;
	private Transform windy5;
	private Transform lightning;
	private Transform lightningGlow;
	private Transform cloudsDark;
	private Transform textStory;
	private Transform clockPointer1;
	private Transform clockPointer2;
	private Transform hiddenObjs;
	private Transform elem1;
	private Transform elem2;
	private Transform elem3;
	/// <summary>
	/// Seconds since Next was last locked; periodStory stops counting at 4 and then unlocks it.
	/// </summary>
	private float timePeriod = 0;
	/// <summary>
	/// Current page: 1 is the opening, 2 to 4 have effects, page four sets it to 5, and 6 or more
	/// exits.
	/// </summary>
	private int clickNext = 1;
	/// <summary>
	/// Refreshed at the start of each Update; only its origin x and y are used for button hit
	/// tests.
	/// </summary>
	private Ray ray1;
	/// <summary>
	/// Set while a pressed button is held, which freezes hover texture changes until release.
	/// </summary>
	private bool click = false;
	/// <summary>
	/// True while Next is locked; it starts true, so the first page also waits four seconds.
	/// </summary>
	private bool BTNpressed = true;
	/// <summary>
	/// Set once Skip is released, so Skip stops reacting to hover, press and release.
	/// </summary>
	private bool CancelPressed = false;
	/// <summary>
	/// Lets each page's one-shot block run a single time; BtnClick sets it again on every Next
	/// release.
	/// </summary>
	private bool animOnce = true;
	/// <summary>
	/// Stage of elemAnim: 0 idle, 1 to 3 waiting for the next element, 4 finished.
	/// </summary>
	private int elemAnimOnce = 0;
	/// <summary>
	/// Seconds counted since elemAnimOnce left 0; this class never resets it.
	/// </summary>
	private float elemAnimTime;
	/// <summary>
	/// Which button last played the hover sound: 0 none, 1 Next, 2 Skip. This makes each entry into
	/// a button sound once.
	/// </summary>
	private int soundOnce = 0;

	public virtual void  Start () {
		Boo.Lang.Runtime.RuntimeServices.SetSlice(saveGame.PlayerOptions[4], string.Empty, new object[] { 1, 1 });
		saveGame.mustSave = 4;

		// Find resolves direct or slash-separated nested children and returns null when the name
		// is missing, so a missing child makes the later accesses throw.
		BTNnext = transform.Find("button_next");
		BTNskip = transform.Find("button_cancel");
		cloudL = transform.Find("cloud2_plane");
		cloudR = transform.Find("cloud1_plane");
		gearBig = transform.Find("gear_big_plane");
		gear = transform.Find("gear_plane");
		house1 = transform.Find("house1_plane");
		house1_up = transform.Find("house1_up_plane");
		house1_back = transform.Find("house1_back_plane");
		house2 = transform.Find("house2_plane");
		house2_up = transform.Find("house2_up_plane");
		house2_back = transform.Find("house2_back_plane");
		lamp1 = transform.Find("lamp01");
		lamp2 = transform.Find("lamp02");
		lamp3 = transform.Find("lamp03");
		sky = transform.Find("sky_plane");
		stars = transform.Find("p_stars");
		vLight = transform.Find("p_volumeLight");
		glowDotsL1 = transform.Find("p_glow_dots_L");
		glowDotsL2 = transform.Find("p_glow_dots_L/p_glow_L");
		glowDotsR1 = transform.Find("p_glow_dots_R");
		glowDotsR2 = transform.Find("p_glow_dots_R/p_glow_R");
		lampGlow1 = transform.Find("lamp01/p_light_glow/p_rays");
		lampGlow2 = transform.Find("lamp02/p_light_glow/p_rays");
		lampGlow3 = transform.Find("lamp03/p_light_glow/p_rays");
		darkScrn = transform.Find("darkScrn");
		water = transform.Find("p_water");
		smoke = transform.Find("p_smoke");
		windy1 = transform.Find("p_leave");
		windy2 = transform.Find("p_leave/p_rocks");
		windy3 = transform.Find("p_leave/p_sand");
		windy4 = transform.Find("p_leave/p_wind1");
		windy5 = transform.Find("p_leave/p_wind2");
		lightning = transform.Find("p_lightning");
		lightningGlow = transform.Find("p_lightningGlow");
		cloudsDark = transform.Find("p_cloudsDark");
		textStory = transform.Find("text_story");
		clockPointer1 = transform.Find("clock_pointer1");
		clockPointer2 = transform.Find("clock_pointer2");
		hiddenObjs = transform.Find("hiddenObjs");
		elem1 = transform.Find("elem1");
		elem2 = transform.Find("elem2");
		elem3 = transform.Find("elem3");
		
		clockTime = new Vector2(System.DateTime.Now.Hour, System.DateTime.Now.Minute);
		// The hour hand turns 30 degrees per hour plus half a degree per minute, minus a fixed 70.
		// For 3:30 this gives -90 - 70 - 15 = -175. Hours past 12 add a full turn, which gives the
		// same pose.
		float z = -30 * clockTime.x-70 - (6 * clockTime.y)/12;
		Vector3 hourHandAngles = clockPointer1.transform.localEulerAngles;
		hourHandAngles.z = z;
		clockPointer1.transform.localEulerAngles = hourHandAngles;
		
		// The minute hand turns 6 degrees per minute plus a fixed 91, so 30 minutes gives -89.
		z = -6 * clockTime.y+91;
		Vector3 minuteHandAngles = clockPointer2.transform.localEulerAngles;
		minuteHandAngles.z = z;
		clockPointer2.transform.localEulerAngles = minuteHandAngles;
		
		//---
		int y = 2222;
		// Kept at y 2222 until page four sets it to y 0.
		Vector3 hiddenObjsPos = hiddenObjs.transform.position;
		hiddenObjsPos.y = y;
		hiddenObjs.transform.position = hiddenObjsPos;
		//---
		
		windy1.particleSystem.enableEmission = false;
		// These emitters, and windy1 above, stay off until pages two and three turn them on.
		windy2.particleSystem.enableEmission = false;
		windy3.particleSystem.enableEmission = false;
		windy4.particleSystem.enableEmission = false;
		windy5.particleSystem.enableEmission = false;
		lightning.particleSystem.enableEmission = false;
		lightningGlow.particleSystem.enableEmission = false;
		cloudsDark.particleSystem.enableEmission = false;
		
		// Next shows its blocked texture while BTNpressed keeps it locked.
		BTNnext.renderer.material.mainTexture = (Texture)Resources.Load("story/button_next_blocked");
		
		//---
		y = 999;
		// The three elements wait at y 999 until page four places them and elemAnim plays them.
		Vector3 elem1Pos = elem1.transform.position;
		elem1Pos.y = y;
		elem1.transform.position = elem1Pos;
		
		y = 999;
		Vector3 elem2Pos = elem2.transform.position;
		elem2Pos.y = y;
		elem2.transform.position = elem2Pos;
		
		y = 999;
		Vector3 elem3Pos = elem3.transform.position;
		elem3Pos.y = y;
		elem3.transform.position = elem3Pos;
		//---
	}

	/// <summary>
	/// Runs every frame. Once elemAnimOnce is 1, the counter plays elem2 after 2 s, elem1 after 2.4
	/// s and elem3 after 2.7 s. Each stage moves the counter on, so a later frame cannot replay the
	/// earlier clip.
	/// </summary>
	public virtual void  elemAnim () {
		//----------
		if(elemAnimOnce > 0) {
			elemAnimTime += Time.deltaTime;

			if(elemAnimTime > 2 && elemAnimOnce == 1) {
				elem2.animation.Play();
				music_sounds_story.numSoundStory = 13;
				elemAnimOnce = 2;
			}

			if(elemAnimTime > 2.4f && elemAnimOnce == 2) {
				elem1.animation.Play();
				elemAnimOnce = 3;
			}

			if(elemAnimTime > 2.7f && elemAnimOnce == 3) {
				elem3.animation.Play();
				elemAnimOnce = 4;
			}
		}
		//----------
	}

	/// <summary>
	/// A new instance starts every frame, so the code before the first yield runs once per frame.
	/// Each wait below is also started again on every frame the page is active. The delayed lines
	/// therefore first run one wait after the page begins and then repeat on the frames that
	/// follow.
	/// </summary>
	public virtual IEnumerator periodStory()  {
	//------------------------------------------------------------ 
		// 按钮 "Next" 暂时不能点击 四秒
		if(timePeriod < 4)
			timePeriod += Time.deltaTime;
		else if(timePeriod >= 4 && BTNpressed == true)
				BTNpressed = false;

		//------------------------------------------------------------								
		if(clickNext == 1) {
		} else if(clickNext == 2) {
			if (animOnce == true) {
				textStory.animation.Play("text_fadeIn");
				cloudL.animation.Play("cloud2_move");
				cloudR.animation.Play("cloud1_move");
				
				house2.animation.Play("house_anim");
				house2_up.animation.Play("house_anim");
				house2_back.animation.Play("house_anim");
				
				sky.animation.Play("sky_toDark");
				
				vLight.particleSystem.enableEmission = false;
				stars.particleSystem.enableEmission = false;
				cloudsDark.particleSystem.enableEmission = true;
				music_sounds_story.numSoundStory = 7;
				animOnce = false;
			}

			// The new page text appears one second after its fade-in starts.
			yield return new WaitForSeconds(1);
			textStory.renderer.material.mainTexture = (Texture)Resources.Load("story/text02");

		} else if(clickNext == 3) {
			if (animOnce == true) {
				lamp1.animation.Play("lamp_windy_1");
				lamp2.animation.Play("lamp_windy_2");
				lamp3.animation.Play("lamp_windy_3");

				textStory.animation.Play("text_fadeIn");

				windy1.particleSystem.enableEmission = true;
				windy2.particleSystem.enableEmission = true;
				windy3.particleSystem.enableEmission = true;
				windy4.particleSystem.enableEmission = true;
				windy5.particleSystem.enableEmission = true;
				lightning.particleSystem.enableEmission = true;
				lightningGlow.particleSystem.enableEmission = true;

				glowDotsL1.particleSystem.enableEmission = false;
				glowDotsL2.particleSystem.enableEmission = false;
				glowDotsR1.particleSystem.enableEmission = false;
				glowDotsR2.particleSystem.enableEmission = false;

				music_sounds_story.numSoundStory = 6;
				animOnce = false;
			}
			
			yield return new WaitForSeconds(1);
			textStory.renderer.material.mainTexture = (Texture)Resources.Load("story/text03");

		} else if(clickNext == 4) {
			if (animOnce == true) {
				darkScrn.animation.Play("darkScrn_once");

				lampGlow1.particleSystem.enableEmission = false;
				lampGlow2.particleSystem.enableEmission = false;
				lampGlow3.particleSystem.enableEmission = false;
				windy1.particleSystem.enableEmission = false;
				windy2.particleSystem.enableEmission = false;
				windy3.particleSystem.enableEmission = false;
				windy4.particleSystem.enableEmission = false;
				windy5.particleSystem.enableEmission = false;
				lightning.particleSystem.enableEmission = false;
				lightningGlow.particleSystem.enableEmission = false;
				cloudsDark.particleSystem.enableEmission = false;

				music_sounds_story.numSoundStory = 11;
				animOnce = false;
			}
	
			// After 1.2 s, the lamp swing is stopped and the houses, text, objects and sky are
			// switched to the page's final state.
			yield return new WaitForSeconds(1.2f);
			lamp1.animation.Stop();
			lamp2.animation.Stop();
			lamp3.animation.Stop();

			house2.renderer.material.mainTexture = (Texture)Resources.Load("story/house_after");
			house2_back.renderer.material.mainTexture = (Texture)Resources.Load("story/house_after_back");

			textStory.renderer.material.mainTexture = (Texture)Resources.Load("story/text04");

			//---
			int y = 999;
			Vector3 house1UpPos = house1_up.transform.position;
			house1UpPos.y = y;
			house1_up.transform.position = house1UpPos;
			
			y = 999;
			Vector3 house2UpPos = house2_up.transform.position;
			house2UpPos.y = y;
			house2_up.transform.position = house2UpPos;
			
			y = 1111;
			Vector3 house1Pos = house1.transform.position;
			house1Pos.y = y;
			house1.transform.position = house1Pos;

			y = 999;
			Vector3 waterPos = water.transform.position;
			waterPos.y = y;
			water.transform.position = waterPos;

			y = 999;
			Vector3 smokePos = smoke.transform.position;
			smokePos.y = y;
			smoke.transform.position = smokePos;
			
			int z = 0;
			Quaternion lamp1Rotation = lamp1.transform.rotation;
			lamp1Rotation.z = z;
			lamp1.transform.rotation = lamp1Rotation;
			
			z = 0;
			Quaternion lamp2Rotation = lamp2.transform.rotation;
			lamp2Rotation.z = z;
			lamp2.transform.rotation = lamp2Rotation;
			
			z = 0;
			Quaternion lamp3Rotation = lamp3.transform.rotation;
			lamp3Rotation.z = z;
			lamp3.transform.rotation = lamp3Rotation;
			//---

			cloudL.animation.Play("cloud_out");
			cloudR.animation.Play("cloud_out");
			// A speed of -0.2 plays sky_toDark backwards at one fifth of its normal rate.
			sky.animation["sky_toDark"].speed = -0.2f;
			sky.animation.Play("sky_toDark");

			music_sounds_story.numSoundStory = 12;

			//---
			y = 0;
			// Brings hiddenObjs and the three elements from their Start heights to y 0, -204, -12
			// and -30.
			Vector3 hiddenObjsPos = hiddenObjs.transform.position;
			hiddenObjsPos.y = y;
			hiddenObjs.transform.position = hiddenObjsPos;
			
			y = -204;
			Vector3 elem1Pos = elem1.transform.position;
			elem1Pos.y = y;
			elem1.transform.position = elem1Pos;
			
			y = -12;
			Vector3 elem2Pos = elem2.transform.position;
			elem2Pos.y = y;
			elem2.transform.position = elem2Pos;
				
			y = -30;
			Vector3 elem3Pos = elem3.transform.position;
			elem3Pos.y = y;
			elem3.transform.position = elem3Pos;
			//---

			elemAnimOnce = 1;
			// With 5, no branch matches, so nothing more happens until Next raises it to 6.
			// Setting elemAnimOnce to 1 just above starts elemAnim's sequence.
			clickNext = 5;
		//----------------
		} else if(clickNext >= 6) {
			// The dark screen and music fade are requested once, and the scene loads two seconds
			// later.
			if (animOnce == true) {
				h_darkScreen.sceneExit = true;
				music_sounds.soundFade = 2;
				animOnce = false;
			}
			
			yield return new WaitForSeconds(2);
			h_darkScreen.sceneExit = false;
			Application.LoadLevel("house_loc_scene");
		}
		//------------------------------------------------------------
	}

	/// <summary>
	/// Restarted every frame from Update. While nothing is held, it swaps hover textures and plays
	/// the hover sound. A press over an unlocked button shows the pressed texture and sets click.
	/// Any release clears click and acts on the button under the pointer.
	/// </summary>
	public virtual IEnumerator BtnClick () {
	//----------------------- 
			if(click == false) {
				//----------
				if(ray1.origin.x > BTNnext.transform.position.x-40 && ray1.origin.x < BTNnext.transform.position.x+40 && ray1.origin.y > BTNnext.transform.position.y-35 && ray1.origin.y < BTNnext.transform.position.y+35 && BTNpressed == false) { 
					// The Next hit box is 80 wide and 70 tall. With the button at (100, 50), a
					// pointer at (130, 80) is inside because 130 < 140 and 80 < 85.
					BTNnext.renderer.material.mainTexture = (Texture)Resources.Load("story/button_next_active");
					if(soundOnce != 1) {
						music_sounds_story.numSoundStory = 1;
						soundOnce = 1;
					}
				} else if((ray1.origin.x < BTNnext.transform.position.x-40 || ray1.origin.x > BTNnext.transform.position.x+40 || ray1.origin.y < BTNnext.transform.position.y-35 || ray1.origin.y > BTNnext.transform.position.y+35) && BTNpressed == false) {
					// A pointer exactly on the box edge matches neither branch, so the texture
					// stays as it was.
					BTNnext.renderer.material.mainTexture = (Texture)Resources.Load("story/button_next");
					if(soundOnce == 1) soundOnce = 0;
				} // if (ray1.origin.x > BTNnext.transform.position.x-40 && ray1.origin.x < BTNnext.transform.position.x+40 && ray1.origin.y > BTNnext.transform.position.y-35 && ray1.origin.y < BTNnext.transform.position.y+35 && BTNpressed == false) {

				// The Skip box is 80 wide and 54 tall; soundOnce 2 records that its hover sound
				// has played.
				if(ray1.origin.x > BTNskip.transform.position.x-40 && ray1.origin.x < BTNskip.transform.position.x+40 && ray1.origin.y > BTNskip.transform.position.y-27 && ray1.origin.y < BTNskip.transform.position.y+27 && CancelPressed == false) {
					BTNskip.renderer.material.mainTexture = (Texture)Resources.Load("story/button_skip_active");	
					if(soundOnce != 2) {
						music_sounds_story.numSoundStory = 1;
						soundOnce = 2;
					}
				} else if((ray1.origin.x < BTNskip.transform.position.x-40 || ray1.origin.x > BTNskip.transform.position.x+40 || ray1.origin.y < BTNskip.transform.position.y-27 || ray1.origin.y > BTNskip.transform.position.y+27) && CancelPressed == false) {
					BTNskip.renderer.material.mainTexture = (Texture)Resources.Load("story/button_skip");
					if(soundOnce == 2) soundOnce = 0;
				} // if (ray1.origin.x > ..
				//----------
				if(Input.GetMouseButtonDown(0) == true) {
					// Next is tested first, so where the two boxes overlap, a press picks Next.
					if(ray1.origin.x > BTNnext.transform.position.x-40 && ray1.origin.x < BTNnext.transform.position.x+40 && ray1.origin.y > BTNnext.transform.position.y-35 && ray1.origin.y < BTNnext.transform.position.y+35 && BTNpressed == false) { 
						BTNnext.renderer.material.mainTexture = (Texture)Resources.Load("story/button_next_pressed");
						click = true;
						music_sounds_story.numSoundStory = 2;
					} else if(ray1.origin.x > BTNskip.transform.position.x-40 && ray1.origin.x < BTNskip.transform.position.x+40 && ray1.origin.y > BTNskip.transform.position.y-27 && ray1.origin.y < BTNskip.transform.position.y+27 && CancelPressed == false) { 
						BTNskip.renderer.material.mainTexture = (Texture)Resources.Load("story/button_skip_pressed");
						click = true;
						music_sounds_story.numSoundStory = 2;
					} // if(ray1.origin.x > BTNnext.transform.position.x-40 && ray1.origin.x < BTNnext.transform.position.x+40
				} //  if(Input.GetMouseButtonDown(0) == true) {
				//----------
			} // if(click == false) { 
		//----------
		if(Input.GetMouseButtonUp(0) == true) {
			// The release is handled even if the press happened elsewhere, so pressing off a
			// button and releasing over one still triggers it.
			click = false;

			// Advancing locks Next again and restarts the four-second timer, and animOnce lets
			// periodStory run the new page's one-shot block.
			if(ray1.origin.x > BTNnext.transform.position.x-40 && ray1.origin.x < BTNnext.transform.position.x+40 && ray1.origin.y > BTNnext.transform.position.y-35 && ray1.origin.y < BTNnext.transform.position.y+35 && BTNpressed == false) { 
				BTNnext.renderer.material.mainTexture = (Texture)Resources.Load("story/button_next_blocked");
				timePeriod = 0;
				
				clickNext += 1;
				BTNpressed = true;
				
				animOnce = true;
			} else if(ray1.origin.x > BTNskip.transform.position.x-40 && ray1.origin.x < BTNskip.transform.position.x+40 && ray1.origin.y > BTNskip.transform.position.y-27 && ray1.origin.y < BTNskip.transform.position.y+27 && CancelPressed == false) { 
				BTNskip.renderer.material.mainTexture = (Texture)Resources.Load("story/button_skip");
				CancelPressed = true;

				// Skip leaves the same way as the last page but with soundFade 3, and loads the
				// scene after two seconds.
				h_darkScreen.sceneExit = true;
				music_sounds.soundFade = 3;
				yield return new WaitForSeconds(2);
				h_darkScreen.sceneExit = false;
				Application.LoadLevel("house_loc_scene");
			} // if (ray1.origin.x > BTNnext.transform.position.x-40 && ray1.origin.x < BTNnext.transform.position.x+40 && ray1.origin.y > BTNnext.transform.position.y-35 && ray1.origin.y < BTNnext.transform.position.y+35 && BTNpressed == false) {
		} // if(Input.GetMouseButtonUp(0) == true) {
		//----------
	}

	public virtual void  Update () {
		// Computed before BtnClick starts, so the hit tests use this frame's pointer.
		ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);

		//----------
		if(clickNext < 4) {
			// The gears turn only before page four: gear at 4 and gearBig at -1 degrees per second
			// about local Y.
			gear.transform.Rotate(0, 4 * Time.deltaTime, 0, Space.Self);
			gearBig.transform.Rotate(0, -1 * Time.deltaTime, 0, Space.Self);
		}
		//----------
		
		StartCoroutine(BtnClick());
		StartCoroutine(periodStory());
		
		elemAnim();
		
		// The hour hand turns -30 degrees per 3600 s. The minute hand's -6*10/600 reduces to -6
		// degrees per 60 s, so both match a real clock.
		clockPointer1.transform.Rotate(0, 0, (-30 * Time.deltaTime    ) / (60*60), Space.Self);
		clockPointer2.transform.Rotate(0, 0, (  -6 * Time.deltaTime*10) / (60*10), Space.Self);
	}
}
