/*
 * Runs a drop-down hints panel that shows one of nine tips of up to four lines, each line drawn
 * twice as text and shadow. The pointer pages through the tips with left and right buttons and
 * closes the panel with OK. Each frame Update builds a ray from the mouse, and buttons reads
 * hover, press and release and sets flags. windowAnim then plays the slide clip when the shared
 * static hintsWindow flips, hintsList writes the chosen tip once when changeHint is set, and
 * textAnim fades the four lines in one after another. Flags set earlier in that order are read
 * later in the same frame, so a press changes the text and starts its fade without delay.
 */
using UnityEngine;


[System.Serializable]
public class h_hints_window : MonoBehaviour {
	[System.NonSerialized]
	public static bool hintsWindow;
	/// <summary>
	/// Index of the shown tip, kept in 0 to 8 by the wraparound in buttons; it picks the branch in
	/// hintsList.
	/// </summary>
	private int numHint;
	
    /// <summary>
    /// Child transforms resolved once in Start by name; every later method uses them without null
    /// checks, so each named child must exist or its first use fails.
    /// </summary>
    private Transform OK;
	private Transform Left;
	private Transform Right;
	private Transform text01;
	private Transform text02;
	private Transform text03;
	private Transform text04;
	private Transform text01_shad;
	private Transform text02_shad;
	private Transform text03_shad;
	private Transform text04_shad;
	
	/// <summary>
	/// Mouse ray rebuilt at the start of each Update; only the x and y of its origin are used,
	/// compared against the buttons' world positions in the hit tests.
	/// </summary>
	private Ray ray1;
	/// <summary>
	/// True from a button press until the mouse button is released; it blocks further presses and
	/// keeps the hover pass from replacing the pressed texture.
	/// </summary>
	private bool click;
	/// <summary>
	/// Last slide direction played, so windowAnim starts each slide clip once per change of
	/// hintsWindow instead of every frame.
	/// </summary>
	private bool animWindow;
	/// <summary>
	/// Seconds elapsed in the current text fade cycle; reset to zero when the fourth line is
	/// reached.
	/// </summary>
	private float animTime;
	/// <summary>
	/// Set by hintsList when new text is written; while true, textAnim advances the fade cycle each
	/// frame.
	/// </summary>
	private bool animTextOnce;
	/// <summary>
	/// True when the next cycle must first stop and reset all eight text objects; it starts true,
	/// so the first cycle resets them as well.
	/// </summary>
	private bool animTextStop = true;
	/// <summary>
	/// Set by a Left or Right press and cleared by hintsList after it writes the text, so the text
	/// is rewritten once per press rather than every frame.
	/// </summary>
	private bool changeHint;
	/// <summary>
	/// Lets the hover sound play once per entry onto a button; it is rearmed only when the pointer
	/// is over none of the three buttons.
	/// </summary>
	private bool soundOnce = true;   
	
	/// <summary>
	/// Finds the three buttons, the four text lines and their four shadow copies among this
	/// object's children by exact name.
	/// </summary>
	public virtual void Start() {
		this.OK = this.transform.Find("OK");
		this.Left = this.transform.Find("buttonL");
		this.Right = this.transform.Find("buttonR");
		this.text01 = this.transform.Find("text_line1");
		this.text02 = this.transform.Find("text_line2");
		this.text03 = this.transform.Find("text_line3");
		this.text04 = this.transform.Find("text_line4");
		this.text01_shad = this.transform.Find("text_line1_shad");
		this.text02_shad = this.transform.Find("text_line2_shad");
		this.text03_shad = this.transform.Find("text_line3_shad");
		this.text04_shad = this.transform.Find("text_line4_shad");
	}
	
	
	
	//window animation
	public virtual void windowAnim() {
		// Comparing the shared flag with animWindow makes each open or close play its clip and
		// sound number once. For example, hintsWindow turning true plays w_hints_down and writes
		// 7, and later frames skip both branches until the flag turns false.
		if (hintsWindow && !animWindow) {
			animWindow = true;
			this.animation.Play("w_hints_down");
			music_sounds.numSound = 7;
		} else if (!hintsWindow && animWindow) {
			animWindow = false;
			this.animation.Play("w_hints_up");
			music_sounds.numSound = 8;
		}
	}
	
	
	
	//text animation
	public virtual void textAnim() {
		if (animTextOnce) {
			animTime += Time.deltaTime;
			// On the first frame of a cycle, stops any running fade on all eight objects and sets
			// each z to 20, the depth every line keeps until its turn in the stagger below moves
			// it forward.
			if (animTextStop) {
				text01.animation.Stop();
				text02.animation.Stop();
				text03.animation.Stop();
				text04.animation.Stop();
				text01_shad.animation.Stop();
				text02_shad.animation.Stop();
				text03_shad.animation.Stop();
				text04_shad.animation.Stop();
				var pos = text01.transform.localPosition;
				pos.z = 20;
				text01.transform.localPosition = pos;
				
				pos = text02.transform.localPosition;
				pos.z = 20;
				text02.transform.localPosition = pos;
				
				pos = text03.transform.localPosition;
				pos.z = 20;
				text03.transform.localPosition = pos;
				
				pos = text04.transform.localPosition;
				pos.z = 20;
				text04.transform.localPosition = pos;
				
				pos = text01_shad.transform.localPosition;
				pos.z = 20;
				text01_shad.transform.localPosition = pos;
				
				pos = text02_shad.transform.localPosition;
				pos.z = 20;
				text02_shad.transform.localPosition = pos;
				
				pos = text03_shad.transform.localPosition;
				pos.z = 20;
				text03_shad.transform.localPosition = pos;
				
				pos = text04_shad.transform.localPosition;
				pos.z = 20;
				text04_shad.transform.localPosition = pos;
				animTextStop = false;
			} 
            
			if (!(animTime >= 0.1f)) {
				text01.animation.Play("text_fadeIn");
				text01_shad.animation.Play("text_fadeIn_half");
				
				// Text moves to z -20 and its shadow to -15, so while shown the shadow sits 5
				// units behind its text along z.
				var pos = text01.transform.localPosition;
				pos.z = -20;
				text01.transform.localPosition = pos;
				
				pos = text01_shad.transform.localPosition;
				pos.z = -15;
				text01_shad.transform.localPosition = pos;
			} else if (!(animTime <= 0.1f) && !(animTime >= 0.2f)) {
				text02.animation.Play("text_fadeIn");
				text02_shad.animation.Play("text_fadeIn_half");
				
				var pos = text02.transform.localPosition;
				pos.z = -20;
				text02.transform.localPosition = pos;
				
				pos = text02_shad.transform.localPosition;
				pos.z = -15;
				text02_shad.transform.localPosition = pos;
			} else if (!(animTime <= 0.2f) && !(animTime >= 0.3f)) {
				text03.animation.Play("text_fadeIn");
				text03_shad.animation.Play("text_fadeIn_half");
				
				var pos = text03.transform.localPosition;
				pos.z = -20;
				text03.transform.localPosition = pos;
				
				pos = text03_shad.transform.localPosition;
				pos.z = -15;
				text03_shad.transform.localPosition = pos;
			} else if (!(animTime <= 0.3f)) {
				text04.animation.Play("text_fadeIn");
				text04_shad.animation.Play("text_fadeIn_half");
				
				var pos = text04.transform.localPosition;
				pos.z = -20;
				text04.transform.localPosition = pos;
				
				pos = text04_shad.transform.localPosition;
				pos.z = -15;
				text04_shad.transform.localPosition = pos;
				// The cycle ends here, on the first frame past 0.3 s.
				animTextOnce = false;
				// Rearming animTextStop makes the next cycle begin with the reset to z 20 again.
				animTextStop = true;
				animTime = 0;
			}
		}
	}
	
	
	
	//hints list
	public virtual void hintsList() {
		// Each branch writes the same strings to a line and to its shadow, using string.Empty for
		// unused lines, then starts a fade cycle and clears changeHint. Until the first Left or
		// Right press changeHint stays false, so nothing is written here. A press during a running
		// cycle swaps the text but does not restart the stagger, since animTime and animTextStop
		// are left unchanged.
		if (numHint == 0 && changeHint) {
			((TextMesh)text01.GetComponent(typeof(TextMesh))).text = "You can see all";
			((TextMesh)text02.GetComponent(typeof(TextMesh))).text = "achievements and";
			((TextMesh)text03.GetComponent(typeof(TextMesh))).text = "their descriptions";
			((TextMesh)text04.GetComponent(typeof(TextMesh))).text = "in the trophy room.";
			((TextMesh)text01_shad.GetComponent(typeof(TextMesh))).text = "You can see all";
			((TextMesh)text02_shad.GetComponent(typeof(TextMesh))).text = "achievements and";
			((TextMesh)text03_shad.GetComponent(typeof(TextMesh))).text = "their descriptions";
			((TextMesh)text04_shad.GetComponent(typeof(TextMesh))).text = "in the trophy room.";
			// Starting the cycle here lets textAnim, which Update calls right after, begin the
			// fade in this same frame.
			animTextOnce = true;
			this.changeHint = false;
		} else if (numHint == 1 && changeHint) {
			((TextMesh)text01.GetComponent(typeof(TextMesh))).text = "You can set off";
			((TextMesh)text02.GetComponent(typeof(TextMesh))).text = "fireworks if you have";
			((TextMesh)text03.GetComponent(typeof(TextMesh))).text = "enough points.";
			((TextMesh)text04.GetComponent(typeof(TextMesh))).text = string.Empty;
			((TextMesh)text01_shad.GetComponent(typeof(TextMesh))).text = "You can set off";
			((TextMesh)text02_shad.GetComponent(typeof(TextMesh))).text = "fireworks if you have";
			((TextMesh)text03_shad.GetComponent(typeof(TextMesh))).text = "enough points.";
			((TextMesh)text04_shad.GetComponent(typeof(TextMesh))).text = string.Empty;
			animTextOnce = true;
			this.changeHint = false;
		} else if (numHint == 2 && changeHint) {
			((TextMesh)text01.GetComponent(typeof(TextMesh))).text = "You can change";
			((TextMesh)text02.GetComponent(typeof(TextMesh))).text = "the cursor in the options";
			((TextMesh)text03.GetComponent(typeof(TextMesh))).text = "menu.";
			((TextMesh)text04.GetComponent(typeof(TextMesh))).text = string.Empty;
			((TextMesh)text01_shad.GetComponent(typeof(TextMesh))).text = "You can change";
			((TextMesh)text02_shad.GetComponent(typeof(TextMesh))).text = "the cursor in the options";
			((TextMesh)text03_shad.GetComponent(typeof(TextMesh))).text = "menu.";
			((TextMesh)text04_shad.GetComponent(typeof(TextMesh))).text = string.Empty;
			animTextOnce = true;
			this.changeHint = false;
		} else if (numHint == 3 && changeHint) {
			((TextMesh)text01.GetComponent(typeof(TextMesh))).text = "After you renovate";
			((TextMesh)text02.GetComponent(typeof(TextMesh))).text = "the first house";
			((TextMesh)text03.GetComponent(typeof(TextMesh))).text = "you can choose another one";
			((TextMesh)text04.GetComponent(typeof(TextMesh))).text = "in the main menu.";
			((TextMesh)text01_shad.GetComponent(typeof(TextMesh))).text = "After you renovate";
			((TextMesh)text02_shad.GetComponent(typeof(TextMesh))).text = "the first house";
			((TextMesh)text03_shad.GetComponent(typeof(TextMesh))).text = "you can choose another one";
			((TextMesh)text04_shad.GetComponent(typeof(TextMesh))).text = "in the main menu.";
			animTextOnce = true;
			this.changeHint = false;
		} else if (numHint == 4 && changeHint) {
			((TextMesh)text01.GetComponent(typeof(TextMesh))).text = "The wizard will";
			((TextMesh)text02.GetComponent(typeof(TextMesh))).text = "make crystals fall";
			((TextMesh)text03.GetComponent(typeof(TextMesh))).text = "from the sky";
			((TextMesh)text04.GetComponent(typeof(TextMesh))).text = "sometimes.";
			((TextMesh)text01_shad.GetComponent(typeof(TextMesh))).text = "The wizard will";
			((TextMesh)text02_shad.GetComponent(typeof(TextMesh))).text = "make crystals fall";
			((TextMesh)text03_shad.GetComponent(typeof(TextMesh))).text = "from the sky";
			((TextMesh)text04_shad.GetComponent(typeof(TextMesh))).text = "sometimes.";
			animTextOnce = true;
			this.changeHint = false;
		} else if (numHint == 5 && changeHint) {
			((TextMesh)text01.GetComponent(typeof(TextMesh))).text = "Sometimes you need";
			((TextMesh)text02.GetComponent(typeof(TextMesh))).text = "to clean up area";
			((TextMesh)text03.GetComponent(typeof(TextMesh))).text = "around the house.";
			((TextMesh)text04.GetComponent(typeof(TextMesh))).text = string.Empty;
			((TextMesh)text01_shad.GetComponent(typeof(TextMesh))).text = "Sometimes you need";
			((TextMesh)text02_shad.GetComponent(typeof(TextMesh))).text = "to clean up area";
			((TextMesh)text03_shad.GetComponent(typeof(TextMesh))).text = "around the house.";
			((TextMesh)text04_shad.GetComponent(typeof(TextMesh))).text = string.Empty;
			animTextOnce = true;
			this.changeHint = false;
		} else if (numHint == 6 && changeHint) {
			((TextMesh)text01.GetComponent(typeof(TextMesh))).text = string.Empty;
			((TextMesh)text02.GetComponent(typeof(TextMesh))).text = "You can";
			((TextMesh)text03.GetComponent(typeof(TextMesh))).text = "skip mini-games.";
			((TextMesh)text04.GetComponent(typeof(TextMesh))).text = string.Empty;
			((TextMesh)text01_shad.GetComponent(typeof(TextMesh))).text = string.Empty;
			((TextMesh)text02_shad.GetComponent(typeof(TextMesh))).text = "You can";
			((TextMesh)text03_shad.GetComponent(typeof(TextMesh))).text = "skip mini-games.";
			((TextMesh)text04_shad.GetComponent(typeof(TextMesh))).text = string.Empty;
			animTextOnce = true;
			this.changeHint = false;
		} else if (numHint == 7 && changeHint) {
			((TextMesh)text01.GetComponent(typeof(TextMesh))).text = "When you earn";
			((TextMesh)text02.GetComponent(typeof(TextMesh))).text = "a new achievement";
			((TextMesh)text03.GetComponent(typeof(TextMesh))).text = "the door will turn";
			((TextMesh)text04.GetComponent(typeof(TextMesh))).text = "magic blue.";
			((TextMesh)text01_shad.GetComponent(typeof(TextMesh))).text = "When you earn";
			((TextMesh)text02_shad.GetComponent(typeof(TextMesh))).text = "a new achievement";
			((TextMesh)text03_shad.GetComponent(typeof(TextMesh))).text = "the door will turn";
			((TextMesh)text04_shad.GetComponent(typeof(TextMesh))).text = "magic blue.";
			animTextOnce = true;
			this.changeHint = false;
		} else if (numHint == 8 && changeHint) {
			((TextMesh)text01.GetComponent(typeof(TextMesh))).text = "You can hide the menu";
			((TextMesh)text02.GetComponent(typeof(TextMesh))).text = "for a better view";
			((TextMesh)text03.GetComponent(typeof(TextMesh))).text = "of the house.";
			((TextMesh)text04.GetComponent(typeof(TextMesh))).text = string.Empty;
			((TextMesh)text01_shad.GetComponent(typeof(TextMesh))).text = "You can hide the menu";
			((TextMesh)text02_shad.GetComponent(typeof(TextMesh))).text = "for a better view";
			((TextMesh)text03_shad.GetComponent(typeof(TextMesh))).text = "of the house.";
			((TextMesh)text04_shad.GetComponent(typeof(TextMesh))).text = string.Empty;
			animTextOnce = true;
			this.changeHint = false;
		} 
	}
	
	
	
	//buttons
	public virtual void buttons() {
        
		// Hover pass, skipped while click is set so a pressed texture stays until release. Each
		// button's hit box spans 50 units either side in x and 25 in y around its position, a 100
		// by 50 area. For example, a button at x 400 reacts to origins strictly between 350 and
		// 450.
		if (!click) {
			if ((!(ray1.origin.x <= OK.transform.position.x - 50)) && 
                (!(ray1.origin.x >= OK.transform.position.x + 50)) && 
                (!(ray1.origin.y <= OK.transform.position.y - 25)) && 
                (!(ray1.origin.y >= OK.transform.position.y + 25))) {
				(OK.renderer.material).mainTexture = ((Texture)Resources.Load("windows_options/button_OK_active"));
				// The hover sound is written only while soundOnce is armed, so resting on a button
				// sets sound number 1 once rather than every frame.
				if (soundOnce) {
					music_sounds.numSound = 1;
					soundOnce = false;
				}
			} else if (ray1.origin.x < OK.transform.position.x - 50 || 
                       ray1.origin.x > OK.transform.position.x + 50 || 
                       ray1.origin.y < OK.transform.position.y - 25 || 
                       ray1.origin.y > OK.transform.position.y + 25) {
				(OK.renderer.material).mainTexture = ((Texture)Resources.Load("windows_options/button_OK"));
			} 
            
			if ((!(ray1.origin.x <= Left.transform.position.x - 50)) && 
                (!(ray1.origin.x >= Left.transform.position.x + 50)) && 
                (!(ray1.origin.y <= Left.transform.position.y - 25)) &&
                (!(ray1.origin.y >= Left.transform.position.y + 25))) {
				(Left.renderer.material).mainTexture = ((Texture)Resources.Load("house_location/textures/gui/window_hints_btn_L_active"));
				if (soundOnce) {
					music_sounds.numSound = 1;
					soundOnce = false;
				}
			} else if (ray1.origin.x < Left.transform.position.x - 50 || 
                       ray1.origin.x > Left.transform.position.x + 50 || 
                       ray1.origin.y < Left.transform.position.y - 25 || 
                       ray1.origin.y > Left.transform.position.y + 25) {
				(Left.renderer.material).mainTexture = ((Texture)Resources.Load("house_location/textures/gui/window_hints_btn_L"));
			} 
            
			if ((!(ray1.origin.x <= this.Right.transform.position.x - 50)) && 
                (!(ray1.origin.x >= this.Right.transform.position.x + 50)) && 
                (!(ray1.origin.y <= this.Right.transform.position.y - 25)) &&
                (!(ray1.origin.y >= this.Right.transform.position.y + 25))) {
				(Right.renderer.material).mainTexture = ((Texture)Resources.Load("house_location/textures/gui/window_hints_btn_R_active"));
				if (soundOnce) {
					music_sounds.numSound = 1;
					soundOnce = false;
				}
			} else if (ray1.origin.x < Right.transform.position.x - 50 || 
                       ray1.origin.x > Right.transform.position.x + 50 || 
                       ray1.origin.y < Right.transform.position.y - 25 || 
                       ray1.origin.y > Right.transform.position.y + 25) {
				(Right.renderer.material).mainTexture = ((Texture)Resources.Load("house_location/textures/gui/window_hints_btn_R"));
			}
		} 
        
		// Leaves soundOnce unchanged while the pointer is over any of the three buttons and rearms
		// it otherwise, so only moving off every button lets the next hover sound play.
		if (((((!(ray1.origin.x <= OK.transform.position.x - 50)) 
               && (!(ray1.origin.x >= OK.transform.position.x + 50)) 
               && (!(ray1.origin.y <= OK.transform.position.y - 25)) 
               && (ray1.origin.y < OK.transform.position.y + 25)) || (!(ray1.origin.x <= Left.transform.position.x - 50) 
                                                                      && (!(ray1.origin.x >= Left.transform.position.x + 50) 
                                                                          && (!(ray1.origin.y <= Left.transform.position.y - 25) 
                                                                              && (ray1.origin.y < Left.transform.position.y + 25))))) 
              || (!(ray1.origin.x <= Right.transform.position.x - 50) 
                  && (!(ray1.origin.x >= Right.transform.position.x + 50) 
                      && (!(ray1.origin.y <= Right.transform.position.y - 25) 
                          && (!(ray1.origin.y >= Right.transform.position.y + 25))))))) {
		} else soundOnce = true;
        
        
		// Press handling tests OK, then Left, then Right, so only the first matching box acts;
		// click, set by any of them, blocks another press until release.
		if (Input.GetMouseButtonDown(0) && !click) {
			if ((!(ray1.origin.x <= OK.transform.position.x - 50)) && 
                (!(ray1.origin.x >= OK.transform.position.x + 50)) && 
                (!(ray1.origin.y <= OK.transform.position.y - 25)) && 
                (!(ray1.origin.y >= OK.transform.position.y + 25))) {
				(OK.renderer.material).mainTexture = ((Texture)Resources.Load("windows_options/button_OK_pressed"));
				click = true;
				music_sounds.numSound = 2;
			} else if ((!(ray1.origin.x <= Left.transform.position.x - 50)) && 
                       (!(ray1.origin.x >= Left.transform.position.x + 50)) && 
                       (!(ray1.origin.y <= Left.transform.position.y - 25)) && 
                       (!(ray1.origin.y >= Left.transform.position.y + 25))) {
				(Left.renderer.material).mainTexture = ((Texture)Resources.Load("house_location/textures/gui/window_hints_btn_L_pressed"));
				click = true;
				changeHint = true;
				// Left steps back and wraps: from 0 it goes to -1 and then to 8, the last tip.
				numHint--;
				if (numHint < 0) numHint = 8;
				music_sounds.numSound = 11;
			} else if ((!(ray1.origin.x <= Right.transform.position.x - 50)) && 
                       (!(ray1.origin.x >= Right.transform.position.x + 50)) && 
                       (!(ray1.origin.y <= Right.transform.position.y - 25)) && 
                       (!(ray1.origin.y >= Right.transform.position.y + 25))) {
				(Right.renderer.material).mainTexture = ((Texture)Resources.Load("house_location/textures/gui/window_hints_btn_R_pressed"));
				click = true;
				changeHint = true;
				// Right steps forward and wraps from 8 to 0; changeHint makes hintsList write the
				// new tip later in this same frame.
				numHint++;
				if (numHint > 8) numHint = 0;
				music_sounds.numSound = 11;
			}
		}
        
		// A release over OK closes the window and writes false to h_menu_shop.menuShopLock,
		// whichever button was pressed. click is cleared on any release, so the next frame's hover
		// pass restores the normal or active textures.
		if (Input.GetMouseButtonUp(0)) {
			if ((!(ray1.origin.x <= OK.transform.position.x - 50)) && 
                (!(ray1.origin.x >= OK.transform.position.x + 50)) && 
                (!(ray1.origin.y <= OK.transform.position.y - 25)) && 
                (!(ray1.origin.y >= OK.transform.position.y + 25))) {
				hintsWindow = false;
				h_menu_shop.menuShopLock = false;
			} 
            
			click = false;
		} 
	}
	
	
	
	/// <summary>
	/// Order matters here: buttons sets hintsWindow and changeHint, which windowAnim and hintsList
	/// read in the same frame, and hintsList sets animTextOnce before textAnim reads it. The
	/// buttons are tested every frame, whatever hintsWindow holds.
	/// </summary>
	public virtual void Update () {
		ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);
		this.buttons();
		this.windowAnim();
		this.hintsList();
		this.textAnim();
	}
	
				
}
