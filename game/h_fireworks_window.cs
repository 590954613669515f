/*
 * Runs a fireworks shop window that reads two saved counters, a points count and a bright count,
 * in Start and shows them on text meshes capped at 99999. Update casts a ray from the mouse each
 * frame, plays the opening animation when the shared static FWwindow becomes 1, and polls
 * buttons() only while it stays 1. A press arms a click, and the release over a button starts
 * FWBuying, refreshes the counter text and starts btnPreessed, which closes the window after a
 * delay. Buying the fourth option sets fw4once, which Update turns into wizard animation 14 after
 * 0.4 s and then a 900-second lockout kept in BrightHouseFXtime.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable()]
public class h_fireworks_window : MonoBehaviour
{
	/// <summary>
	/// Window state shared through a static: 1 plays the in-animation and enables button handling,
	/// 2 is set while btnPreessed plays the out-animation, 0 is closed.
	/// </summary>
	public static int FWwindow;
	/// <summary>
	/// True only while canCreateSpeak finds enough currency, a low crystal count and an idle
	/// wizard; false on every other frame.
	/// </summary>
	public static bool fwEnough;
	/// <summary>
	/// Seconds left of the lockout on button 4. Update sets it to 900 and counts it down. While it
	/// is above 0, button 4 ignores hover and clicks and shows its locked texture.
	/// </summary>
	public static float BrightHouseFXtime;
	Transform FWacorn;
	Transform FWacorn_shad;
	Transform FWbr;
	Transform FWbr_shad;
	Transform btn1;
	Transform btn2;
	Transform btn3;
	Transform btn4;
	Transform btnCancel;
	Ray ray1;
	/// <summary>
	/// Set on mouse down over a button and cleared by the release handling or btnPreessed. While it
	/// is set, hover textures and new presses are skipped.
	/// </summary>
	bool click;
	int Ccrystal;
	int Cleaf;
	int Cladybird;
	int Ccherry;
	int Cacorn;
	int Cberry;
	int Cflower;
	int Cbutterfly;
	int Cfw;
	/// <summary>
	/// True when the saved fireworks count was below 20 at Start. It is never changed afterwards,
	/// so CreateFW flags saveGame.achOptions[6] whenever the count has reached 20.
	/// </summary>
	bool CfwNon;
	GameObject FWfx;
	/// <summary>
	/// Lets FWBuying charge only once per press. It is reset on mouse down over buttons 1 to 4 and
	/// cleared at the end of FWBuying.
	/// </summary>
	bool buyingOnce = true;
	/// <summary>
	/// Result of the last purchase attempt. btnPreessed closes the window only when it is true, so
	/// a failed purchase leaves the window open.
	/// </summary>
	bool EnaughPoints = true;
	/// <summary>
	/// Makes the in-animation play once per opening. It is re-armed whenever FWwindow is 0 or 2.
	/// </summary>
	bool animUp = true;
	/// <summary>
	/// Lets canCreateSpeak set wizardSpeak to 7 only once for the lifetime of this component.
	/// </summary>
	bool speakOnce = true;
	int FWpointsCount;
	int FWbrCount;
	int curBtn;
	/// <summary>
	/// Seconds after level load before canCreateSpeak may report enough currency. It is computed on
	/// the first call only.
	/// </summary>
	int enoughSpeak = 0;
	bool enoughSpeakOnce = true;
	/// <summary>
	/// Set to 1 by a successful bright purchase. Update clears it when it starts the 900-second
	/// lockout.
	/// </summary>
	int fw4once;
	/// <summary>
	/// Plays the hover sound once each time the pointer enters a button. It is re-armed when the
	/// pointer is over no button or on release.
	/// </summary>
	bool soundOnce = true;
	/// <summary>
	/// Time since the lockout ended while fw4once is 1. It drives the 0.4 s and 2 s steps in
	/// Update.
	/// </summary>
	float delayBrFx;
	int delayBrOnce;
	
	public virtual void Start()
	{
		FWacorn = transform.Find("countAcorn");
		FWacorn_shad = transform.Find("countAcorn_shad");
		btn1 = transform.Find("button1");
		btn2 = transform.Find("button2");
		btn3 = transform.Find("button3");
		btnCancel = transform.Find("cancel");
		FWbr = transform.Find("countBright");
		FWbr_shad = transform.Find("countBright_shad");
		btn4 = transform.Find("button4");
		// Reads item 1 of saved player entry 9 as an int for the points count, and entry 10 for
		// the bright count on the next line.
		FWpointsCount = RuntimeServices.UnboxInt32(RuntimeServices.GetSlice(saveGame.PlayerOptions[9], string.Empty, new object[]{1}));
		FWbrCount = RuntimeServices.UnboxInt32(RuntimeServices.GetSlice(saveGame.PlayerOptions[10], string.Empty, new object[]{1}));
		Cfw = RuntimeServices.UnboxInt32(RuntimeServices.GetSlice(saveGame.achOptions[15], string.Empty, new object[]{1}));
		if (Cfw >= 20)
		{
			CfwNon = false;
		}
		else
		{
			CfwNon = true;
		}
		// Text is filled before FWwindow is reset to 0, so the window starts closed with current
		// counts.
		TextUpdate();
		TextBrUpdate();
		FWwindow = 0;
	}
	
	public virtual void TextUpdate()
	{
		// Counts of 100000 or more show as "99999", for example 123456. The main text and its
		// shadow always get the same string.
		if (FWpointsCount < 100000)
		{
			((TextMesh) FWacorn.GetComponent(typeof(TextMesh))).text = RuntimeServices.op_Addition(string.Empty, FWpointsCount);
			((TextMesh) FWacorn_shad.GetComponent(typeof(TextMesh))).text = RuntimeServices.op_Addition(string.Empty, FWpointsCount);
		}
		else
		{
			((TextMesh) FWacorn.GetComponent(typeof(TextMesh))).text = "99999";
			((TextMesh) FWacorn_shad.GetComponent(typeof(TextMesh))).text = "99999";
		}
	}
	
	public virtual void TextBrUpdate()
	{
		if (FWbrCount < 100000)
		{
			((TextMesh) FWbr.GetComponent(typeof(TextMesh))).text = RuntimeServices.op_Addition(string.Empty, FWbrCount);
			((TextMesh) FWbr_shad.GetComponent(typeof(TextMesh))).text = RuntimeServices.op_Addition(string.Empty, FWbrCount);
		}
		else
		{
			((TextMesh) FWbr.GetComponent(typeof(TextMesh))).text = "99999";
			((TextMesh) FWbr_shad.GetComponent(typeof(TextMesh))).text = "99999";
		}
	}
	
	public virtual void canCreateSpeak()
	{
		// The delay is fixed on the first call: 2 s when GMCrystals is below 3, otherwise 30 s.
		if (enoughSpeakOnce)
		{
			if (gameMode_crystals.GMCrystals < 3)
			{
				enoughSpeak = 2;
			}
			else
			{
				enoughSpeak = 30;
			}
			enoughSpeakOnce = false;
		}
		// Strictly after the delay. Before it, the method falls through to fwEnough = false.
		if (!(Time.timeSinceLevelLoad <= enoughSpeak))
		{
			// Thresholds match the cheapest purchases: 70 points for firework 1, or 20 bright for
			// option 4.
			if (FWpointsCount >= 70 || FWbrCount >= 20)
			{
				if (gameMode_crystals.GMCrystals < 3 && h_wizard.wizardSpeak == 0)
				{
					fwEnough = true;
					if (speakOnce)
					{
						h_wizard.wizardSpeak = 7;
						speakOnce = false;
					}
					// Returns early so fwEnough stays true. Once wizardSpeak is nonzero, the next
					// call sets fwEnough false again.
					return;
				}
			}
		}
		fwEnough = false;
	}
	
	/// <summary>
	/// FWBuying must be started before this in the same frame: its fireworks 1 to 3 paths set
	/// EnaughPoints before their first yield, and option 4 has no yield at all, so the flag is
	/// already current here.
	/// </summary>
	public virtual IEnumerator btnPreessed(int delay)
	{
		click = false;
		if (EnaughPoints)
		{
			FWwindow = 2;
			animation.Play("GUI_fw_out");
			h_menu_shop.menuMoveDown = true;
			yield return new WaitForSeconds(delay);
			h_menu_shop.menuShopLock = false;
			// After the delay, the window is set to 0 and wizard animation 5 triggered only if the
			// window was not already closed during the wait.
			if (FWwindow != 0)
			{
				FWwindow = 0;
				h_wizard.wizardAnims = 5;
			}
		}
	}
	
	public virtual IEnumerator CreateFW(int fw)
	{
		// Only 1, 2 or 3 give a resource path; buttons() passes only those values here.
		string FWfxPath = null;
		if (fw == 1)
		{
			FWfxPath = "house_location/fw_01";
		}
		else
		{
			if (fw == 2)
			{
				FWfxPath = "house_location/fw_02";
			}
			else
			{
				if (fw == 3)
				{
					FWfxPath = "house_location/fw_03";
				}
			}
		}
		// The counter is incremented and saved before the delay, so it counts even if the object
		// is destroyed before the effect spawns.
		Cfw++;
		RuntimeServices.SetSlice(saveGame.achOptions[15], string.Empty, new object[]{1, Cfw});
		if (Cfw >= 20 && CfwNon)
		{
			RuntimeServices.SetSlice(saveGame.achOptions[6], string.Empty, new object[]{1, 1});
		}
		// Combined with the 0.4 s wait in FWBuying, the effect appears about 0.95 s after the
		// release.
		yield return new WaitForSeconds(0.55f);
		FWfx = ((GameObject) (Resources.Load(FWfxPath)));
		UnityEngine.Object.Instantiate(FWfx, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0));
	}
	
	/// <summary>
	/// Prices are 70, 100 and 120 points for fireworks 1 to 3 and 20 bright for option 4. Example:
	/// 150 points buying firework 2 leaves 50, saves 50 to entry 9, and after 0.4 s spawns the
	/// effect and sets wizardAnims to 7. With 90 points, firework 3 fails: wizardSpeak becomes 2
	/// and the unchanged count is still written back.
	/// </summary>
	public virtual IEnumerator FWBuying(int fw)
	{
		if (buyingOnce)
		{
			if (fw == 1)
			{
				if (FWpointsCount >= 70)
				{
					// Deducting before the yield lets TextUpdate, called in the same frame, show
					// the new count.
					FWpointsCount -= 70;
					EnaughPoints = true;
					yield return new WaitForSeconds(0.4f);
					StartCoroutine_Auto(CreateFW(1));
					h_wizard.wizardAnims = 6;
				}
				else
				{
					EnaughPoints = false;
					h_wizard.wizardSpeak = 2;
				}
			}
			else
			{
				if (fw == 2)
				{
					if (FWpointsCount >= 100)
					{
						FWpointsCount -= 100;
						EnaughPoints = true;
						yield return new WaitForSeconds(0.4f);
						StartCoroutine_Auto(CreateFW(2));
						h_wizard.wizardAnims = 7;
					}
					else
					{
						EnaughPoints = false;
						h_wizard.wizardSpeak = 2;
					}
				}
				else
				{
					if (fw == 3)
					{
						if (FWpointsCount >= 120)
						{
							FWpointsCount -= 120;
							EnaughPoints = true;
							yield return new WaitForSeconds(0.4f);
							StartCoroutine_Auto(CreateFW(3));
							h_wizard.wizardAnims = 8;
						}
						else
						{
							EnaughPoints = false;
							h_wizard.wizardSpeak = 2;
						}
					}
					else
					{
						if (fw == 4)
						{
							if (FWbrCount >= 20)
							{
								FWbrCount -= 20;
								EnaughPoints = true;
								// No effect is spawned here. Update reacts to fw4once once
								// BrightHouseFXtime has run out.
								fw4once = 1;
							}
							else
							{
								EnaughPoints = false;
								h_wizard.wizardSpeak = 2;
							}
						}
					}
				}
			}
			// On success for fireworks 1 to 3, this runs after the 0.4 s wait; on failure it runs
			// at once.
			if (fw < 4)
			{
				RuntimeServices.SetSlice(saveGame.PlayerOptions[9], string.Empty, new object[]{1, FWpointsCount});
			}
			else
			{
				if (fw == 4)
				{
					RuntimeServices.SetSlice(saveGame.PlayerOptions[10], string.Empty, new object[]{1, FWbrCount});
				}
			}
			saveGame.mustSave = 4;
			buyingOnce = false;
		}
	}
	
	/// <summary>
	/// Hit boxes are centred on each button's world position and compared with the x and y of the
	/// ray origin: buttons 1 to 4 span ±27 by ±24 for hover and ±27 by ±26 for clicks, and cancel
	/// spans ±45 by ±22.
	/// </summary>
	public virtual void buttons()
	{
		if (!(click))
		{
			if (!(ray1.origin.x <= btn1.transform.position.x - 27) && !(ray1.origin.x >= btn1.transform.position.x + 27) && !(ray1.origin.y <= btn1.transform.position.y - 24) && !(ray1.origin.y >= btn1.transform.position.y + 24))
			{
				btn1.renderer.material.mainTexture = ((Texture) (Resources.Load("house_location/textures/gui/fireworks_button1_active")));
				if (soundOnce)
				{
					music_sounds.numSound = 26;
					soundOnce = false;
				}
			}
			else if (ray1.origin.x < btn1.transform.position.x - 27 || (ray1.origin.x > btn1.transform.position.x + 27 || (ray1.origin.y < btn1.transform.position.y - 24 || !(ray1.origin.y <= btn1.transform.position.y + 24))))
			{
				btn1.renderer.material.mainTexture = ((Texture) (Resources.Load("house_location/textures/gui/fireworks_button1")));
			}
			if (!(ray1.origin.x <= btn2.transform.position.x - 27) && !(ray1.origin.x >= btn2.transform.position.x + 27) && !(ray1.origin.y <= btn2.transform.position.y - 24) && !(ray1.origin.y >= btn2.transform.position.y + 24))
			{
				btn2.renderer.material.mainTexture = ((Texture) (Resources.Load("house_location/textures/gui/fireworks_button2_active")));
				if (soundOnce)
				{
					music_sounds.numSound = 26;
					soundOnce = false;
				}
			}
			else if (ray1.origin.x < btn2.transform.position.x - 27 || (ray1.origin.x > btn2.transform.position.x + 27 || (ray1.origin.y < btn2.transform.position.y - 24 || !(ray1.origin.y <= btn2.transform.position.y + 24))))
			{
				btn2.renderer.material.mainTexture = ((Texture) (Resources.Load("house_location/textures/gui/fireworks_button2")));
			}
			if (!(ray1.origin.x <= btn3.transform.position.x - 27) && !(ray1.origin.x >= btn3.transform.position.x + 27) && !(ray1.origin.y <= btn3.transform.position.y - 24) && !(ray1.origin.y >= btn3.transform.position.y + 24))
			{
				btn3.renderer.material.mainTexture = ((Texture) (Resources.Load("house_location/textures/gui/fireworks_button3_active")));
				if (soundOnce)
				{
					music_sounds.numSound = 26;
					soundOnce = false;
				}
			}
			else if (ray1.origin.x < btn3.transform.position.x - 27 || (ray1.origin.x > btn3.transform.position.x + 27 || (ray1.origin.y < btn3.transform.position.y - 24 || !(ray1.origin.y <= btn3.transform.position.y + 24))))
			{
				btn3.renderer.material.mainTexture = ((Texture) (Resources.Load("house_location/textures/gui/fireworks_button3")));
			}
			// Button 4 lights up only when no lockout is running.
			if (!(ray1.origin.x <= btn4.transform.position.x - 27) && !(ray1.origin.x >= btn4.transform.position.x + 27) && !(ray1.origin.y <= btn4.transform.position.y - 24) && !(ray1.origin.y >= btn4.transform.position.y + 24) && !(BrightHouseFXtime > 0))
			{
				btn4.renderer.material.mainTexture = ((Texture) (Resources.Load("house_location/textures/gui/fireworks_button4_active")));
				if (soundOnce)
				{
					music_sounds.numSound = 26;
					soundOnce = false;
				}
			}
			else if (ray1.origin.x < btn4.transform.position.x - 27 || (ray1.origin.x > btn4.transform.position.x + 27 || (ray1.origin.y < btn4.transform.position.y - 24 || !(ray1.origin.y <= btn4.transform.position.y + 24))))
			{
				// While the pointer is away, the texture shows whether the lockout is running.
				if (!(BrightHouseFXtime > 0))
				{
					btn4.renderer.material.mainTexture = ((Texture) (Resources.Load("house_location/textures/gui/fireworks_button4")));
				}
				else
				{
					btn4.renderer.material.mainTexture = ((Texture) (Resources.Load("house_location/textures/gui/fireworks_button4_locked")));
				}
			}
			if (!(ray1.origin.x <= btnCancel.transform.position.x - 45) && !(ray1.origin.x >= btnCancel.transform.position.x + 45) && !(ray1.origin.y <= btnCancel.transform.position.y - 22) && !(ray1.origin.y >= btnCancel.transform.position.y + 22))
			{
				btnCancel.renderer.material.mainTexture = ((Texture) (Resources.Load("house_location/textures/gui/fireworks_btn_active")));
				if (soundOnce)
				{
					music_sounds.numSound = 1;
					soundOnce = false;
				}
			}
			else if (ray1.origin.x < btnCancel.transform.position.x - 45 || (ray1.origin.x > btnCancel.transform.position.x + 45 || (ray1.origin.y < btnCancel.transform.position.y - 22 || !(ray1.origin.y <= btnCancel.transform.position.y + 22))))
			{
				btnCancel.renderer.material.mainTexture = ((Texture) (Resources.Load("house_location/textures/gui/fireworks_btn")));
			}
			// Any hover keeps soundOnce false, and leaving all buttons re-arms it. Its top-edge
			// tests use < rather than the >= negation used above, which gives the same result.
			if (!(ray1.origin.x <= btn1.transform.position.x - 27) && (!(ray1.origin.x >= btn1.transform.position.x + 27) && (!(ray1.origin.y <= btn1.transform.position.y - 24) && ray1.origin.y < btn1.transform.position.y + 24)) || (!(ray1.origin.x <= btn2.transform.position.x - 27) && (!(ray1.origin.x >= btn2.transform.position.x + 27) && (!(ray1.origin.y <= btn2.transform.position.y - 24) && ray1.origin.y < btn2.transform.position.y + 24)) || (!(ray1.origin.x <= btn3.transform.position.x - 27) && (!(ray1.origin.x >= btn3.transform.position.x + 27) && (!(ray1.origin.y <= btn3.transform.position.y - 24) && ray1.origin.y < btn3.transform.position.y + 24)) || (!(ray1.origin.x <= btn4.transform.position.x - 27) && (!(ray1.origin.x >= btn4.transform.position.x + 27) && (!(ray1.origin.y <= btn4.transform.position.y - 24) && ray1.origin.y < btn4.transform.position.y + 24)) || !(ray1.origin.x <= btnCancel.transform.position.x - 45) && !(ray1.origin.x >= btnCancel.transform.position.x + 45) && !(ray1.origin.y <= btnCancel.transform.position.y - 22) && !(ray1.origin.y >= btnCancel.transform.position.y + 22)))))
			{
			}
			else
			{
				soundOnce = true;
			}
			// Only the first hit is taken, checking buttons 1, 2, 3, 4 and then cancel. Cancel
			// does not reset buyingOnce.
			if (Input.GetMouseButtonDown(0) && !(click))
			{
				if (!(ray1.origin.x <= btn1.transform.position.x - 27) && !(ray1.origin.x >= btn1.transform.position.x + 27) && !(ray1.origin.y <= btn1.transform.position.y - 26) && !(ray1.origin.y >= btn1.transform.position.y + 26))
				{
					click = true;
					buyingOnce = true;
					music_sounds.numSound = 2;
				}
				else if (!(ray1.origin.x <= btn2.transform.position.x - 27) && !(ray1.origin.x >= btn2.transform.position.x + 27) && !(ray1.origin.y <= btn2.transform.position.y - 26) && !(ray1.origin.y >= btn2.transform.position.y + 26))
				{
					click = true;
					buyingOnce = true;
					music_sounds.numSound = 2;
				}
				else if (!(ray1.origin.x <= btn3.transform.position.x - 27) && !(ray1.origin.x >= btn3.transform.position.x + 27) && !(ray1.origin.y <= btn3.transform.position.y - 26) && !(ray1.origin.y >= btn3.transform.position.y + 26))
				{
					click = true;
					buyingOnce = true;
					music_sounds.numSound = 2;
				}
				else if (!(ray1.origin.x <= btn4.transform.position.x - 27) && !(ray1.origin.x >= btn4.transform.position.x + 27) && !(ray1.origin.y <= btn4.transform.position.y - 26) && !(ray1.origin.y >= btn4.transform.position.y + 26) && !(BrightHouseFXtime > 0))
				{
					click = true;
					buyingOnce = true;
					music_sounds.numSound = 2;
				}
				else if (!(ray1.origin.x <= btnCancel.transform.position.x - 45) && !(ray1.origin.x >= btnCancel.transform.position.x + 45) && !(ray1.origin.y <= btnCancel.transform.position.y - 22) && !(ray1.origin.y >= btnCancel.transform.position.y + 22))
				{
					btnCancel.renderer.material.mainTexture = ((Texture) (Resources.Load("house_location/textures/gui/fireworks_btn_pressed")));
					click = true;
					music_sounds.numSound = 2;
				}
			}
		}
		// Checked outside the click gate, so the release is handled while click is set. The button
		// under the pointer at release decides the action, not the one pressed.
		if (Input.GetMouseButtonUp(0) && click)
		{
			if (!(ray1.origin.x <= btn1.transform.position.x - 27) && !(ray1.origin.x >= btn1.transform.position.x + 27) && !(ray1.origin.y <= btn1.transform.position.y - 26) && !(ray1.origin.y >= btn1.transform.position.y + 26))
			{
				curBtn = 1;
				StartCoroutine_Auto(FWBuying(1));
				TextUpdate();
				// Fireworks keep the window closing for 9 s. Option 4 uses 3 s.
				StartCoroutine_Auto(btnPreessed(9));
				// Re-evaluated after the purchase so fwEnough reflects the reduced count at once.
				canCreateSpeak();
			}
			else if (!(ray1.origin.x <= btn2.transform.position.x - 27) && !(ray1.origin.x >= btn2.transform.position.x + 27) && !(ray1.origin.y <= btn2.transform.position.y - 26) && !(ray1.origin.y >= btn2.transform.position.y + 26))
			{
				curBtn = 2;
				StartCoroutine_Auto(FWBuying(2));
				TextUpdate();
				StartCoroutine_Auto(btnPreessed(9));
				canCreateSpeak();
			}
			else if (!(ray1.origin.x <= btn3.transform.position.x - 27) && !(ray1.origin.x >= btn3.transform.position.x + 27) && !(ray1.origin.y <= btn3.transform.position.y - 26) && !(ray1.origin.y >= btn3.transform.position.y + 26))
			{
				curBtn = 3;
				StartCoroutine_Auto(FWBuying(3));
				TextUpdate();
				StartCoroutine_Auto(btnPreessed(9));
				canCreateSpeak();
			}
			else if (!(ray1.origin.x <= btn4.transform.position.x - 27) && !(ray1.origin.x >= btn4.transform.position.x + 27) && !(ray1.origin.y <= btn4.transform.position.y - 26) && !(ray1.origin.y >= btn4.transform.position.y + 26) && !(BrightHouseFXtime > 0))
			{
				curBtn = 4;
				StartCoroutine_Auto(FWBuying(4));
				TextBrUpdate();
				StartCoroutine_Auto(btnPreessed(3));
			}
			else if (!(ray1.origin.x <= btnCancel.transform.position.x - 45) && !(ray1.origin.x >= btnCancel.transform.position.x + 45) && !(ray1.origin.y <= btnCancel.transform.position.y - 22) && !(ray1.origin.y >= btnCancel.transform.position.y + 22))
			{
				// Cancel closes immediately, without btnPreessed's delay or wizard animation, and
				// unlocks the shop menu.
				click = false;
				FWwindow = 0;
				animation.Play("GUI_fw_out");
				h_menu_shop.menuShopLock = false;
				music_sounds.numSound = 8;
			}
			soundOnce = true;
		}
	}
	
	public virtual void Update()
	{
		// The ray is refreshed every frame, even while the window is closed, so buttons() always
		// sees the current pointer.
		ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (FWwindow == 1 && animUp)
		{
			animation.Play("GUI_fw_in");
			animUp = false;
			music_sounds.numSound = 7;
		}
		else
		{
			if (FWwindow == 0 || FWwindow == 2)
			{
				animUp = true;
			}
		}
		if (FWwindow == 1)
		{
			buttons();
		}
		canCreateSpeak();
		// While the lockout runs, the post-purchase timer is kept at zero.
		if (!(BrightHouseFXtime <= 0))
		{
			BrightHouseFXtime -= Time.deltaTime;
			delayBrFx = 0;
			delayBrOnce = 0;
		}
		else
		{
			if (fw4once == 1)
			{
				delayBrFx += Time.deltaTime;
				// Timeline after a bright purchase: on the first frame past 0.4 s, wizardAnims
				// becomes 14. Past 2 s, the 900-second lockout starts and fw4once is cleared.
				if (!(delayBrFx <= 0.4f) && delayBrOnce == 0)
				{
					h_wizard.wizardAnims = 14;
					delayBrOnce = 1;
				}
				else
				{
					if (!(delayBrFx <= 2))
					{
						BrightHouseFXtime = 900;
						fw4once = 0;
					}
				}
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
