/*
 * Other scripts post numeric requests in the static fields numSound, numSound2 and soundFade, and
 * Update plays the matching clip on one of several child AudioSources, then clears the request.
 * sFade runs first each frame and turns a soundFade code into a volume ramp, either over all
 * ambient loops and the music or over the music alone. numSound2 200 starts a second music track
 * on music2, and 201 fades it out, then hands back to the main music with fade code 3. Two ambient
 * loops start and stop as entries 10 and 12 of menu_element_globals.buyElements become positive or
 * return to zero.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
[Serializable]
public class music_sounds : MonoBehaviour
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
    public AudioClip audio13;
    public AudioClip audio14;
    public AudioClip audio15;
    public AudioClip audio16;
    public AudioClip audio17;
    public AudioClip audio18;
    public AudioClip audio19;
    public AudioClip audio20;
    public AudioClip audio21;
    public AudioClip audio22;
    public AudioClip audio23;
    public AudioClip audio24;
    public AudioClip audio25;
    public AudioClip audio26;
    public AudioClip audio27;

    public AudioClip Maudio1;
    public AudioClip Maudio2;

    /// <summary>
    /// One-shot request code, read and cleared by Update. A code with no branch there stays set.
    /// </summary>
    [NonSerialized]
    public static int numSound = 0;
    /// <summary>
    /// Separate channel, so a request here can arrive in the same frame as one in numSound.
    /// </summary>
    [NonSerialized]
    public static int numSound2 = 0;
    /// <summary>
    /// Fade request read by sFade: 1 and 2 fade all ambience and the music in or out, while 3 and 4
    /// fade only the music. The other sound classes also read and clear this field.
    /// </summary>
    [NonSerialized]
    public static int soundFade = 0;

    /// <summary>
    /// Latch for the env2_mech loop, so the purchase check in Update starts it once rather than
    /// every frame. numSounde2 does the same for env3_water.
    /// </summary>
    private int numSounde = 0;
    private int numSounde2 = 0;
    private float soundVolume;


    private Transform buttons;
    private Transform windows;
    private Transform music;
    private Transform music2;
    private Transform other;

    private Transform env1_cricket;
    private Transform env2_mech;
    private Transform env3_water;
    private Transform crystals;

    private float fadeTime;
    private int fadeMode = 0;
    private Vector2 fadeAmpl = Vector2.zero;

    public void Start()
    {
        buttons = transform.Find("buttons");
        windows = transform.Find("windows");
        music = transform.Find("music");
        music2 = transform.Find("music2");
        other = transform.Find("other");

        env1_cricket = transform.Find("env1_cricket");
        env2_mech = transform.Find("env2_mech");
        env3_water = transform.Find("env3_water");
        crystals = transform.Find("crystals");

        // Statics outlive instances, so stale requests are cleared here. Fade code 1 then raises
        // the cricket loop and the music, which are started below at volume 0.
        soundFade = 1;
        numSound = 0;
        numSound2 = 0;

        SoundPlay(env1_cricket, audio23, 0, 1);
        SoundPlay(music, Maudio1, 0, 2);
    }

    /// <summary>
    /// This overload always calls Play, even when the setting is 0, because the volume carries the
    /// muting. An option other than 1 or 2 keeps the previous volume.
    /// </summary>
    public void SoundPlay(Transform source, AudioClip clip, float volumeScale, int option)
    {
        // Stopping first and swapping the clip means each child source holds one clip at a time,
        // so a new request on buttons, windows or other cuts the previous sound short.
        source.audio.Stop();
        source.audio.clip = clip;

        if (option == 1)
            source.audio.volume = window_options.optionsSound * 0.01f * volumeScale;
        else
            if (option == 2)
            source.audio.volume = window_options.optionsMusic * 0.01f * volumeScale;

        source.audio.Play();
    }

    public void sFade()
    {
        // A positive code other than 1 to 4 only restarts the timer, keeping the previous
        // direction and mode.
        if (soundFade > 0)
        {
            if (soundFade == 1)
            {
                fadeAmpl.x = 0;
                fadeAmpl.y = 1;
                fadeMode = 1;
            }
            else
                if (soundFade == 2)
            {
                fadeAmpl.x = 1;
                fadeAmpl.y = 0;
                fadeMode = 1;
            }
            else
                if (soundFade == 3)
            {
                fadeAmpl.x = 0;
                fadeAmpl.y = 1;
                fadeMode = 2;
            }
            else
                if (soundFade == 4)
            {
                fadeAmpl.x = 1;
                fadeAmpl.y = 0;
                fadeMode = 2;
            }

            fadeTime = 0;
            soundFade = 0;
        }

        fadeTime += Time.deltaTime;

        if (fadeMode == 1)
        {
            // At the mode 1 rate, 0.75 * fadeTime clamps at about 1.33 s. With sound setting 50 at
            // full factor, cricket gets 0.05, mech 0.3 and water 0.5.
            soundVolume = Mathf.Lerp(fadeAmpl.x, fadeAmpl.y, 0.75f * fadeTime);
            // These fixed weights overwrite the volume SoundPlay set. While mode 1 runs,
            // env3_water follows weight 1 rather than the 0.35 scale it is started with in Update.
            env1_cricket.audio.volume = 0.1f * window_options.optionsSound * 0.01f * soundVolume;
            env2_mech.audio.volume = 0.6f * window_options.optionsSound * 0.01f * soundVolume;
            env3_water.audio.volume = window_options.optionsSound * 0.01f * soundVolume;
            music.audio.volume = window_options.optionsMusic * 0.01f * soundVolume;
        }
        else
            if (fadeMode == 2)
        {
            // Mode 2 ramps more slowly: 0.4 * fadeTime reaches 1 at 2.5 s, and the mode ends after
            // 3.5 s.
            soundVolume = Mathf.Lerp(fadeAmpl.x, fadeAmpl.y, 0.4f * fadeTime);

            music.audio.volume = window_options.optionsMusic * 0.01f * soundVolume;
        }

        if (fadeTime > 2 && fadeMode == 1)
            fadeMode = 0;
        else
            if (fadeTime > 3.5f && fadeMode == 2)
            fadeMode = 0;


    }

    public void Update()
    {
        // Fading runs before the requests, so a fade code posted further down (code 201 sets 3)
        // starts on the next frame.
        sFade();

        if (numSound == 1)
        {
            SoundPlay(buttons, audio1, 1, 1);
            numSound = 0;

        }
        else
            if (numSound == 2)
        {
            SoundPlay(buttons, audio2, 1, 1);
            numSound = 0;

        }
        else
            if (numSound == 3)
        {
            SoundPlay(buttons, audio3, 1, 1);
            numSound = 0;

        }
        else
            if (numSound == 4)
        {
            // A scale below 1 makes an effect quieter than the setting. For example, 0.3 at sound
            // setting 80 gives volume 0.24.
            SoundPlay(other, audio4, 0.3f, 1);
            numSound = 0;

        }
        else
            if (numSound == 5)
        {
            SoundPlay(windows, audio5, 1, 1);
            numSound = 0;

        }
        else
            if (numSound == 6)
        {
            SoundPlay(windows, audio6, 1, 1);
            numSound = 0;

        }
        else
            if (numSound == 7)
        {
            SoundPlay(windows, audio7, 1, 1);
            numSound = 0;

        }
        else
            if (numSound == 8)
        {
            SoundPlay(windows, audio8, 1, 1);
            numSound = 0;

        }
        else
            if (numSound == 9)
        {
            SoundPlay(windows, audio9, 1, 1);
            numSound = 0;

        }
        else
            if (numSound == 10)
        {
            SoundPlay(windows, audio10, 1, 1);
            numSound = 0;

        }
        else
            if (numSound == 11)
        {
            SoundPlay(windows, audio11, 0.7f, 1);
            numSound = 0;

        }
        else
            if (numSound == 12)
        {
            SoundPlay(windows, audio12, 1, 1);
            numSound = 0;

        }
        else
            if (numSound == 13)
        {
            SoundPlay(windows, audio13, 1, 1);
            numSound = 0;

        }
        else
            if (numSound == 14)
        {

            SoundPlay(other, audio14, 1, 1);
            numSound = 0;

        }
        else
            if (numSound == 15)
        {
            SoundPlay(windows, audio15, 1, 1);
            numSound = 0;

        }

        else
            if (numSound == 16)
        {
            SoundPlay(windows, audio16, 1, 1);
            numSound = 0;

        }
        else
            if (numSound == 17)
        {
            SoundPlay(buttons, audio17, 1, 1);
            numSound = 0;

        }
        else
            if (numSound == 18)
        {
            SoundPlay(other, audio18, 1, 1);
            numSound = 0;
        }           
        else
            if (numSound == 20)
        {
            SoundPlay(other, audio20, 1, 1);
            numSound = 0;
        }
        else
            if (numSound == 21)
        {
            SoundPlay(crystals, audio21, 1, 1);
            numSound = 0;
        }
        else
            if (numSound == 25)
        {
            SoundPlay(buttons, audio25, 1, 1);
            numSound = 0;
        }
        else
            if (numSound == 26)
        {
            SoundPlay(buttons, audio26, 1, 1);
            numSound = 0;
        }
        else
            if (numSound == 27)
        {
            SoundPlay(crystals, audio27, 1, 1);
            numSound = 0;
        }

        if (numSound2 == 19)
        {
            SoundPlay(windows, audio19, 1, 1);
            numSound2 = 0;
        }
        else
            if (numSound2 == 200)
        {
            // Second music track at the full music setting. It keeps playing until request 201
            // fades it out.
            SoundPlay(music2, Maudio2, 1, 2);
            numSound2 = 0;
        }
        else
            if (numSound2 == 201)
        {

            // Lowers music2 by 0.5 per second, so from volume 1 it takes about 2 s. Code 201 stays
            // set across frames until the volume reaches 0.
            music2.audio.volume = music2.audio.volume - Time.deltaTime * 0.5f;
            if (music2.audio.volume <= 0)
            {
                numSound2 = 0;
                music2.audio.Stop();
                // Fade code 3 then raises the main music from 0 over the slower mode 2 ramp.
                soundFade = 3;
            }
        }

        // Entry 10 above 0 starts the mech loop once, and the loop stops only when the entry is
        // exactly 0 again. A negative value changes nothing.
        if (Convert.ToDouble(menu_element_globals.buyElements[10]) > 0 && numSounde == 0)
        {
            SoundPlay(env2_mech, audio22, 0.6f, 1);
            numSounde = 1;
        }
        else
            if (Convert.ToDouble(menu_element_globals.buyElements[10]) == 0 && numSounde != 0)
        {
            env2_mech.audio.Stop();
            numSounde = 0;
        }

        if (Convert.ToDouble(menu_element_globals.buyElements[12]) > 0 && numSounde2 == 0)
        {
            // Same latch pattern for entry 12 and the water loop, at 0.35 of the sound setting.
            SoundPlay(env3_water, audio24, 0.35f, 1);
            numSounde2 = 1;
        }
        else
            if (Convert.ToDouble(menu_element_globals.buyElements[12]) == 0 && numSounde2 != 0)
        {
            env3_water.audio.Stop();
            numSounde2 = 0;
        }

    }
}
