/*
 * Handles a click on one hidden object. When the hidden-object mode is at 2 and study is not 100,
 * the click starts FX. FX plays a sound, lowers the shared count of remaining objects, brightens
 * and animates the object, spawns an effect, and after 1.5 s moves the object to y 999. clickLock
 * lets the count and effects run once per object, but every click still starts the delayed move.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(AudioSource))]
public class gameMode_hidden_obj : MonoBehaviour
{
	public virtual System.Collections.IEnumerator FX()
	{
		if (!clickLock)
		{
			SoundPlay(audio1, 1);
			gameMode_hidden.objCount--;
			var position = transform.position;
			position.z = 300;
			transform.position = position;
			renderer.material.SetVector("_Color", new Vector4(1.8f, 1.8f, 1.8f, 1));
			// A scale below 90 plays select1 and a scale above 90 plays select2; a scale of
			// exactly 90 plays neither.
			if (!(transform.localScale.x >= 90))
			{
				animation.Play("hiddenObj_select1");
			}
			else if (!(transform.localScale.x <= 90))
			{
				animation.Play("hiddenObj_select2");
			}
			UnityEngine.GameObject fx = Resources.Load("house_location/hintFX_unHide") as GameObject;
			Instantiate(fx, new Vector3(transform.position.x, transform.position.y, 250), Quaternion.Euler(0, 0, 0));
			clickLock = true;
		}
		yield return new WaitForSeconds(1.5f);
		var offScreenPosition = transform.position;
		offScreenPosition.y = 999;
		transform.position = offScreenPosition;
	}
	
	public virtual void OnMouseDown()
	{
		if (gameMode_hidden.gameModeHidden == 2 && h_studying.study != 100)
		{
			StartCoroutine_Auto(FX());
		}
	}
	
	public virtual void SoundPlay(AudioClip clip, float volumeScale)
	{
		audio.clip = clip;
		// The options value is treated as a percent, so 50 with scale 1 gives volume 0.5; at 0 the
		// clip is set but never played.
		audio.volume = ((window_options.optionsSound * 0.01f) * volumeScale);
		if (window_options.optionsSound > 0)
		{
			audio.Play();
		}
	}
	
	public virtual void Main()
	{
	}
	
	public AudioClip audio1;
	private bool clickLock;
}
