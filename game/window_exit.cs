/*
 * Runs an exit-confirmation window. When the static flag is raised, it plays the opening
 * animations. Each frame it hit-tests the cursor against fixed boxes around OK and Cancel, swaps
 * their textures and requests sounds through music_sounds_sm.numSoundSM. A press arms the click
 * state; releasing over OK quits, while releasing over Cancel clears window_options.optionsLock
 * and plays the closing animations.
 */
using UnityEngine;

public class window_exit : MonoBehaviour
{
	/// <summary>
	/// Raised by other code; Update consumes and resets it, so each request plays the opening
	/// animation once.
	/// </summary>
	static public bool wExit;
	
	private Ray ray1;
	
	private Transform OK;
	private Transform Cancel;
	private Transform darkBack;

	/// <summary>
	/// True from a press on either button until the next mouse release; while set, hover textures
	/// and hover sounds stop updating.
	/// </summary>
	private bool click;
	/// <summary>
	/// Records which button last gave a hover sound (1 OK, 2 Cancel, 0 none), so the sound plays
	/// once per entry rather than every frame.
	/// </summary>
	private int soundOnce;
	
	void Start ()
	{
 		OK = transform.Find("OK");
 		Cancel = transform.Find("Cancel");
 		darkBack = transform.Find("darkBack");
 	}
	
	void Update()
	{

		// Only the ray origin's x and y are used, as the cursor point compared with button
		// positions.
		ray1 = Camera.main.ScreenPointToRay (Input.mousePosition);
		
		if (wExit)
		{
			animation.Play("wExit_1");
			darkBack.animation.Play("wExit_back_1");
			wExit = false;
			music_sounds_sm.numSoundSM = 5;

		}

		if (!click)
		{
			
			// The box is 86 by 50 units around the button centre. For OK at x=100, cursor x must
			// lie strictly between 57 and 143.
			if (ray1.origin.x > OK.position.x - 43 && ray1.origin.x < OK.position.x + 43 
			    && ray1.origin.y > OK.position.y - 25 && ray1.origin.y < OK.position.y + 25)
			{
				OK.renderer.material.mainTexture = (Texture) Resources.Load("windows_options/button_OK_active");
				if (soundOnce != 1)
				{
					music_sounds_sm.numSoundSM = 1;
					soundOnce = 1;
				}
			}
			
			else if (ray1.origin.x < OK.position.x - 43 || ray1.origin.x > OK.position.x + 43 
			    || ray1.origin.y < OK.position.y - 25 || ray1.origin.y > OK.position.y + 25)
			{
				OK.renderer.material.mainTexture = (Texture) Resources.Load("windows_options/button_OK");
				if (soundOnce == 1)
					soundOnce = 0;
			}
			
			if (ray1.origin.x > Cancel.position.x - 43 && ray1.origin.x < Cancel.position.x + 43 
			    && ray1.origin.y > Cancel.position.y - 25 && ray1.origin.y < Cancel.position.y + 25)
			{
				Cancel.renderer.material.mainTexture = (Texture) Resources.Load("windows_options/button_Cancel_active");
				if (soundOnce != 2)
				{
					music_sounds_sm.numSoundSM = 1;
					soundOnce = 2;
				}
			}
			
			else if (ray1.origin.x < Cancel.position.x - 43 || ray1.origin.x > Cancel.position.x + 43 
			         || ray1.origin.y < Cancel.position.y - 25 || ray1.origin.y > Cancel.position.y + 25)
			{
				Cancel.renderer.material.mainTexture = (Texture) Resources.Load("windows_options/button_Cancel");
				if (soundOnce == 2)
					soundOnce = 0;
			}
			
			// OK is tested first, so it wins if the two boxes overlap.
			if (Input.GetMouseButtonDown(0))
			{
				
				if (ray1.origin.x > OK.position.x - 43 && ray1.origin.x < OK.position.x + 43 
				&& ray1.origin.y > OK.position.y - 25 && ray1.origin.y < OK.position.y + 25)
				{
					OK.renderer.material.mainTexture = (Texture) Resources.Load("windows_options/button_OK_pressed");
					
					click = true;
					
					music_sounds_sm.numSoundSM = 2;
				}

				else if (ray1.origin.x > Cancel.position.x - 43 && ray1.origin.x < Cancel.position.x + 43 
				         && ray1.origin.y > Cancel.position.y - 25 && ray1.origin.y < Cancel.position.y + 25)
				{
					Cancel.renderer.material.mainTexture = (Texture) Resources.Load("windows_options/button_Cancel_pressed");
					
					click = true;
					
					music_sounds_sm.numSoundSM = 2;

				}
			}
		}

		// Release is handled even without a prior press, and click is reset on every release,
		// including one outside both buttons.
		if (Input.GetMouseButtonUp(0))
		{

			if (ray1.origin.x > OK.position.x - 43 && ray1.origin.x < OK.position.x + 43 
			    && ray1.origin.y > OK.position.y - 25 && ray1.origin.y < OK.position.y + 25)
			{
				OK.renderer.material.mainTexture = (Texture) Resources.Load("windows_options/button_OK");
				Application.Quit();
			}
			
			else if (ray1.origin.x > Cancel.position.x - 43 && ray1.origin.x < Cancel.position.x + 43 
			    && ray1.origin.y > Cancel.position.y - 25 && ray1.origin.y < Cancel.position.y + 25)
			{
				Cancel.renderer.material.mainTexture = (Texture) Resources.Load("windows_options/button_Cancel");
				
				window_options.optionsLock = false; 
				
				animation.Play("wExit_2");
				darkBack.animation.Play("wExit_back_2");
				
				music_sounds_sm.numSoundSM = 6;

			}
			
			click = false;
		}
	}
}
