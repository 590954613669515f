/*
 * Shows this object's renderer as a notice when Windows reports no waveform output device. After
 * ten seconds it plays the object's animation, and at eleven seconds it hides the renderer. The
 * object survives scene loads and samples the scene name every second; a change restarts the whole
 * check in the new scene.
 */
using UnityEngine;

[System.Serializable]
public class soundCard : UnityEngine.MonoBehaviour {

	[System.Runtime.InteropServices.DllImport("winmm.dll", EntryPoint="waveOutGetNumDevs")]	private static extern int waveOutGetNumDevs();

	public string firstScene;
	public string SecScene;

	private float timeCheck;
	public float timeWait;

	public int once;

	public virtual void Awake () {
		DontDestroyOnLoad(transform.gameObject);
		
		timeWait = 0;
		once = 0;
	}
	
	public virtual void checkCard () {
	int soundCardCount = waveOutGetNumDevs();
		if ( soundCardCount > 0 ) {
			 renderer.enabled = false;
		} else {
			 renderer.enabled = true;
		}
		renderer.material.SetVector("_Color", new Vector4(1.0f, 0.25f, 0.00f, 1.0f));
	}
	
	public virtual void Update () {
	//картинка не опознанного звукового чипа
	
		if (once == 0) {
		
			checkCard();
			once = 1;
			
			firstScene = Application.loadedLevelName;
			SecScene = firstScene;
		}
	
		timeCheck = timeCheck + Time.deltaTime;
		timeWait = timeWait + Time.deltaTime;
		
		if (timeWait > 10 && once < 2) {
			animation.Play();
			once = 2;
		}
		
		if (timeWait > 11 && once == 2) {
			renderer.enabled = false;
			once = 3;
		}
		
		if (timeCheck > 1) {
			firstScene = Application.loadedLevelName;
			timeCheck = 0;
		}
		
		// SecScene holds the scene name recorded at the last restart.
		if (firstScene != SecScene) {
			timeWait = 0;
			once = 0;
		}
	}
}
