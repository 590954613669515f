/*
 * Help button that opens the how-to-play window on click; its Update also triggers tutorial
 * windows on certain levels by setting match3.darkScreenLock together with
 * m3_window_Exit.wExitMatch3 or h_studying.study. instruction belongs to the instance, so the
 * level 0, 3 and 4 prompts return on each load. instruction2 is read from and written to element 1
 * of saveGame.PlayerOptions[30], so the level 7 and 14 prompts persist in the player options.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class m3_button_question : MonoBehaviour
{
	private int instruction;
	private int instruction2;
	private float howPlayTime;
	private float exitWindowTime;
	private float brightModeTime;
	
	public m3_button_question()
	{
		
	}
	
	public virtual void Start()
	{
		// GetSlice with index 1 reads element 1 of PlayerOptions[30] and unboxes it as an int, so
		// that element must hold an Int32.
		instruction2 = RuntimeServices.UnboxInt32(RuntimeServices.GetSlice(saveGame.PlayerOptions[30], string.Empty, new object[]{1}));
	}
	
	public virtual void OnMouseEnter()
	{
		if (!match3.endLevel && !match3.darkScreenLock && !match3.noMoreMoves)
		{
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/match3_question_active");
			music_sounds_match3.numSoundM3 = 1;
		}
	}
	
	public virtual void OnMouseExit()
	{
		if (!match3.endLevel && !match3.darkScreenLock && !match3.noMoreMoves)
		{
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/match3_question");
		}
	}
	
	public virtual void OnMouseDown()
	{
		if (!match3.endLevel && !match3.darkScreenLock && !match3.noMoreMoves)
		{
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/match3_question_pressed");
			music_sounds_match3.numSoundM3 = 2;
		}
	}
	
	public virtual void OnMouseUpAsButton()
	{
		if (!match3.endLevel && !match3.darkScreenLock && !match3.noMoreMoves)
		{
			m3_window_howPlay.howPlayHint = true;
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/match3_question");
		}
	}
	
	public virtual void Update()
	{
		if (m3_window_howPlay.howPlayHint)
		{
			howPlayTime += Time.deltaTime;
		}
		if (m3_window_Exit.wExitMatch3 != 0)
		{
			exitWindowTime += Time.deltaTime;
		}
		// Level 0 opens exit window 11 after 5 s, then the how-to-play window one second after
		// that window closes; exitWindowTime delays the second step by the time the first was open.
		if (levels.Level == 0 && !(Time.timeSinceLevelLoad <= 5) && instruction == 0)
		{
			m3_window_Exit.wExitMatch3 = 11;
			match3.darkScreenLock = true;
			instruction = 1;
		}
		else if (levels.Level == 0 && !(Time.timeSinceLevelLoad <= 6 + exitWindowTime) && window_options.optionsHints == 1 && instruction == 1)
		{
			if (m3_window_Exit.wExitMatch3 == 0)
			{
				m3_window_howPlay.howPlayHint = true;
				match3.darkScreenLock = true;
				instruction = 2;
			}
		}
		if (levels.Level == 3 && window_options.optionsHints == 1 && instruction == 0)
		{
			// brightModeTime grows only on frames where addModeBright is set, so the prompt needs
			// 2 s of that mode in total, not 2 s of level time.
			if (match3.addModeBright)
			{
				brightModeTime += Time.deltaTime;
			}
			if (!(brightModeTime <= 2))
			{
				h_studying.study = 18;
				match3.darkScreenLock = true;
				instruction = 1;
			}
		}
		// Waits for 5.5 s and for no other window to be holding darkScreenLock.
		if (levels.Level == 4 && !(Time.timeSinceLevelLoad <= 5.5f) && window_options.optionsHints == 1 && instruction == 0 && !match3.darkScreenLock)
		{
			h_studying.study = 17;
			match3.darkScreenLock = true;
			instruction = 1;
		}
		if (levels.Level == 7 && !(Time.timeSinceLevelLoad <= 5.5f) && window_options.optionsHints == 1 && instruction2 == 0)
		{
			// Writes 1 into the same element Start reads, then flags a save through mustSave.
			RuntimeServices.SetSlice(saveGame.PlayerOptions[30], string.Empty, new object[]{1, 1});
			h_studying.study = 15;
			match3.darkScreenLock = true;
			instruction2 = 1;
			saveGame.mustSave = 4;
		}
		// The test is != 2, so this prompt shows even if the level 7 one was never seen, and it
		// sets the stored value to 2.
		if (levels.Level == 14 && !(Time.timeSinceLevelLoad <= 5.5f) && window_options.optionsHints == 1 && instruction2 != 2)
		{
			RuntimeServices.SetSlice(saveGame.PlayerOptions[30], string.Empty, new object[]{1, 2});
			h_studying.study = 16;
			match3.darkScreenLock = true;
			instruction2 = 2;
			saveGame.mustSave = 4;
		}
	}
	
	public virtual void Main()
	{
		renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/match3_question");
	}
	
}
