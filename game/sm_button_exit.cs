/*
 * Drives the start-menu exit button. It swaps textures and requests hover and click sounds, and on
 * release it raises the exit-window flag. It also sets the shared options lock. While that lock is
 * set, every mouse handler ignores input, and Update tints the button darker, then back to white
 * once the lock clears.
 */
using UnityEngine;

[System.Serializable]
public class sm_button_exit : MonoBehaviour {
	
	private float blockedTime;
	private Vector4 darkLockedBtn = new Vector4 (1,1,1,1);
	private int timeOnce;

public void OnMouseEnter () {
	if (window_options.optionsLock == false) {
		renderer.material.mainTexture = (Texture)Resources.Load("startmenu/textures/buttons/exit_active");
		music_sounds_sm.numSoundSM = 1;
	}
}

public void OnMouseExit () {
	if (window_options.optionsLock == false) {
		renderer.material.mainTexture = (Texture)Resources.Load("startmenu/textures/buttons/exit");
	}
}

public void OnMouseDown () {
	if (window_options.optionsLock == false) {
		renderer.material.mainTexture = (Texture)Resources.Load("startmenu/textures/buttons/exit_pressed");
		music_sounds_sm.numSoundSM = 2;
	}
}

public void OnMouseUpAsButton () {
	if (window_options.optionsLock == false) {
		renderer.material.mainTexture = (Texture)Resources.Load("startmenu/textures/buttons/exit");
		window_exit.wExit = true;
		window_options.optionsLock = true;
	}
}

public void Main () {
	renderer.material.mainTexture = (Texture)Resources.Load("startmenu/textures/buttons/exit");
}

/// <summary>
/// Adds deltaTime on every call, and Update calls this three times per frame, so the fade lasts
/// about a third of a second: at 60 fps each frame adds 0.05, reaching 1 after about 20 frames;
/// Lerp clamps beyond that.
/// </summary>
public float animBlocked (float from, float to)
{
	float darkLock;
	blockedTime += Time.deltaTime;
	darkLock = Mathf.Lerp(from, to, blockedTime);
	return (darkLock);
}

public void Update ()
{
	// Stops once x reaches 0.8, since Lerp clamps at the target tint.
	if (window_options.optionsLock && darkLockedBtn.x > 0.8f) {
		// timeOnce records the last fade direction (0 none, 1 darken, 2 lighten), so blockedTime
		// restarts only when the direction changes; a reversed fade starts from the far endpoint,
		// not from the current tint.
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
