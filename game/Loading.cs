/*
 * Runs the loading screen. Start picks a screen mode from the last listed resolution and a saved
 * option, then finds the child parts it animates. Update drives everything from
 * Time.timeSinceLevelLoad: the gears spin every frame, the progress bar fills between 5 and 9
 * seconds, and the click prompt appears once the bar is full. A click after 9.5 seconds starts the
 * fade and, two seconds later, an asynchronous load of startMenu_scene. clickLock, textAnim,
 * curTime and animTime carry this state between frames.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
[RequireComponent (typeof (AudioSource))]
public class Loading : MonoBehaviour
{
	private float percentageLoaded;
	private Transform progressLine;
	private Transform progressLineUp;
	private Transform pointer1;
	private Transform pointer2;
	private Transform gear1;
	private Transform gear2;
	private Transform gear3;
	private Transform clickHere;
	/// <summary>
	/// 0 until the player clicks, 1 during the two-second wait after the click, 2 once the menu
	/// load has been requested; each step runs only once.
	/// </summary>
	private int clickLock;
	private float curTime;
	private bool textAnim;
	private float animTime;
	
	public virtual void Awake ()
	{
		Application.targetFrameRate = 100;
	}
	
	public virtual void Start ()
	{
		var resolutions = Screen.resolutions;
		// Window width keeps the aspect of the last listed resolution at 540 pixels high, using
		// integer division: 1920x1080 gives 540*1920/1080 = 960.
		var windowWidth = (540 * resolutions[(resolutions.Length - 1)].width) / resolutions[(resolutions.Length - 1)].height;
		int width;
		width = 0;
		int height;
		height = 0;
		// Fullscreen is capped at 720 rows at the same aspect, so 1920x1080 gives 1280x720;
		// displays under 720 rows use their own size.
		switch (resolutions[(resolutions.Length - 1)].height >= 720) {
		case true:
			height = 720;
			width = 720 * resolutions[(resolutions.Length - 1)].width / resolutions[(resolutions.Length - 1)].height;
			break;
		default:
			height = resolutions[resolutions.Length - 1].height;
			width = resolutions[resolutions.Length - 1].width;
			break;
		}
		// Element 1 of saved option 4 equal to 1 selects fullscreen; any other value selects the
		// window.
		if (RuntimeServices.EqualityOperator (RuntimeServices.GetSlice (saveGame.optionsList [4], string.Empty, new object[] { 1 }), 1)) {
			Screen.SetResolution (width, height, true);
		} else {
			Screen.SetResolution (windowWidth, 540, false);
		}
		progressLine = transform.Find ("progressLine");
		progressLineUp = transform.Find ("progressLine_up_plane");
		pointer1 = transform.Find ("pointer_01_rotate");
		pointer2 = transform.Find ("pointer_02_rotate");
		gear1 = transform.Find ("gear01/gear_01_plane");
		gear2 = transform.Find ("gear02/gear_02_plane");
		gear3 = transform.Find ("gear03/gear_03_plane");
		clickHere = transform.Find ("text_ClickHere");
		// The prompt is pushed to z 1200 here, and Update moves it to local z -200 when the bar is
		// full.
		var clickHereZ = 1200;
		var clickHerePos = clickHere.transform.position;
		clickHerePos.z = clickHereZ;
		clickHere.transform.position = clickHerePos;
	}
	
	public virtual IEnumerator LoadMainMenu ()
	{
		var async = Application.LoadLevelAsync ("startMenu_scene");
		yield return async;
	}
	
	public virtual void SoundPlay ()
	{
		// The sound option is scaled by 0.01, so a setting of 50 plays at volume 0.5.
		audio.volume = window_options.optionsSound * 0.01f;
		audio.Play ();
	}
	
	public virtual void Update ()
	{
		if (!(Time.timeSinceLevelLoad <= 5)) {
			// The lerp factor goes from 0 at 5 s to 1 at 9 s and is clamped after that; at 7 s it
			// is 0.5, giving scale 4.75 and plane x 0.
			var progressLineScaleX = Mathf.Lerp (9.5f, 0.0f, 0.25f * (Time.timeSinceLevelLoad - 5));
			var progressLineScale = progressLine.transform.localScale;
			progressLineScale.x = progressLineScaleX;
			progressLine.transform.localScale = progressLineScale;
			var progressLineUpPlaneX = Mathf.Lerp (-130, 130, 0.25f * (Time.timeSinceLevelLoad - 5));
			var progressLineUpPos = progressLineUp.transform.position;
			progressLineUpPos.x = progressLineUpPlaneX;
			progressLineUp.transform.position = progressLineUpPos;
		}
		
		// Fires once, when the plane reaches x 130, which the lerp gives from 9 s on; textAnim
		// also starts the pulse below, timed from animTime.
		if (!(progressLineUp.transform.position.x < 130) && textAnim == false) {
			var clickHereZ = -200;
			var clickHerePos = clickHere.transform.localPosition;
			clickHerePos.z = clickHereZ;
			clickHere.transform.localPosition = clickHerePos;
			clickHere.animation.Play ("text_anim_clickHere");
			music_sounds_load.msLoad = 1;
			textAnim = true;
			animTime = Time.timeSinceLevelLoad + 0;
		}
		
		// Clicks count only after 9.5 s, and only the first one is taken.
		if (!(Time.timeSinceLevelLoad <= 9.5f) && Input.GetMouseButtonDown (0) && clickLock == 0) {
			curTime = Time.timeSinceLevelLoad;
			h_darkScreen.sceneExit = true;
			clickLock = 1;
			SoundPlay ();
			music_sounds.soundFade = 2;
		}
		
		// Two seconds after the click, for example at 12.3 s for a click at 10.3 s, the menu scene
		// starts loading.
		if (!(Time.timeSinceLevelLoad <= curTime + 2) && clickLock == 1) {
			Application.LoadLevelAsync ("startMenu_scene");
			clickLock = 2;
		}
		
		// Gear speeds are in degrees per second about Y, with the middle gear turning the opposite
		// way.
		gear1.transform.Rotate (0, Time.deltaTime * 20, 0);
		gear2.transform.Rotate (0, Time.deltaTime * -30, 0);
		gear3.transform.Rotate (0, Time.deltaTime * 60, 0);
		if (textAnim && !clickHere.animation.IsPlaying ("text_anim_clickHere")) {
			// After the intro animation ends, the prompt pulses with x between 500 and 512 and z
			// between 53 and 57, over a period of 2π/5, about 1.26 s.
			var clickHereScaleX = 506 + 6 * Mathf.Cos ((Time.timeSinceLevelLoad - animTime) * 5);
			var clickHereScale = clickHere.transform.localScale;
			clickHereScale.x = clickHereScaleX;
			clickHere.transform.localScale = clickHereScale;
			var clickHereScaleZ = 55 + 2 * Mathf.Cos ((Time.timeSinceLevelLoad - animTime) * 5);
			var clickHereScale2 = clickHere.transform.localScale;
			clickHereScale2.z = clickHereScaleZ;
			clickHere.transform.localScale = clickHereScale2;
		}
	}
}
