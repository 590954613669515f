/*
 * Selects a gem on click when the static match3 flags allow it and plays its texture animations. A
 * later mouse press clears the selection, and none of this runs while gem_FadeIn is playing.
 */
using UnityEngine;

[System.Serializable]
public class match3_gem : MonoBehaviour {
	/// <summary>
	/// 1 while the gem is selected, 0 otherwise.
	/// </summary>
	private int clickOn = 0;

	public virtual void OnMouseOver() {
		if(!animation.IsPlaying("gem_FadeIn"))
			if(clickOn == 0)
				animation.Play("gem_textureAnim1");
	}

	public virtual void  OnMouseDown() {
		if(!match3.endLevel && !match3.darkScreenLock && !match3.noMoreMoves) {
			match3.gemActive = true;
			music_sounds_match3.numSoundM3 = 13;
			clickOn = 1;
		}
	}

	public virtual void  OnMouseUp() {
		match3.gemActive = false;
	}

	public virtual void Update () {
		if(!animation.IsPlaying("gem_FadeIn")) {
			// GetMouseButtonDown is global, so a press anywhere clears the selection. Because
			// gem_textureAnim2 must already be playing, the press that selected the gem does not
			// also clear it.
			if(clickOn == 1 && Input.GetMouseButtonDown(0))
				if(animation.IsPlaying("gem_textureAnim2")) {
					clickOn = 0;
					animation.Stop();
					renderer.material.mainTextureOffset = new Vector2(0, 0.857f);
				}

			// The selected animation is only started while match3.M3Chaine is false.
			if(clickOn == 1 && !match3.M3Chaine)
				animation.Play("gem_textureAnim2");
		}
	}
}
