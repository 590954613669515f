// declaring a class, to allow the definition of variables for the inspector.
[System.Serializable]
[UnityEngine.RequireComponent(typeof(UnityEngine.AudioSource))]
public class music_sounds_story : UnityEngine.MonoBehaviour {
    /// <summary>
    /// Clip N answers request N for most numbers; audio9 is used only by request 7, and audio10 by
    /// request 6 and the random repeat in stormSound.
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
    public UnityEngine.AudioClip Maudio1;
    /// <summary>
    /// Request slot written by other scripts and cleared by Update after serving; handled values
    /// are 1 to 8 and 11 to 13.
    /// </summary>
    [System.NonSerialized]
    public static int numSoundStory = 0;
    /// <summary>
    /// Unlike the other scene script, the sources' volumes are written only while a fade runs, so
    /// afterwards they keep their last volume.
    /// </summary>
    private float soundVolume;
    private UnityEngine.Transform buttons;
    private UnityEngine.Transform music;
    private UnityEngine.Transform other;
    private UnityEngine.Transform env1_cricket;
    private UnityEngine.Transform env2_mech;
    private UnityEngine.Transform env3_water;
    private UnityEngine.Transform env4_wind;
    private UnityEngine.Transform env5_storm;
    private UnityEngine.Transform env5_storm2;
    private UnityEngine.Transform env5_storm3;
    private UnityEngine.Transform env5_storm4;
    private UnityEngine.Transform env6_wood;
    
    private float fadeTime = 0;
    private bool fadeMode = false;
    private UnityEngine.Vector2 fadeAmpl;
    /// <summary>
    /// Copy of the soundFade value that started the current fade, kept because soundFade itself is
    /// cleared at once.
    /// </summary>
    private int fadeRequest;
    /// <summary>
    /// State of the storm fade started by request 12, with sVolume as its factor.
    /// </summary>
    private bool stormFading = false;
    private float fadeStormTime = 0;
    private float sVolume;
    /// <summary>
    /// stormRND enables the random repeat of audio10. RNDonce makes rnd be drawn once per cycle:
    /// rnd.x is the extra delay and rnd.y the volume scale.
    /// </summary>
    private bool stormRND = false;
    private float stormRNDtime = 0;
    private bool RNDonce = true;
    private UnityEngine.Vector2 rnd;
    
	public virtual void Start() {
		buttons = this.transform.Find("buttons");
		music = this.transform.Find("music");
		other = this.transform.Find("other");
		env1_cricket = this.transform.Find("env1_cricket");
		env2_mech = this.transform.Find("env2_mech");
		env3_water = this.transform.Find("env3_water");
		env4_wind = this.transform.Find("env4_wind");
		env5_storm = this.transform.Find("env5_storm");
		env5_storm2 = this.transform.Find("env5_storm2");
		env5_storm3 = this.transform.Find("env5_storm3");
		env5_storm4 = this.transform.Find("env5_storm4");
		env6_wood = this.transform.Find("env6_wood");
		// Requests a fade-in. The three ambience clips and the music start at scale 0 and reach
		// full weight through sFade; wind, storm and wood sources stay stopped until their
		// requests.
		music_sounds.soundFade = 1;
		music_sounds_story.numSoundStory = 0;
		SoundPlay(env1_cricket, audio4, 0, 1);
		SoundPlay(env2_mech, audio3, 0, 1);
		SoundPlay(env3_water, audio5, 0, 1);
		SoundPlay(music, Maudio1, 0, 2);
	}
    
	/// <summary>
	/// 1 uses the sound option and 2 the music option; other values only stop the source and swap
	/// the clip.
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
		// 1 fades everything in, 3 fades everything out, and 2 fades only the music out. A value
		// above 3 starts the timer but changes no volume, since no branch below matches it.
		if (music_sounds.soundFade > 0) {
			if (music_sounds.soundFade == 1) {
				this.fadeAmpl.x = 0;
				this.fadeAmpl.y = 1;
			}
			else {
				if (music_sounds.soundFade == 2 || music_sounds.soundFade == 3) {
					this.fadeAmpl.x = 1;
					this.fadeAmpl.y = 0;
				}
			}
			this.fadeRequest = music_sounds.soundFade;
			this.fadeTime = 0;
			this.fadeMode = true;
			music_sounds.soundFade = 0;
		}
		this.fadeTime += UnityEngine.Time.deltaTime;
		if (this.fadeMode) {
			if (this.fadeRequest == 1 || this.fadeRequest == 3) {
				this.soundVolume = UnityEngine.Mathf.Lerp(this.fadeAmpl.x, this.fadeAmpl.y, 0.75f * this.fadeTime);
				// Cricket gets 0.2 and mech 0.6 of the sound option, the rest 1. With optionsSound
				// 50 and soundVolume 0.5 the mech gets 0.6 * 50 * 0.01 * 0.5 = 0.15.
				env1_cricket.audio.volume = 0.2f * window_options.optionsSound * 0.01f * this.soundVolume;
				env2_mech.audio.volume = 0.6f * window_options.optionsSound * 0.01f * this.soundVolume;
				env3_water.audio.volume = window_options.optionsSound * 0.01f * this.soundVolume;
				env4_wind.audio.volume = window_options.optionsSound * 0.01f * this.soundVolume;
				env5_storm.audio.volume = window_options.optionsSound * 0.01f * this.soundVolume;
				env5_storm2.audio.volume = window_options.optionsSound * 0.01f * this.soundVolume;
				env5_storm3.audio.volume = window_options.optionsSound * 0.01f * this.soundVolume;
				env5_storm4.audio.volume = window_options.optionsSound * 0.01f * this.soundVolume;
				env6_wood.audio.volume = window_options.optionsSound * 0.01f * this.soundVolume;
				music.audio.volume = window_options.optionsMusic * 0.01f * this.soundVolume;
			}
			else {
				if (this.fadeMode) {
					if (this.fadeRequest == 2) {
						// Ambience volumes are left as they were, so only the music fades.
						this.soundVolume = UnityEngine.Mathf.Lerp(this.fadeAmpl.x, this.fadeAmpl.y, 0.75f * this.fadeTime);
						music.audio.volume = window_options.optionsMusic * 0.01f * this.soundVolume;
					}
				}
			}
		}
		// fadeTime keeps counting after the fade; the 2 s cutoff only stops further volume writes.
		if (this.fadeTime > 2) {
			this.fadeMode = false;
		}
    }
    
    /// <summary>
    /// Once started, fades all ambience from 1 to 0, full silence at about 1.33 s. Each request
    /// starts the fade from its beginning.
    /// </summary>
    public virtual void stormFade() {
		if (this.stormFading) {
			this.fadeStormTime += UnityEngine.Time.deltaTime;
			// sVolume is independent of soundVolume, and music is not touched.
			this.sVolume = UnityEngine.Mathf.Lerp(1, 0, 0.75f * this.fadeStormTime);
			env1_cricket.audio.volume = 0.2f * window_options.optionsSound * 0.01f * this.sVolume;
			env2_mech.audio.volume = 0.6f * window_options.optionsSound * 0.01f * this.sVolume;
			env3_water.audio.volume = window_options.optionsSound * 0.01f * this.sVolume;
			env4_wind.audio.volume = window_options.optionsSound * 0.01f * this.sVolume;
			env5_storm.audio.volume = window_options.optionsSound * 0.01f * this.sVolume;
			env5_storm2.audio.volume = window_options.optionsSound * 0.01f * this.sVolume;
			env5_storm3.audio.volume = window_options.optionsSound * 0.01f * this.sVolume;
			env5_storm4.audio.volume = window_options.optionsSound * 0.01f * this.sVolume;
			env6_wood.audio.volume = window_options.optionsSound * 0.01f * this.sVolume;
			if (this.fadeStormTime > 2) {
				this.stormFading = false;
			}
		}
    }
    
    public virtual void stormSound() {
		if (this.stormRND) {
			// This count is not reset when stormRND is switched, so a stopped and restarted cycle
			// keeps its old count.
			this.stormRNDtime += UnityEngine.Time.deltaTime;
			if (this.RNDonce) {
				this.rnd.x = UnityEngine.Random.Range(0, 2.5f);
				this.rnd.y = UnityEngine.Random.Range(0.4f, 1);
				this.RNDonce = false;
			}
			// Replays once the clip length plus the random gap has passed. A 4 s clip with rnd.x
			// 1.2 repeats after 5.2 s, at a volume scale rnd.y between 0.4 and 1.
			if (this.stormRNDtime > (this.audio10.length + this.rnd.x)) {
				this.SoundPlay(env5_storm3, this.audio10, this.rnd.y, 1);
				this.stormRNDtime = 0;
				this.RNDonce = true;
			}
		}
    }
    
    public virtual void Update() {
        // stormFade runs after sFade, so in a frame where both write the ambience, the storm
        // fade's values are the ones kept.
        this.sFade();
        this.stormSound();
        this.stormFade();
		if (music_sounds_story.numSoundStory == 1) {
			this.SoundPlay(buttons, this.audio1, 1, 1);
			music_sounds_story.numSoundStory = 0;
		}
		else {
			if (music_sounds_story.numSoundStory == 2) {
				this.SoundPlay(buttons, this.audio2, 1, 1);
				music_sounds_story.numSoundStory = 0;
			}
			else {
				if (music_sounds_story.numSoundStory == 3) {
					this.SoundPlay(env2_mech, this.audio3, 1, 1);
					music_sounds_story.numSoundStory = 0;
				}
				else {
					if (music_sounds_story.numSoundStory == 4) {
						// Start already played this clip on the same source at scale 0; this
						// restarts it at 0.3 of the sound option.
						this.SoundPlay(env1_cricket, this.audio4, 0.3f, 1);
						music_sounds_story.numSoundStory = 0;
					}
					else {
						if (music_sounds_story.numSoundStory == 5) {
							this.SoundPlay(env3_water, this.audio5, 1, 1);
							music_sounds_story.numSoundStory = 0;
						}
						else {
							if (music_sounds_story.numSoundStory == 6) {
								this.SoundPlay(env4_wind, this.audio6, 1, 1);
								// Plays the storm clip once on env5_storm4 and turns on stormRND,
								// after which stormSound repeats the same clip on env5_storm3.
								this.SoundPlay(env5_storm4, this.audio10, 0.7f, 1);
								this.stormRND = true;
								music_sounds_story.numSoundStory = 0;
							}
							else {
								if (music_sounds_story.numSoundStory == 7) {
									this.SoundPlay(env5_storm, this.audio7, 1, 1);
									this.SoundPlay(env5_storm2, this.audio9, 1, 1);
									music_sounds_story.numSoundStory = 0;
								}
								else {
									if (music_sounds_story.numSoundStory == 8) {
										this.SoundPlay(env6_wood, this.audio8, 1, 1);
										music_sounds_story.numSoundStory = 0;
									}
									else {
										if (music_sounds_story.numSoundStory == 11) {
											// Only stops further repeats; a clip already playing
											// on env5_storm3 plays on.
											this.stormRND = false;
											music_sounds_story.numSoundStory = 0;
										}
										else {
											if (music_sounds_story.numSoundStory == 12) {
												this.stormFading = true;
												this.fadeStormTime = 0;
												music_sounds_story.numSoundStory = 0;
											}
											else {
												if (music_sounds_story.numSoundStory == 13) {
													this.SoundPlay(other, this.audio11, 1, 1);
													music_sounds_story.numSoundStory = 0;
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
    }
}
