/*
 * Back button for the match-3 screen that swaps its texture and requests sounds on hover and
 * press, and opens the exit window on release.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class m3_button_back : MonoBehaviour
{
	public m3_button_back()
	{
		
	}
	
	public virtual void OnMouseEnter()
	{
		// Every handler is ignored while the level has ended, a dark-screen window is open, or no
		// moves remain.
		if (!match3.endLevel && !match3.darkScreenLock && !match3.noMoreMoves)
		{
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/match3_back_active");
			music_sounds_match3.numSoundM3 = 1;
		}
	}
	
	public virtual void OnMouseExit()
	{
		if (!match3.endLevel && !match3.darkScreenLock && !match3.noMoreMoves)
		{
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/match3_back");
		}
	}
	
	public virtual void OnMouseDown()
	{
		if (!match3.endLevel && !match3.darkScreenLock && !match3.noMoreMoves)
		{
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/match3_back_pressed");
			music_sounds_match3.numSoundM3 = 2;
		}
	}
	
	public virtual void OnMouseUpAsButton()
	{
		if (!match3.endLevel && !match3.darkScreenLock && !match3.noMoreMoves)
		{
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/match3_back");
			// Setting darkScreenLock here also blocks this button's own handlers until other code
			// clears it.
			m3_window_Exit.wExitMatch3 = 1;
			match3.darkScreenLock = true;
		}
	}
	
	public virtual void Main()
	{
		renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/match3_back");
	}
	
}
