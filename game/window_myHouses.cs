/*
 * Runs a house-selection window. Each frame it casts the pointer into the scene, hit-tests
 * rectangles around the Cancel, three house and OK buttons, and swaps their textures on hover and
 * press. It acts on mouse release. Picking a house stores its index in EnterYourName.currentHouse
 * and player option slot 5, then requests a save. If the house's stored name is "Need Name", a
 * name window appears first, and its OK writes newName into option slot 2 or 3. Setting the static
 * wHouses flag opens the window.
 */
using System;
using UnityEngine;
using Array = UnityScript.Lang.Array;
[Serializable]
public partial class window_myHouses : MonoBehaviour {
	/// <summary>
	/// Set by other code to open the window; Update plays the opening animations and clears it the
	/// same frame.
	/// </summary>
	[NonSerialized]
	public static bool wHouses;
	
	private UnityEngine.Transform windowH;
	
	private UnityEngine.Transform Cancel;
	
	private UnityEngine.Transform darkBack;
	
	private UnityEngine.Transform myHouse1;
	
	private UnityEngine.Transform myHouse2;
	
	private UnityEngine.Transform myHouse3;
	
	private UnityEngine.Transform name02;
	
	private UnityEngine.Transform name03;
	
	private UnityEngine.Transform activeName;
	
	private UnityEngine.Transform windowName;
	
	private UnityEngine.Transform nameOK;
	
	/// <summary>
	/// True while the name window is shown; buttons then ignores hover, press and release on Cancel
	/// and the houses.
	/// </summary>
	private bool enterNameLock;
	
	public UnityEngine.GUIStyle textStyle2;
	
	/// <summary>
	/// The name that OK stores; it is reset to "Enter Name" after each store.
	/// </summary>
	private string newName;
	
	/// <summary>
	/// Rebuilt from the mouse each frame; only origin.x and origin.y are used, compared against the
	/// buttons' world positions.
	/// </summary>
	private UnityEngine.Ray ray1;
	
	/// <summary>
	/// Set by a press in buttons and cleared by any release; while set, hover textures are frozen
	/// so the pressed texture stays visible.
	/// </summary>
	private bool click;
	
	private bool clickOK;
	
	/// <summary>
	/// Number of extra houses unlocked, read from option slot 6: at 0 houses 2 and 3 are locked,
	/// and at 1 house 3 is locked.
	/// </summary>
	private int haveHousesHere;
	
	/// <summary>
	/// Remembers which button last played the hover sound (1 Cancel, 2 to 4 houses, 5 OK), so the
	/// sound plays once per entry, not every frame.
	/// </summary>
	private int soundOnce;
	
	public int XX1;
	
	public int YY1;
	
	public int XX2;
	
	public int YY2;
	
	private int moreLength;
	
	private float lengthtime;
	
	public window_myHouses()
	{
		this.newName = "Enter Name";
		this.XX1 = -13;
		this.XX2 = -15;
	}
	
	static window_myHouses()
	{
	}
	
	/// <summary>
	/// Looks up child transforms by path; a missing child leaves its field null, and the first use
	/// of that field then throws.
	/// </summary>
	public virtual void Start()
	{
		this.windowH = this.transform.Find("window_Houses");
		this.Cancel = this.transform.Find("window_Houses/Cancel");
		this.darkBack = this.transform.Find("window_Houses/darkBack");
		this.myHouse1 = this.transform.Find("window_Houses/myHouse1");
		this.myHouse2 = this.transform.Find("window_Houses/myHouse2");
		this.myHouse3 = this.transform.Find("window_Houses/myHouse3");
		this.name02 = this.transform.Find("window_Houses/name02");
		this.name03 = this.transform.Find("window_Houses/name03");
		this.activeName = this.transform.Find("window_Houses/active");
		this.windowName = this.transform.Find("window_name");
		this.nameOK = this.transform.Find("window_name/OK");
	}
	
	/// <summary>
	/// Shortens newName in two steps. First, an even-length name made of one half repeated twice is
	/// cut to that half. Then anything longer than 10 characters is cut to its first 10.
	/// </summary>
	public virtual void changeLength()
	{
		int half = (int)(this.newName.Length * 0.5f);
		int matches = 0;
		var prefix = String.Empty;
		var shortName = String.Empty;
		// Only even lengths are checked; for example "abcdeabcde" has length 10 and half 5, all 5
		// pairs match, and it becomes "abcde".
		if (half * 2 == this.newName.Length)
		{
			int compareLength;
			if (this.moreLength > 1)
			{
				compareLength = (int)((this.newName.Length + this.moreLength) * 0.5f);
			}
			else
			{
				compareLength = half;
			}
			for (int i = 0; i < compareLength; i++)
			{
				// Pairs whose second index would lie past the end are counted as matches rather
				// than compared.
				if (i + compareLength <= this.newName.Length)
				{
					if (this.newName[i] == this.newName[i + compareLength])
					{
						matches++;
					}
				}
				else
				{
					matches++;            
				}
			}
			if (matches == compareLength)
			{
				for (int j = 0; j < compareLength; j++)
				{
					prefix = prefix + this.newName[j];
				}				
				this.newName = prefix;				
			}
		}		
		// For example, a 14-character name keeps characters 0 to 9.
		if (this.newName.Length > 10)
		{
			for (int k = 0; k < 10; k++)
			{
				shortName = shortName + this.newName[k];
			}
			this.newName = shortName;			
		}		
	}
	
	/// <summary>
	/// Moves the highlight marker to x -170, 0 or 170 for house 0, 1 or 2; any other value leaves
	/// it where it is.
	/// </summary>
	public virtual void activeNamePos()
	{
		if (EnterYourName.currentHouse == 0)
		{
			Vector3 position = this.activeName.transform.localPosition;
			position.x = -170;
			this.activeName.transform.localPosition = position;
		}
		else if (EnterYourName.currentHouse == 1)
		{
			Vector3 position = this.activeName.transform.localPosition;
			position.x = 0;
			this.activeName.transform.localPosition = position;
		}
		else if (EnterYourName.currentHouse == 2)
		{
			Vector3 position = this.activeName.transform.localPosition;
			position.x = 170;
			this.activeName.transform.localPosition = position;
		}
	}
	
	/// <summary>
	/// Refreshes the locked state each time the window opens. Houses beyond the unlocked count get
	/// the locked texture and the label "Locked". Unlocked houses 2 and 3 show names from option
	/// slots 2 and 3. A count above 2 changes nothing.
	/// </summary>
	public virtual void LockedTex()
	{
		this.haveHousesHere = Convert.ToInt32(((Array)saveGame.PlayerOptions[6])[1]);
		if (this.haveHousesHere == 0)
		{
			this.myHouse2.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_MyHouses_locked");
			this.myHouse3.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_MyHouses_locked");
			((TextMesh)this.name02.GetComponent(typeof(TextMesh))).text = "Locked";
			((TextMesh)this.name03.GetComponent(typeof(TextMesh))).text = "Locked";
		}
		else if (this.haveHousesHere == 1)
		{
			this.myHouse3.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_MyHouses_locked");
			((TextMesh)this.name02.GetComponent(typeof(TextMesh))).text = ((string)((Array)saveGame.PlayerOptions[2])[1]);
		}
		else if (this.haveHousesHere == 2)
		{
			((TextMesh)this.name02.GetComponent(typeof(TextMesh))).text = ((string)((Array)saveGame.PlayerOptions[2])[1]);
			((TextMesh)this.name03.GetComponent(typeof(TextMesh))).text = ((string)((Array)saveGame.PlayerOptions[3])[1]);
		}
	}
	
	/// <summary>
	/// Handles the name window's OK button, whose hit box reaches 43 units sideways and 25 up and
	/// down from its centre. Hover and press are skipped while clickOK is set, and a release over
	/// the box stores the name.
	/// </summary>
	public virtual void btnOK()
	{
		if (!this.clickOK)
		{
			if (ray1.origin.x > this.nameOK.transform.position.x - 43 && (ray1.origin.x < this.nameOK.transform.position.x + 43 && (ray1.origin.y > this.nameOK.transform.position.y - 25 && ray1.origin.y < this.nameOK.transform.position.y + 25)))
			{
				this.nameOK.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_OK_active");
				if (this.soundOnce != 5)
				{
					music_sounds_sm.numSoundSM = 1;				
					this.soundOnce = 5;
				}
			}
			else if (ray1.origin.x < this.nameOK.transform.position.x - 43 || (ray1.origin.x > this.nameOK.transform.position.x + 43 || (ray1.origin.y < this.nameOK.transform.position.y - 25 || ray1.origin.y > this.nameOK.transform.position.y + 25)))
			{
				this.nameOK.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_OK");
				if (this.soundOnce == 5)
				{
					this.soundOnce = 0;
				}
			}
			if (Input.GetMouseButtonDown(0) && (ray1.origin.x > this.nameOK.transform.position.x - 43 && (ray1.origin.x < this.nameOK.transform.position.x + 43 && (ray1.origin.y > this.nameOK.transform.position.y - 25 && ray1.origin.y < this.nameOK.transform.position.y + 25))))
			{
				this.nameOK.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_OK_pressed");
				this.clickOK = true;
				music_sounds_sm.numSoundSM = 2;
			}
		}
		if (Input.GetMouseButtonUp(0))
		{
			if (ray1.origin.x > this.nameOK.transform.position.x - 43 && (ray1.origin.x < this.nameOK.transform.position.x + 43 && (ray1.origin.y > this.nameOK.transform.position.y - 25 && ray1.origin.y < this.nameOK.transform.position.y + 25)))
			{
				this.windowH.animation.Play("wExit_2");
				this.darkBack.animation.Play("wExit_back_2");
				window_options.optionsLock = false;			
				// The name window is hidden by moving it to y 1111. Every OK hit test reads
				// nameOK's current position, so the box moves away with it.
				Vector3 position = this.windowName.transform.position;
				position.y = 1111;
				this.windowName.transform.position = position;
				this.enterNameLock = false;
				music_sounds_sm.numSoundSM = 6;
				// The name goes to the house whose prompt opened, the current one: slot 2 for
				// house 2, slot 3 for house 3.
				if (EnterYourName.currentHouse == 1)
				{
					((TextMesh)this.name02.GetComponent(typeof(TextMesh))).text = this.newName;
					((Array)saveGame.PlayerOptions[2])[1] = this.newName;
					this.newName = "Enter Name";
					// A value of 4 in mustSave asks the save code to write the player file, which holds
					// the name.
					saveGame.mustSave = 4;
				}
				else if (EnterYourName.currentHouse == 2)
				{
					((TextMesh)this.name03.GetComponent(typeof(TextMesh))).text = this.newName;
					((Array)saveGame.PlayerOptions[3])[1] = this.newName;
					this.newName = "Enter Name";
					saveGame.mustSave = 4;
				}
			}
			// Any release clears clickOK, whether or not it was over OK.
			this.clickOK = false;
		}
	}
	
	/// <summary>
	/// Handles Cancel, whose box reaches 43 by 25 units from its centre, and the three houses,
	/// whose boxes reach 70 by 55 units. Hover and press run only with no press held and the name
	/// window closed. On a press, the first box that matches wins, in the order Cancel, house 1,
	/// house 2, house 3.
	/// </summary>
	public virtual void buttons()
	{
		if (!this.click && !this.enterNameLock)
		{
			if (ray1.origin.x > this.Cancel.transform.position.x - 43 && (ray1.origin.x < this.Cancel.transform.position.x + 43 && (ray1.origin.y > this.Cancel.transform.position.y - 25 && ray1.origin.y < this.Cancel.transform.position.y + 25)))
			{
				this.Cancel.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_Cancel_active");
				if (this.soundOnce != 1)
				{
					music_sounds_sm.numSoundSM = 1;					
					this.soundOnce = 1;
				}
			}
			else if (ray1.origin.x < this.Cancel.transform.position.x - 43 || (ray1.origin.x > this.Cancel.transform.position.x + 43 || (ray1.origin.y < this.Cancel.transform.position.y - 25 || ray1.origin.y > this.Cancel.transform.position.y + 25)))
			{
				this.Cancel.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_Cancel");
				if (this.soundOnce == 1)
				{
					this.soundOnce = 0;
				}
			}
			if (ray1.origin.x > this.myHouse1.transform.position.x - 70 && (ray1.origin.x < this.myHouse1.transform.position.x + 70 && (ray1.origin.y > this.myHouse1.transform.position.y - 55 && ray1.origin.y < this.myHouse1.transform.position.y + 55)))
			{
				this.myHouse1.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_MyHouses_active");
				if (this.soundOnce != 2)
				{
					music_sounds_sm.numSoundSM = 1;					
					this.soundOnce = 2;
				}
			}
			else if (ray1.origin.x < this.myHouse1.transform.position.x - 70 || (ray1.origin.x > this.myHouse1.transform.position.x + 70 || (ray1.origin.y < this.myHouse1.transform.position.y - 55 || ray1.origin.y > this.myHouse1.transform.position.y + 55)))
			{
				this.myHouse1.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_MyHouses");
				if (this.soundOnce == 2)
				{
					this.soundOnce = 0;
				}
			}			
			// Hover on house 2 needs at least one unlocked house, and house 3 needs two, so locked
			// buttons never light up.
			if (ray1.origin.x > this.myHouse2.transform.position.x - 70 && (ray1.origin.x < this.myHouse2.transform.position.x + 70 && (ray1.origin.y > this.myHouse2.transform.position.y - 55 && ray1.origin.y < this.myHouse2.transform.position.y + 55 && this.haveHousesHere > 0)))
			{
				this.myHouse2.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_MyHouses_active");
				if (this.soundOnce != 3)
				{
					music_sounds_sm.numSoundSM = 1;					
					this.soundOnce = 3;
				}
			}
			else if (ray1.origin.x < this.myHouse2.transform.position.x - 70 || (ray1.origin.x > this.myHouse2.transform.position.x + 70 || (ray1.origin.y < this.myHouse2.transform.position.y - 55 || ray1.origin.y > this.myHouse2.transform.position.y + 55)))
			{
				// Leaving a locked house does not reset its texture, which keeps the locked image
				// that LockedTex set.
				if (this.haveHousesHere > 0)
				{
					this.myHouse2.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_MyHouses");
					if (this.soundOnce == 3)
					{
						this.soundOnce = 0;
					}
				}
			}
			if (ray1.origin.x > this.myHouse3.transform.position.x - 70 && (ray1.origin.x < this.myHouse3.transform.position.x + 70 && (ray1.origin.y > this.myHouse3.transform.position.y - 55 && ray1.origin.y < this.myHouse3.transform.position.y + 55 && this.haveHousesHere > 1)))
			{
				this.myHouse3.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_MyHouses_active");
				if (this.soundOnce != 4)
				{
					music_sounds_sm.numSoundSM = 1;					
					this.soundOnce = 4;
				}
			}
			else if (ray1.origin.x < this.myHouse3.transform.position.x - 70 || (ray1.origin.x > this.myHouse3.transform.position.x + 70 || (ray1.origin.y < this.myHouse3.transform.position.y - 55 || ray1.origin.y > this.myHouse3.transform.position.y + 55)))
			{
				if (this.haveHousesHere > 1)
				{
					this.myHouse3.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_MyHouses");
					if (this.soundOnce == 4)
					{
						this.soundOnce = 0;
					}
				}
			}
			if (Input.GetMouseButtonDown(0))
			{
				if (ray1.origin.x > this.Cancel.transform.position.x - 43 && (ray1.origin.x < this.Cancel.transform.position.x + 43 && (ray1.origin.y > this.Cancel.transform.position.y - 25 && ray1.origin.y < this.Cancel.transform.position.y + 25)))
				{
					this.Cancel.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_Cancel_pressed");
					this.click = true;
					music_sounds_sm.numSoundSM = 2;
				}
				else if (ray1.origin.x > this.myHouse1.transform.position.x - 70 && (ray1.origin.x < this.myHouse1.transform.position.x + 70 && (ray1.origin.y > this.myHouse1.transform.position.y - 55 && ray1.origin.y < this.myHouse1.transform.position.y + 55)))
				{
					this.myHouse1.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_MyHouses_pressed");
					this.click = true;
					music_sounds_sm.numSoundSM = 2;
				}
				else if (ray1.origin.x > this.myHouse2.transform.position.x - 70 && (ray1.origin.x < this.myHouse2.transform.position.x + 70 && (ray1.origin.y > this.myHouse2.transform.position.y - 55 && (ray1.origin.y < this.myHouse2.transform.position.y + 55 && this.haveHousesHere > 0))))
				{
					this.myHouse2.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_MyHouses_pressed");
					this.click = true;
					music_sounds_sm.numSoundSM = 2;
				}
				else if (ray1.origin.x > this.myHouse3.transform.position.x - 70 && (ray1.origin.x < this.myHouse3.transform.position.x + 70 && (ray1.origin.y > this.myHouse3.transform.position.y - 55 && (ray1.origin.y < this.myHouse3.transform.position.y + 55 && this.haveHousesHere > 1))))
				{
					this.myHouse3.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_MyHouses_pressed");
					this.click = true;
					music_sounds_sm.numSoundSM = 2;
				}
			}
		}
		// Releases are checked without the click flag. A release over a button acts even if the
		// press began elsewhere, and every release clears click.
		if (Input.GetMouseButtonUp(0))
		{
			// Every release branch also requires the name window to be closed, so a release meant
			// for OK does not select a house.
			if (ray1.origin.x > this.Cancel.transform.position.x - 43 && (ray1.origin.x < this.Cancel.transform.position.x + 43 && (ray1.origin.y > this.Cancel.transform.position.y - 25 && (ray1.origin.y < this.Cancel.transform.position.y + 25 && !this.enterNameLock))))
			{
				this.Cancel.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_Cancel");
				this.windowH.animation.Play("wExit_2");
				this.darkBack.animation.Play("wExit_back_2");
				window_options.optionsLock = false;
				music_sounds_sm.numSoundSM = 6;
			}
			else if (ray1.origin.x > this.myHouse1.transform.position.x - 70 && (ray1.origin.x < this.myHouse1.transform.position.x + 70 && (ray1.origin.y > this.myHouse1.transform.position.y - 55 && (ray1.origin.y < this.myHouse1.transform.position.y + 55 && !this.enterNameLock))))
			{
				this.myHouse1.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_MyHouses");
				this.windowH.animation.Play("wExit_2");
				this.darkBack.animation.Play("wExit_back_2");
				window_options.optionsLock = false;
				// House 1 never asks for a name. Selecting it resets the elements pointer to 0 and
				// requests a save, as the other houses do.
				EnterYourName.currentHouse = 0;
				music_sounds_sm.numSoundSM = 6;
				((Array)saveGame.PlayerOptions[5])[1] = 0;
				menu_element_globals.elementsPointer = 0;
				saveGame.mustSave = 4;
			}
			else if (ray1.origin.x > this.myHouse2.transform.position.x - 70 && (ray1.origin.x < this.myHouse2.transform.position.x + 70 && (ray1.origin.y > this.myHouse2.transform.position.y - 55 && (ray1.origin.y < this.myHouse2.transform.position.y + 55 && this.haveHousesHere > 0 && !this.enterNameLock))))
			{
				this.myHouse2.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_MyHouses");
				// The stored name is compared with the text "Need Name". A match opens the name
				// window at y -210 instead of closing the house window.
				if (object.Equals(((Array)saveGame.PlayerOptions[2])[1], "Need Name"))
				{
					Vector3 position = this.windowName.transform.position;
					position.y = -210;
					this.windowName.transform.position = position;
					this.enterNameLock = true;
					music_sounds_sm.numSoundSM = 9;
				}
				else
				{
					this.windowH.animation.Play("wExit_2");
					this.darkBack.animation.Play("wExit_back_2");
					window_options.optionsLock = false;
					music_sounds_sm.numSoundSM = 6;
				}
				// currentHouse is set in both branches, so the later OK in btnOK writes the name
				// to this house's slot.
				EnterYourName.currentHouse = 1;
				((Array)saveGame.PlayerOptions[5])[1] = 1;
				menu_element_globals.elementsPointer = 0;
				saveGame.mustSave = 4;
			}
			else if (ray1.origin.x > this.myHouse3.transform.position.x - 70 && (ray1.origin.x < this.myHouse3.transform.position.x + 70 && (ray1.origin.y > this.myHouse3.transform.position.y - 55 && (ray1.origin.y < this.myHouse3.transform.position.y + 55 && this.haveHousesHere > 1 && !this.enterNameLock))))
			{
				this.myHouse3.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_MyHouses");
				if (object.Equals(((Array)saveGame.PlayerOptions[3])[1], "Need Name"))
				{
					Vector3 position = this.windowName.transform.position;
					position.y = -210;
					this.windowName.transform.position = position;
					this.enterNameLock = true;
					music_sounds_sm.numSoundSM = 9;
				}
				else
				{
					this.windowH.animation.Play("wExit_2");
					this.darkBack.animation.Play("wExit_back_2");
					window_options.optionsLock = false;
					music_sounds_sm.numSoundSM = 6;
				}
				EnterYourName.currentHouse = 2;
				((Array)saveGame.PlayerOptions[5])[1] = 2;
				menu_element_globals.elementsPointer = 0;
				saveGame.mustSave = 4;
			}
			this.click = false;
		}
	}
	
	/// <summary>
	/// Each frame the ray is rebuilt first, so every hit test below uses the current pointer. btnOK
	/// runs before buttons, so a release on OK clears enterNameLock before buttons tests that same
	/// release. activeNamePos then moves the marker to the house that may have just been chosen.
	/// </summary>
	public virtual void Update()
	{
		this.ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (window_myHouses.wHouses)
		{
			// Textures and labels are refreshed before the opening animation, so the window opens
			// with the current unlock state.
			this.LockedTex();
			this.windowH.animation.Play("wExit_1");
			this.darkBack.animation.Play("wExit_back_1");
			window_myHouses.wHouses = false;
			music_sounds_sm.numSoundSM = 5;
		}
		this.btnOK();
		this.buttons();
		this.activeNamePos();        
	}
	
	public virtual void Main()
	{
	}
}
