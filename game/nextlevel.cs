/// <summary>
/// Shows a particle clock effect while match3_scene loads in the background, then turns the effect
/// off and lets the screen fade in. The object survives the load and disables
/// h_darkScreen.fadeInAllowed in Start. It starts emission in a short time window. Once loading is
/// done and more than 2 s have passed, it stops emission; after 2.3 s it re-enables the fade-in and
/// schedules its own removal.
/// </summary>
[System.Serializable]
public class nextlevel : UnityEngine.MonoBehaviour {
    private UnityEngine.AsyncOperation @async;
    private float timeFX;
    private UnityEngine.Transform FXclock1;
    private UnityEngine.Transform FXclock2;
    private UnityEngine.Transform FXclock3;
    private UnityEngine.Transform FXclock4;
    private UnityEngine.Transform FXclock5;
    private UnityEngine.Transform FXclock6;
    
	public virtual void Awake() {
		// The object must keep running Update across the scene load that it starts.
		UnityEngine.Object.DontDestroyOnLoad(this.transform.gameObject);
	}
    
	public virtual void Start() {
		h_darkScreen.fadeInAllowed = false;
		FXclock1 = transform.Find("p_glow");
		FXclock2 = transform.Find("p_glow/p_clock");
		FXclock3 = transform.Find("p_glow/p_pointer");
		FXclock4 = transform.Find("p_glow/p_points");
		FXclock5 = transform.Find("p_glow/p_rays");
		FXclock6 = transform.Find("p_glow/p_rings");
		FXclock1.particleSystem.enableEmission = false;
		FXclock2.particleSystem.enableEmission = false;
		FXclock3.particleSystem.enableEmission = false;
		FXclock4.particleSystem.enableEmission = false;
		FXclock5.particleSystem.enableEmission = false;
		FXclock6.particleSystem.enableEmission = false;
		@async = UnityEngine.Application.LoadLevelAsync("match3_scene");
    }
    
	public virtual void Update() {
        this.timeFX += UnityEngine.Time.deltaTime;
		// Emission is switched on only in a frame whose timeSinceLevelLoad falls between 0.45 and
		// 0.6 s; a frame gap longer than that window skips it.
		if ((UnityEngine.Time.timeSinceLevelLoad > 0.45f) && (UnityEngine.Time.timeSinceLevelLoad < 0.6f)) {
			FXclock1.particleSystem.enableEmission = true;
			FXclock2.particleSystem.enableEmission = true;
			FXclock3.particleSystem.enableEmission = true;
			FXclock4.particleSystem.enableEmission = true;
			FXclock5.particleSystem.enableEmission = true;
			FXclock6.particleSystem.enableEmission = true;
		}
		if (@async.isDone) {
			// timeFX counts from this object's first Update and keeps counting across the load,
			// since the object persists.
			if (this.timeFX > 2) {
				FXclock1.particleSystem.enableEmission = false;
				FXclock2.particleSystem.enableEmission = false;
				FXclock3.particleSystem.enableEmission = false;
				FXclock4.particleSystem.enableEmission = false;
				FXclock5.particleSystem.enableEmission = false;
				FXclock6.particleSystem.enableEmission = false;
				// Past 2.3 s, fadeInAllowed is set and the object is queued for removal in 3 s; this runs on
				// every later frame and queues Destroy again each time.
				if (this.timeFX > 2.3f) {
					h_darkScreen.fadeInAllowed = true;
					UnityEngine.Object.Destroy(this.gameObject, 3);
				}
			}
		}
    }
}
