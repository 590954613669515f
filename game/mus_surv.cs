/*
 * Plays a click effect on request and fades a music track in at scene start, scaled by the saved
 * sound and music settings. Start loads the settings, starts the music silent and posts fade
 * request 1 through music_sounds.soundFade. Update plays the click when soundClick is 1 and calls
 * sFade every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class mus_surv : MonoBehaviour
{
    private Transform clickHere;
    private Transform music;

    [NonSerialized]
    public static int soundClick = 0;

    private float fadeTime;
    private bool fadeMode = false;
    private Vector2 fadeAmpl = Vector2.zero;


    public void Start()
    {
        // Element 1 of options entries 1 and 2 holds the music and sound settings, and both are
        // read here before any volume is computed.
        window_options.optionsMusic = Convert.ToInt32(((UnityScript.Lang.Array)saveGame.optionsList[1])[1]);
        window_options.optionsSound = Convert.ToInt32(((UnityScript.Lang.Array)saveGame.optionsList[2])[1]);

        clickHere = transform.Find("clickHere");
        music = transform.Find("music");

        music_sounds.soundFade = 1;
        clickHere.audio.volume = 0f;
        music.audio.volume = 0f;
        music.audio.Play();
    }

    /// <summary>
    /// option chooses the setting: 1 scales by optionsSound, 2 by optionsMusic. Any other value
    /// stops the source and plays nothing. The settings run 0 to 100, so 50 with volumeScale = 1
    /// gives a volume of 0.5.
    /// </summary>
    public void SoundPlay(Transform source, float volumeScale, int option)
    {
        source.audio.Stop();

        if (option == 1)
        {
            source.audio.volume = window_options.optionsSound * 0.01f * volumeScale;
            if (window_options.optionsSound > 0)
                source.audio.Play();
        }
        else
            if (option == 2)
        {
            source.audio.volume = window_options.optionsMusic * 0.01f * volumeScale;
            if (window_options.optionsMusic > 0)
                source.audio.Play();
        }
    }

    public void sFade()
    {
        // Any positive request restarts the ramp, but only 1 (in) and 2 (out) set its direction.
        // Clearing the shared flag lets just the first sFade to run take it.
        if (music_sounds.soundFade > 0)
        {
            if (music_sounds.soundFade == 1)
            {
                fadeAmpl.x = 0;
                fadeAmpl.y = 1;
            }
            else
                if (music_sounds.soundFade == 2)
            {
                fadeAmpl.x = 1;
                fadeAmpl.y = 0;
            }

            fadeTime = 0;
            fadeMode = true;
            music_sounds.soundFade = 0;
        }

        fadeTime += Time.deltaTime;

        if (fadeMode)
        {
            // Lerp clamps once 0.75 * fadeTime reaches 1, at about 1.33 s. Fading in at 0.5 s
            // gives alpha 0.375, so a music setting of 80 gives volume 0.3.
            float alpha = Mathf.Lerp(fadeAmpl.x, fadeAmpl.y, 0.75f * fadeTime);

            music.audio.volume = window_options.optionsMusic * 0.01f * alpha;
        }

        if (fadeTime > 2)
            fadeMode = false;
    }

    public void Update()
    {
        if (soundClick == 1)
        {
            SoundPlay(clickHere, 1, 1);
            soundClick = 0;
        }
        sFade();
    }
}
