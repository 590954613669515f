/*
 * Other scripts post codes in the static numSoundF and numSoundF1, and Update plays the matching
 * clip on a child AudioSource and clears the code, following the same request pattern as
 * music_sounds. Start begins the cricket, wind, birds and music loops at volume 0 and posts fade
 * code 1 through music_sounds.soundFade. sFade turns that code into a two-second ramp over those
 * sources and both water sources.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
[Serializable]
public class music_sounds_fount : MonoBehaviour
{
    public AudioClip audio1;
    public AudioClip audio2;
    public AudioClip audio3;
    public AudioClip audio4;
    public AudioClip audio5;
    public AudioClip audio6;
    public AudioClip audio7;
    public AudioClip audio8;
    public AudioClip audio9;
    public AudioClip audio10;
    public AudioClip audio11;
    public AudioClip audio12;

    [NonSerialized]
    public static int numSoundF = 0;
    /// <summary>
    /// Second channel, used only for code 12, so that code can arrive in the same frame as a
    /// numSoundF request.
    /// </summary>
    [NonSerialized]
    public static int numSoundF1 = 0;

    private Transform buttons;
    private Transform windows;
    private Transform music;

    private Transform cricket;
    private Transform water;
    private Transform water2;
    private Transform wind;
    private Transform birds;
    private Transform env1;
    private Transform other;

    private float fadeTime;
    private bool fadeMode = false;
    private Vector2 fadeAmpl = Vector2.zero;

    public void Start()
    {
        buttons = transform.Find("buttons");
        windows = transform.Find("windows");
        music = transform.Find("music");
        cricket = transform.Find("cricket");
        water = transform.Find("water");
        water2 = transform.Find("water2");
        wind = transform.Find("wind");
        birds = transform.Find("birds");
        env1 = transform.Find("env1");
        other = transform.Find("other");

        music_sounds.soundFade = 1;

        // This SoundPlay skips Play when the setting is 0. If a setting is 0 when the scene
        // begins, these loops are not started at all, and raising the setting later does not start
        // them here.
        SoundPlay(cricket, audio5, 0, 1);
        SoundPlay(wind, audio7, 0, 1);
        SoundPlay(birds, audio11, 0, 1);
        SoundPlay(music, audio9, 0, 2);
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
        // Only codes 1 and 2 set a direction. Any positive code, including 3 and 4, restarts this
        // ramp, and clearing it means only the first sFade to run sees it.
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
            float alpha = Mathf.Lerp(fadeAmpl.x, fadeAmpl.y, 0.75f * fadeTime);
            // Fixed weights per ambient source: with sound setting 100 at full alpha, cricket
            // reaches 0.15 and birds 0.2. While the ramp lasts, these writes replace whatever
            // scale SoundPlay used.
            cricket.audio.volume = 0.15f * window_options.optionsSound * 0.01f * alpha;
            water.audio.volume = 0.7f * window_options.optionsSound * 0.01f * alpha;
            water2.audio.volume = 0.7f * window_options.optionsSound * 0.01f * alpha;
            wind.audio.volume = 0.5f * window_options.optionsSound * 0.01f * alpha;
            birds.audio.volume = 0.2f * window_options.optionsSound * 0.01f * alpha;
            music.audio.volume = window_options.optionsMusic * 0.01f * alpha;
        }

        if (fadeTime > 2)
            fadeMode = false;

    }

    public void Update()
    {
        sFade();

        // Codes with no branch here, such as 5, 9 and 11, are never cleared.
        if (numSoundF == 1)
        {
            SoundPlay(buttons, audio1, 1, 1);
            numSoundF = 0;

        }
        else
            if (numSoundF == 2)
        {
            SoundPlay(buttons, audio2, 1, 1);
            numSoundF = 0;

        }
        else
            if (numSoundF == 3)
        {
            SoundPlay(windows, audio3, 1, 1);
            numSoundF = 0;

        }
        else
            if (numSoundF == 4)
        {
            SoundPlay(windows, audio4, 1, 1);
            numSoundF = 0;

        }
        else
            if (numSoundF == 6)
        {
            SoundPlay(water, audio6, 0.7f, 1);
            numSoundF = 0;

        }
        else
            if (numSoundF == 7)
        {
            // Restarts the wind clip at 0.1 of the sound setting, below the 0.5 weight the fade
            // gives it.
            SoundPlay(wind, audio7, 0.1f, 1);
            numSoundF = 0;

        }
        else
            if (numSoundF == 8)
        {
            SoundPlay(other, audio8, 1, 1);
            numSoundF = 0;

        }
        else
            if (numSoundF == 10)
        {
            SoundPlay(windows, audio10, 1, 1);
            numSoundF = 0;

        }

        if (numSoundF1 == 12)
        {
            SoundPlay(water2, audio12, 0.7f, 1);
            numSoundF1 = 0;
        }
    }
}
