/*
 * Drives the start button of the start menu, and ignores the mouse for the first 2 s after the
 * level loads. The first hover frame tells the wizard to play its agree animation. Release starts
 * the scene exit and waits 2 s. It then loads one of three scenes, chosen from two player option
 * values.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class sm_start_buton : MonoBehaviour {
	
	private float blockedTime;
	private Vector4 darkLockedBtn = new Vector4 (1,1,1,1);
	private int timeOnce;
	/// <summary>
	/// Makes OnMouseOver, which runs every frame while hovered, act only once per hover;
	/// OnMouseExit re-arms it.
	/// </summary>
	private bool agreeOnce = true;
	/// <summary>
	/// Lets soundFade be set only once for this instance, even if the button is released again.
	/// </summary>
	private int sOnce;

public void OnMouseOver () {
	if (window_options.optionsLock == false && Time.timeSinceLevelLoad > 2 && agreeOnce) {
		sm_wizard.startWiz = 1;
		agreeOnce = false;
		renderer.material.mainTexture = (Texture)Resources.Load("startmenu/textures/buttons/start_active");
		music_sounds_sm.numSoundSM = 1;
	}
}

public void OnMouseExit () {
	if (window_options.optionsLock == false && Time.timeSinceLevelLoad > 2) {
		renderer.material.mainTexture = (Texture)Resources.Load("startmenu/textures/buttons/start");
		agreeOnce = true;
	}
}

public void OnMouseDown () {
	if (window_options.optionsLock == false && Time.timeSinceLevelLoad > 2) {
		renderer.material.mainTexture = (Texture)Resources.Load("startmenu/textures/buttons/start_pressed");
		music_sounds_sm.numSoundSM = 2;
	}
}

private object playerOptionValue (int row) {
	// Looks up index 1 of the given PlayerOptions row through the Boo runtime's late-bound
	// indexing.
	return Boo.Lang.Runtime.RuntimeServices.GetSlice(saveGame.PlayerOptions[row], "", new object[] {1});
}

/// <summary>
/// Returning IEnumerator makes Unity run this mouse handler as a coroutine, so the 2 s wait below
/// does not block the frame.
/// </summary>
public IEnumerator OnMouseUpAsButton () {
	if (window_options.optionsLock == false && Time.timeSinceLevelLoad > 2) {
		renderer.material.mainTexture = (Texture)Resources.Load("startmenu/textures/buttons/start");
		sm_wizard.startWiz = 2;
		h_darkScreen.sceneExit = true;
		window_options.optionsLock = true;
		saveGame.mustLoad = 1;
		// Read before the wait, so the scene choice uses the value at the moment of release.
		int toGo = System.Convert.ToInt32(playerOptionValue(4));
		if (sOnce == 0) {
			music_sounds.soundFade = 2;
			sOnce = 1;
		}
		yield return new WaitForSeconds(2.0f);
		// The lock is cleared before a level load starts, so the tint fades back and the buttons
		// react again during any load time.
		window_options.optionsLock = false;
		// The check on row 32 goes first: a value of 0 or less sends the player to the survey
		// scene whatever toGo holds; otherwise a toGo of 0 or 1 picks the scene, and any other
		// value loads nothing.
		if (System.Convert.ToDouble(playerOptionValue(32)) <= 0) {
			Application.LoadLevel("survey_scene");
		}
		else if (toGo == 0) {
			Application.LoadLevelAsync("story_scene");
		}
		else if (toGo == 1) {
			Application.LoadLevelAsync("house_loc_scene");
		}
	}
}

public void Main () {
	renderer.material.mainTexture = (Texture)Resources.Load("startmenu/textures/buttons/start");
}

public float animBlocked (float from, float to)
{
	float darkLock;
	// Three calls per Update make the tint fade about three times faster than one per frame would.
	blockedTime += Time.deltaTime;
	darkLock = Mathf.Lerp(from, to, blockedTime);
	return (darkLock);
}

public void Update ()
{
	if (window_options.optionsLock && darkLockedBtn.x > 0.8f) {
		if (timeOnce == 2 || timeOnce == 0) {
			blockedTime = 0;
			timeOnce = 1;
		}
		darkLockedBtn = new Vector4(animBlocked(1, 0.8f), animBlocked(1, 0.7f), animBlocked(1, 0.95f), 1);
		renderer.material.SetVector("_Color", darkLockedBtn);
	}
	else if (window_options.optionsLock == false && darkLockedBtn.x < 1) {
		if (timeOnce == 1 || timeOnce == 0) {
			blockedTime = 0;
			timeOnce = 2;
		}
		darkLockedBtn = new Vector4(animBlocked(0.8f, 1), animBlocked(0.7f, 1), animBlocked(0.95f, 1), 1);
		renderer.material.SetVector("_Color", darkLockedBtn);
	}
}
}
