/*
 * Runs the match-3 "try again" window. Each frame, Update aims a ray from the mouse, starts the
 * buttons coroutine for the two child buttons, and advances the window's exit animation. Button
 * hits compare the ray origin's x and y against a 100 by 50 box centred on each button. Those hits
 * swap textures and write sound indices into music_sounds_match3. Releasing over a button starts a
 * screen fade, waits two seconds and loads a scene, while btnPressed blocks any further action.
 * The exit animation starts only when match3.gameOverLevel is raised.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class m3_window_tryAgain : MonoBehaviour {
	
	/// <summary>
	/// Child transforms named "back" and "try", looked up in Start; buttons dereferences them every
	/// frame.
	/// </summary>
	private Transform backBtn;
	private Transform tryBtn;
	
	private Ray ray1;
	
	/// <summary>
	/// Set on mouse down over a button and cleared by a release outside both, so hover textures
	/// freeze while the button is held.
	/// </summary>
	private bool click = false;
	private bool btnPressed = false;
	
	private float timeStartAnim; // время анимации окна
	/// <summary>
	/// Which sound already played: 1 back hover, 2 try hover, 3 window exit, 0 none. This makes
	/// each hover sound fire once per entry.
	/// </summary>
	private int soundOnce;
	
	// Use this for initialization
	public void Start () {
	    backBtn = transform.Find("back");
	    tryBtn = transform.Find("try");

	}

	public void windowAnim() {
		// анимация выхода окна после перемещения
		if(match3.gameOverLevel == true) {
			// Time builds up only while the flag is raised.
			timeStartAnim += Time.deltaTime;
			// The animation plays on the first frame past 2.5 s. Clearing the flag there stops the
			// timer, so the 2.5 to 3 s check passes only once.
			if(timeStartAnim > 2.5f && timeStartAnim < 3) {
				animation.Play("wExit_1");
				match3.gameOverLevel = false;
				if(soundOnce != 3) {
					music_sounds_match3.numSoundM3 = 4;
					soundOnce=3;
				}
			}
		}
	}
	
	// функции нажатия кнопки "возврата назад"/"перепройти уровень"
	public IEnumerator buttons() {
			
			// Hover feedback runs only while nothing is held and no scene load has started.
			if (click == false && btnPressed == false) 
			{
			if (ray1.origin.x > backBtn.transform.position.x - 50 && ray1.origin.x < backBtn.transform.position.x + 50 && ray1.origin.y > backBtn.transform.position.y - 25 && ray1.origin.y < backBtn.transform.position.y + 25) {
			   	backBtn.renderer.material.mainTexture = (Texture)Resources.Load("match3/gui/button_back_active");
				if(soundOnce != 1) {
					music_sounds_match3.numSoundM3 = 1;
					soundOnce=1;
				}
			   	}
			// Uses strict comparisons, so a point exactly on the box edge, such as x equal to
			// position.x minus 50, passes neither this test nor the one above.
			if (ray1.origin.x < backBtn.transform.position.x - 50 || ray1.origin.x > backBtn.transform.position.x + 50 || ray1.origin.y < backBtn.transform.position.y - 25 || ray1.origin.y > backBtn.transform.position.y + 25) {
			    backBtn.renderer.material.mainTexture = (Texture)Resources.Load("match3/gui/button_back");
			   	}
			   	
			   	
			if (ray1.origin.x > tryBtn.transform.position.x - 50 && ray1.origin.x < tryBtn.transform.position.x + 50 && ray1.origin.y > tryBtn.transform.position.y - 25 && ray1.origin.y < tryBtn.transform.position.y + 25) {
			   	tryBtn.renderer.material.mainTexture = (Texture)Resources.Load("match3/gui/button_try_active");
				if(soundOnce != 2) {
					music_sounds_match3.numSoundM3 = 1;
					soundOnce=2;
				}
			   	}
			if (ray1.origin.x < tryBtn.transform.position.x - 50 || ray1.origin.x > tryBtn.transform.position.x + 50 || ray1.origin.y < tryBtn.transform.position.y - 25 || ray1.origin.y > tryBtn.transform.position.y + 25) {
			    tryBtn.renderer.material.mainTexture = (Texture)Resources.Load("match3/gui/button_try");
			   	}
			   	
			   	
			// Outside both boxes soundOnce resets to 0, so the next hover plays its sound again.
			if((ray1.origin.x > backBtn.transform.position.x - 50 && ray1.origin.x < backBtn.transform.position.x + 50 && ray1.origin.y > backBtn.transform.position.y - 25 && ray1.origin.y < backBtn.transform.position.y + 25) ||
			   (ray1.origin.x > tryBtn.transform.position.x - 50 && ray1.origin.x < tryBtn.transform.position.x + 50 && ray1.origin.y > tryBtn.transform.position.y - 25 && ray1.origin.y < tryBtn.transform.position.y + 25)) {
			   	} else soundOnce=0;
			   	
			   	
			if (Input.GetMouseButtonDown(0)) {
			if (ray1.origin.x > backBtn.transform.position.x - 50 && ray1.origin.x < backBtn.transform.position.x + 50 && ray1.origin.y > backBtn.transform.position.y - 25 && ray1.origin.y < backBtn.transform.position.y + 25) { // условие нажатия на кнопку "назад"
       				backBtn.renderer.material.mainTexture = (Texture)Resources.Load("match3/gui/button_back_pressed");
       				click = true;
       				music_sounds_match3.numSoundM3 = 2;
       			  }
       		else if (ray1.origin.x > tryBtn.transform.position.x - 50 && ray1.origin.x < tryBtn.transform.position.x + 50 && ray1.origin.y > tryBtn.transform.position.y - 25 && ray1.origin.y < tryBtn.transform.position.y + 25) { // условие нажатия на кнопку "попробовать заново"
       				tryBtn.renderer.material.mainTexture = (Texture)Resources.Load("match3/gui/button_try_pressed");
       				click = true;
       				music_sounds_match3.numSoundM3 = 2;
       			  }
       		}
			}
       		
       		
        	// A release over a button triggers its action whether or not the press began there.
        	if (Input.GetMouseButtonUp(0) && btnPressed == false)
        	   {
        		if (ray1.origin.x > backBtn.transform.position.x - 50 && ray1.origin.x < backBtn.transform.position.x + 50 && ray1.origin.y > backBtn.transform.position.y - 25 && ray1.origin.y < backBtn.transform.position.y + 25) {
        			backBtn.renderer.material.mainTexture = (Texture)Resources.Load("match3/gui/button_back");
        			h_darkScreen.sceneExit=true;
        			// Set before the yield so the coroutines Update keeps starting during the
        			// two-second wait skip this block.
        			btnPressed = true;
                    music_sounds.soundFade = 2;
                    yield return new WaitForSeconds(2);
					h_darkScreen.sceneExit=false;
        			Application.LoadLevel("house_loc_scene");
        			} else
				if (ray1.origin.x > tryBtn.transform.position.x - 50 && ray1.origin.x < tryBtn.transform.position.x + 50 && ray1.origin.y > tryBtn.transform.position.y - 25 && ray1.origin.y < tryBtn.transform.position.y + 25) {
        			tryBtn.renderer.material.mainTexture = (Texture)Resources.Load("match3/gui/button_try");
        			// Same guard as for the back button, set before waiting.
        			btnPressed = true;
        			h_darkScreen.sceneExit=true;
					music_sounds.soundFade = 2;
					yield return new WaitForSeconds(2);
        			h_darkScreen.sceneExit=false;
    				Application.LoadLevel("nextLevel_scene");
        			} else
        			click = false;
        	   }

	}
	
	public void Update () {
	
	    	// Only the ray origin's x and y are used by the box tests.
	    	ray1 = Camera.main.ScreenPointToRay(Input.mousePosition); 
	
			// A new coroutine starts every frame. Most finish in that frame, because they yield
			// only after a release over a button.
			StartCoroutine(buttons());
			this.windowAnim();

	}
}
