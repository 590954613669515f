/*
 * Uses the same click selection as the plain gem but has no hover handler. Instead, Update plays
 * gem_textureAnim1 whenever the bomb is not selected, and it ignores match3.M3Chaine.
 */
using UnityEngine;

[System.Serializable]
public class match3_gemBomb : MonoBehaviour {
	private int clickOn = 0;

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
			// Any press while gem_textureAnim2 is playing clears the selection and resets the
			// texture offset.
			if(clickOn == 1 && Input.GetMouseButtonDown(0))
				if(animation.IsPlaying("gem_textureAnim2")) {
					clickOn = 0;
					animation.Stop();
					renderer.material.mainTextureOffset = new Vector2(0, 0.857f);
				}

			if(clickOn == 1)
				animation.Play("gem_textureAnim2");
			else if(clickOn == 0)
				animation.Play("gem_textureAnim1");
		}
	}
}
