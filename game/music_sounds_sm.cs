// declaring a class, to allow the definition of variables for the inspector.
[System.Serializable]
[UnityEngine.RequireComponent(typeof(UnityEngine.AudioSource))]
public class music_sounds_sm : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Update picks a clip by the number written to numSoundSM, so audio1 answers request 1;
    /// audio12, audio13 and audio15 are not requested there but started once by Start on the
    /// ambience sources.
    /// </summary>
    public UnityEngine.AudioClip audio1;
    public UnityEngine.AudioClip audio2;
    public UnityEngine.AudioClip audio3;
    public UnityEngine.AudioClip audio4;
    public UnityEngine.AudioClip audio5;
    public UnityEngine.AudioClip audio6;
    public UnityEngine.AudioClip audio7;
    public UnityEngine.AudioClip audio8;
    public UnityEngine.AudioClip audio9;
    public UnityEngine.AudioClip audio10;
    public UnityEngine.AudioClip audio11;
    public UnityEngine.AudioClip audio12;
    public UnityEngine.AudioClip audio13;
    public UnityEngine.AudioClip audio14;
    public UnityEngine.AudioClip audio15;
    public UnityEngine.AudioClip audio16;
    public UnityEngine.AudioClip Maudio1;
    /// <summary>
    /// Request slot shared with other scripts: a caller writes a sound number and the next Update
    /// plays it and writes 0 back. A second write before that Update replaces the first, so at most
    /// one request is served per frame.
    /// </summary>
    [System.NonSerialized]
    public static int numSoundSM = 0;
    /// <summary>
    /// Fade factor from 0 to 1, set by sFade and multiplied into every ambience and music volume in
    /// Update; it starts at 0, so these stay silent until the first fade-in advances.
    /// </summary>
    private float soundVolume;
    /// <summary>
    /// Child transforms found by name in Start; each must exist and carry an AudioSource, since
    /// every later use goes through its audio component.
    /// </summary>
    private UnityEngine.Transform buttons;
    private UnityEngine.Transform windows;
    private UnityEngine.Transform music;
    private UnityEngine.Transform other;
    private UnityEngine.Transform env1_cricket;
    private UnityEngine.Transform env2_wind;
    private UnityEngine.Transform env3_birds;
    
    /// <summary>
    /// fadeAmpl holds the start volume in x and the end volume in y.
    /// </summary>
    private float fadeTime = 0;
    private bool fadeMode = false;
    private UnityEngine.Vector2 fadeAmpl;
    
	public virtual void Start() {
		buttons = this.transform.Find("buttons");
		windows = this.transform.Find("windows");
		music = this.transform.Find("music");
		other = this.transform.Find("other");
		env1_cricket = this.transform.Find("env1_cricket");
		env2_wind = this.transform.Find("env2_wind");
		env3_birds = this.transform.Find("env3_birds");
		// Asks sFade for a fade-in from 0 to 1 on the next Update; clearing numSoundSM drops any
		// request written before Start.
		music_sounds.soundFade = 1;
		music_sounds_sm.numSoundSM = 0;
		// Scale 0 starts ambience and music playing but silent when their option is above 0;
		// Update then overrides that volume every frame.
		SoundPlay(env1_cricket, audio12, 0, 1);
		SoundPlay(env2_wind, audio13, 0, 1);
		SoundPlay(env3_birds, audio15, 0, 1);
		SoundPlay(music, Maudio1, 0, 2);
	}
    
	/// <summary>
	/// option selects the volume setting: 1 uses optionsSound, 2 uses optionsMusic, any other value
	/// leaves the volume unchanged and never plays. The clip is stopped and swapped in every case.
	/// volumeScale scales the 0-100 option to 0-1, so optionsSound 80 with volumeScale = 0.3 gives
	/// 0.24.
	/// </summary>
	public virtual void SoundPlay(UnityEngine.Transform source, UnityEngine.AudioClip clip, float volumeScale, int option) {
        source.audio.Stop();
        source.audio.clip = clip;
		if (option == 1) {
			source.audio.volume = window_options.optionsSound * 0.01f * volumeScale;
			if (window_options.optionsSound > 0) {
				source.audio.Play();
			}
		}
		else if (option == 2) {
			source.audio.volume = window_options.optionsMusic * 0.01f * volumeScale;
			if (window_options.optionsMusic > 0) {
				source.audio.Play();
			}
		}
    }
    
    public virtual void sFade() {
		// soundFade is a shared request: 1 fades 0 to 1, 2 fades 1 to 0, and any other positive
		// value restarts the timer with the previous endpoints. It is written back to 0 so each
		// request starts only once.
		if (music_sounds.soundFade > 0) {
			if (music_sounds.soundFade == 1) {
				this.fadeAmpl.x = 0;
				this.fadeAmpl.y = 1;
			}
			else {
				if (music_sounds.soundFade == 2) {
					this.fadeAmpl.x = 1;
					this.fadeAmpl.y = 0;
				}
			}
			this.fadeTime = 0;
			this.fadeMode = true;
			music_sounds.soundFade = 0;
		}
		this.fadeTime += UnityEngine.Time.deltaTime;
		if (this.fadeMode) {
			// Lerp clamps its factor to 1, so at rate 0.75 the fade ends at about 1.33 s; at
			// fadeTime 0.8 a fade-in gives 0.6.
			this.soundVolume = UnityEngine.Mathf.Lerp(this.fadeAmpl.x, this.fadeAmpl.y, 0.75f * this.fadeTime);
		}
		// After 2 s soundVolume holds its last value.
		if (this.fadeTime > 2) {
			this.fadeMode = false;
		}
    }
    
    public virtual void Update() {
        this.sFade();
		// Fixed mix weights per ambience source; with optionsSound 80 and soundVolume 0.5 the wind
		// gets 0.5 * 80 * 0.01 * 0.5 = 0.2.
		env1_cricket.audio.volume = 0.1f * window_options.optionsSound * 0.01f * soundVolume;
		env2_wind.audio.volume = 0.5f * window_options.optionsSound * 0.01f * soundVolume;
		env3_birds.audio.volume = 0.2f * window_options.optionsSound * 0.01f * soundVolume;
		music.audio.volume = window_options.optionsMusic * 0.01f * soundVolume;
		// The one-shot sources (buttons, windows, other) are not rescaled each frame, so they keep
		// the volume SoundPlay gave them and ignore soundVolume.
		if (music_sounds_sm.numSoundSM == 1) {
			this.SoundPlay(buttons, this.audio1, 1, 1);
			music_sounds_sm.numSoundSM = 0;
		}
		else {
			if (music_sounds_sm.numSoundSM == 2) {
				this.SoundPlay(buttons, this.audio2, 1, 1);
				music_sounds_sm.numSoundSM = 0;
			}
			else {
				if (music_sounds_sm.numSoundSM == 3) {
					this.SoundPlay(buttons, this.audio3, 1, 1);
					music_sounds_sm.numSoundSM = 0;
				}
				else {
					if (music_sounds_sm.numSoundSM == 4) {
						this.SoundPlay(other, this.audio4, 0.3f, 1);
						music_sounds_sm.numSoundSM = 0;
					}
					else {
						if (music_sounds_sm.numSoundSM == 5) {
							this.SoundPlay(windows, this.audio5, 1, 1);
							music_sounds_sm.numSoundSM = 0;
						}
						else {
							if (music_sounds_sm.numSoundSM == 6) {
								this.SoundPlay(windows, this.audio6, 1, 1);
								music_sounds_sm.numSoundSM = 0;
							}
							else {
								if (music_sounds_sm.numSoundSM == 7) {
									this.SoundPlay(windows, this.audio7, 1, 1);
									music_sounds_sm.numSoundSM = 0;
								}
								else {
									if (music_sounds_sm.numSoundSM == 8) {
										this.SoundPlay(windows, this.audio8, 1, 1);
										music_sounds_sm.numSoundSM = 0;
									}
									else {
										if (music_sounds_sm.numSoundSM == 9) {
											this.SoundPlay(windows, this.audio9, 1, 1);
											music_sounds_sm.numSoundSM = 0;
										}
										else {
											if (music_sounds_sm.numSoundSM == 10) {
												this.SoundPlay(windows, this.audio10, 1, 1);
												music_sounds_sm.numSoundSM = 0;
											}
											else {
												if (music_sounds_sm.numSoundSM == 11) {
													this.SoundPlay(windows, this.audio11, 0.7f, 1);
													music_sounds_sm.numSoundSM = 0;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// 14 and 16 are checked after the chain and served the same way; values with no branch,
		// such as 12, are left in numSoundSM.
		if (music_sounds_sm.numSoundSM == 14) {
			this.SoundPlay(buttons, this.audio14, 1, 1);
			music_sounds_sm.numSoundSM = 0;
		}
		if (music_sounds_sm.numSoundSM == 16) {
			this.SoundPlay(buttons, this.audio16, 0.6f, 1);
			music_sounds_sm.numSoundSM = 0;
		}
    }
}
