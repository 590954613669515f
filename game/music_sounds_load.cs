/*
 * Starts a mechanical loop and music 4 s after the level loads, fades them in, and plays a click
 * on request. Start silences both sources and posts fade code 1. Update neither starts them nor
 * calls sFade until the delay has passed, so the ramp begins only then.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
[Serializable]
public class music_sounds_load : MonoBehaviour
{
    public AudioClip audio1;
    public AudioClip audio2;
    public AudioClip audio3;

    /// <summary>
    /// Click request flag: set to 1 elsewhere, then played and cleared by Update.
    /// </summary>
    [NonSerialized]
    public static int msLoad = 0;

    private Transform clickHere;
    private Transform mech;
    private Transform music;

    private float fadeTime;
    private bool fadeMode = false;
    private Vector2 fadeAmpl = Vector2.zero;

    /// <summary>
    /// Latch so the two sources are started once, on the first frame past 4 s.
    /// </summary>
    private int playOnce = 0;


    public void Start()
    {
        clickHere = transform.Find("clickHere");
        mech = transform.Find("mech");
        music = transform.Find("music");

        music_sounds.soundFade = 1;
        mech.audio.volume = 0f;
        music.audio.volume = 0f;
    }

    public void SoundPlay(Transform source, AudioClip clip, float volumeScale, int option)
    {
        source.audio.Stop();
        source.audio.clip = clip;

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
            // 0.75 * fadeTime reaches 1 at about 1.33 s, so at music setting 60 the music ends at
            // volume 0.6.
            float alpha = Mathf.Lerp(fadeAmpl.x, fadeAmpl.y, 0.75f * fadeTime);

            mech.audio.volume = window_options.optionsSound * 0.01f * alpha;
            music.audio.volume = window_options.optionsMusic * 0.01f * alpha;
        }

        if (fadeTime > 2)
            fadeMode = false;

    }

    public void Update()
    {
        if (Time.timeSinceLevelLoad > 4)
        {
            if (playOnce == 0)
            {
                // Played directly rather than through SoundPlay, so they use the clips already on
                // their sources and start even at setting 0.
                mech.audio.Play();
                music.audio.Play();
                playOnce = 1;
            }

            sFade();

            // Requests posted during the first 4 s stay set and play on the first frame after the
            // delay.
            if (msLoad == 1)
            {
                SoundPlay(clickHere, audio1, 1, 1);
                msLoad = 0;
            }
        }
    }
}
