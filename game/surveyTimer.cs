/*
 * Counts down a survey time kept in player option slot 32. Every five seconds the remaining time
 * is written back to that slot as whole seconds. When the time runs out outside the match-3 scene,
 * it requests a save, locks the shop and options menus, fades out and loads the survey scene two
 * seconds later.
 */
using System;
using System.Collections;
using UnityEngine;
using Array = UnityScript.Lang.Array;
[Serializable]
public class surveyTimer : MonoBehaviour
{
	[NonSerialized]
	public static float surveyTime;
	
	private string sceneName;
	
	private float maxTime;
	
	private float checkTime;
	
	public surveyTimer()
	{
		// The cap is 2700 seconds, which is 45 minutes; Start clamps any larger stored value to
		// it.
		this.maxTime = 2700;
	}
	
	public virtual void Start()
	{
		surveyTimer.surveyTime = Convert.ToSingle(((Array)saveGame.PlayerOptions[32])[1]);
		if (surveyTimer.surveyTime > this.maxTime)
		{
			surveyTimer.surveyTime = this.maxTime;
		}
		this.sceneName = Application.loadedLevelName;
	}
	
	public virtual IEnumerator timeEnd()
	{
		// Update starts this coroutine every frame, but it acts only while surveyTime is in the
		// range (-50, 0]. Setting -99 pushes the value out of that range, so the scene change runs
		// once.
		if (!(surveyTimer.surveyTime > 0))
		{
			if (!(surveyTimer.surveyTime <= -50))
			{
				if (this.sceneName != "match3_scene")
				{
					surveyTimer.surveyTime = -99;
					saveGame.mustSave = 4;
					h_darkScreen.sceneExit = true;
					music_sounds.soundFade = 2;
					h_menu_shop.menuShopLock = true;
					window_options.optionsLock = true;
					yield return new WaitForSeconds(2);
					Application.LoadLevel("survey_scene");
				}
			}
		}
	}
	
	public virtual void Update()
	{
		// Time is taken off in steps of at least five seconds. For example, with checkTime 0 and
		// surveyTime 100, at 5.02 s the value becomes 94.98 and 94 is stored. At -10 or below,
		// including the -99 marker, counting stops.
		if (!(Time.timeSinceLevelLoad - this.checkTime < 5))
		{
			if (!(surveyTimer.surveyTime <= -10)) {
				surveyTimer.surveyTime -= (Time.timeSinceLevelLoad - this.checkTime);
				int num = (int)surveyTimer.surveyTime;
				((Array)saveGame.PlayerOptions[32])[1] = num;
				this.checkTime = Time.timeSinceLevelLoad;
			}
		}

		this.StartCoroutine(this.timeEnd());
	}
	
	public virtual void Main()
	{
	}
}
