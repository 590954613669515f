/*
 * Runs a profile-selection screen with a welcome line, a ten-row player list, a new-name window
 * and a delete confirmation. Names live in saveGame.PlayerList10, where "noName" marks an empty
 * slot, and the chosen profile is mirrored in saveGame.lastData[1] and the static currentName.
 * Each frame Update builds a mouse ray, runs one-time startup branches and warning timers, then
 * calls playerListClick, starts the buttons coroutine, and updates the highlight and row
 * visibility. buttons hit-tests the ray against fixed boxes around each button; adding a name goes
 * through newPlayerName's checks, and deleting goes through moveList and writeList. Start must run
 * first, since every Transform field is found there.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public partial class EnterYourName : MonoBehaviour
{
	/// <summary>
	/// Static, so every instance and every other script share one value; "noName" means no profile
	/// is chosen. Start loads it from saveGame.lastData[1], and buttons replaces it when a profile
	/// is confirmed or deleted.
	/// </summary>
	[System.NonSerialized]
	public static string currentName;

	/// <summary>
	/// Appended after the name in the per-house element keys that SaveFirstTime writes; no code
	/// shown here changes it.
	/// </summary>
	[System.NonSerialized]
	public static int currentHouse;

	private string LastPlayer;

	public GUIStyle textStyle;

	/// <summary>
	/// Text of the name being created. "Enter Name" is the placeholder that newPlayerName rejects,
	/// and both canCreateNewPlayer and the welcomeChange step in Update put it back.
	/// </summary>
	private string newName="Enter Name";

	/// <summary>
	/// Found at window_all/OK. Its hit box reaches 50 to either side in x and 25 in y.
	/// </summary>
	private Transform OK;

	private Transform welcomeText;

	private Transform clickText;

	/// <summary>
	/// Name-entry window. It is shown by setting its world y to 200 and is moved to y 1111 after a
	/// name is accepted.
	/// </summary>
	private Transform windowAll;

	private bool windowName;

	/// <summary>
	/// Player-list window, moved by its win_players_down and win_players_up animations. Update
	/// calls nameHide only while its world y is below 360, and newPlayerName and the OK release
	/// compare its local y with 250.
	/// </summary>
	private Transform windowPlayers;

	private Transform OKsmall;

	private Transform Cancel;

	private Transform plus;

	private Transform minus;

	/// <summary>
	/// Highlight bar that textActiveGlow places on the selected row.
	/// </summary>
	private Transform activeText;

	private Transform textPlayer1;

	private Transform textPlayer2;

	private Transform textPlayer3;

	private Transform textPlayer4;

	private Transform textPlayer5;

	private Transform textPlayer6;

	private Transform textPlayer7;

	private Transform textPlayer8;

	private Transform textPlayer9;

	private Transform textPlayer10;

	/// <summary>
	/// Warning line in the name window, used for warningsAnim codes 1 and 3.
	/// </summary>
	private Transform textWarnings;

	/// <summary>
	/// Warning line in the player list, used for warningsAnim code 2.
	/// </summary>
	private Transform textWarnings2;

	/// <summary>
	/// Asks Update to rewrite the welcome text on its next run and to reset newName.
	/// </summary>
	private bool welcomeChange;

	/// <summary>
	/// Rebuilt from the mouse position at the start of every Update; only origin.x and origin.y are
	/// compared with button positions.
	/// </summary>
	private Ray ray1;

	/// <summary>
	/// True from a press on any button until that press's release is handled. While it is true,
	/// buttons skips its hover texture updates, so the pressed texture stays.
	/// </summary>
	private bool click;

	private bool animWindow;

	/// <summary>
	/// Selected row, 1 to 10, or 0 for none. When the delete is confirmed it indexes PlayerList10
	/// as nameActive - 1, so the minus button opens the delete window only when it is not 0.
	/// </summary>
	private int nameActive=0;

	/// <summary>
	/// Copy of the ten row texts, kept by writeList and searched by activeName. It holds ten
	/// entries only after the first writeList call.
	/// </summary>
	private Array NameList=new Array();

	/// <summary>
	/// True until writeList has pushed the first ten entries into NameList; after that, writeList
	/// overwrites them in place.
	/// </summary>
	private bool firstLook=true;

	/// <summary>
	/// Warning code shown by Update: 1 means the name already exists, 2 means the list is full, 3
	/// means a forbidden character, and 0 means no warning.
	/// </summary>
	private int warningsAnim=0;

	/// <summary>
	/// Seconds since the current warning began; Update fades the warning after 2 and clears the
	/// code after 3.
	/// </summary>
	private float warningsTime=0;

	/// <summary>
	/// Id of the button whose hover sound last played: 1 OK, 2 small OK, 3 Cancel, 4 plus, 5 minus,
	/// 6 delete OK, 7 delete Cancel, 0 none. It makes the sound play once each time the ray enters
	/// a box.
	/// </summary>
	private int soundOnce=0;

	/// <summary>
	/// Delete confirmation window, shown at world y 200 and moved to y 999 when closed.
	/// </summary>
	private Transform windowDelete;

	private Transform delOk;

	private Transform delCancel;

	private string keyName;

	public int XX1=-13;

	public int YY1;

	public int XX2=-15;

	public int YY2;

	private int moreLength=0;

	private float lengthtime=0f;

	/// <summary>
	/// Keeps newPlayerName on the first empty slot it meets; the OK release clears it after each
	/// attempt so the next attempt can choose a slot again.
	/// </summary>
	private bool choiceLock=false;

	/// <summary>
	/// Set by any failed check in newPlayerName, blackList or checkFileExist, and cleared only when
	/// a name is stored. The OK release reads it to decide whether to save and unlock the list.
	/// </summary>
	private bool checkLock=false;

	/// <summary>
	/// True while the name window or the delete window is open. It stops the list buttons and
	/// textActiveGlow from reacting.
	/// </summary>
	private bool playerListLock=false;

	/// <summary>
	/// Name on the row last clicked, which the small OK makes current. It can be "noName" when an
	/// empty row is clicked.
	/// </summary>
	private string selectName;

	/// <summary>
	/// First-run state: 0 means no name window has been opened yet, 1 means Update opened it
	/// because slot 0 was empty, and 2 means the first OK release has happened. moveList sets it
	/// back to 0 when slot 0 becomes empty.
	/// </summary>
	private int firstPlay=0;

	/// <summary>
	/// Latch for Update's one-time release of optionsLock when a selected profile already exists.
	/// </summary>
	private int firstStart=0;

	/// <summary>
	/// Latch for Update's one-time opening of the player list when profiles exist but none is
	/// selected.
	/// </summary>
	private int firstPlayerList=0;

	public virtual void Start()
	{
		// The rows must be found before the writeList call below, which reads all ten.
		textPlayer1 = transform.Find("window_Players/text_player1");
		textPlayer2 = transform.Find("window_Players/text_player2");
		textPlayer3 = transform.Find("window_Players/text_player3");
		textPlayer4 = transform.Find("window_Players/text_player4");
		textPlayer5 = transform.Find("window_Players/text_player5");
		textPlayer6 = transform.Find("window_Players/text_player6");
		textPlayer7 = transform.Find("window_Players/text_player7");
		textPlayer8 = transform.Find("window_Players/text_player8");
		textPlayer9 = transform.Find("window_Players/text_player9");
		textPlayer10 = transform.Find("window_Players/text_player10");
		textWarnings = transform.Find("window_all/warning");
		textWarnings2 = transform.Find("window_Players/warning");
		windowDelete = transform.Find("window_delete");
		delOk = transform.Find("window_delete/OK");
		delCancel = transform.Find("window_delete/Cancel");
		currentName = (string)saveGame.lastData[1];
		selectName = (string)saveGame.lastData[1];
		h_menu_shop.menuShopLock = false;
		// Calling writeList here fills NameList with its ten entries before activeName, reached
		// from buttons, can index it.
		writeList();
		OK = transform.Find("window_all/OK");
		windowAll = transform.Find("window_all");
		windowPlayers = transform.Find("window_Players");
		welcomeText = transform.Find("text_welcome");
		clickText = transform.Find("text_clickHere");
		OKsmall = transform.Find("window_Players/OK");
		Cancel = transform.Find("window_Players/Cancel");
		minus = transform.Find("window_Players/minus");
		plus = transform.Find("window_Players/plus");
		activeText = transform.Find("window_Players/active");
		// With no selected profile, the greeting is shown without a name.
		if(currentName != "noName")
		{
			welcomeText.GetComponent<TextMesh>().text = "Welcome, " + currentName;
		}
		else
		{
			if(currentName == "noName")
			{
				welcomeText.GetComponent<TextMesh>().text = "Welcome, ";
			}
		}
		// Warnings start blank; Update fills them only while warningsAnim is set.
		textWarnings.GetComponent<TextMesh>().text = string.Empty;
		textWarnings2.GetComponent<TextMesh>().text = string.Empty;
	}

	/// <summary>
	/// Shortens newName. If its length is even and its first half repeats as the second half, one
	/// copy is kept; then anything past 10 characters is cut. For "abcabc", half is 3, all three
	/// pairs match, and the result is "abc"; for "abcdefghijkl", nothing repeats and the first 10
	/// characters stay.
	/// </summary>
	public virtual void changeLength()
	{
		int half = (int)(newName.Length * 0.5f);
		int matches = 0;
		string prefix = string.Empty;
		string shortName = string.Empty;
		int compareLength;
		if(half * 2 == newName.Length)
		{
			// When moreLength exceeds 1, the compared span widens to (length + moreLength) / 2,
			// and positions whose partner lies past the end count as matching.
			if(moreLength > 1)
			{
				compareLength = (int)((newName.Length + moreLength) * 0.5f);
			}
			else
			{
				compareLength = half;
			}
			for(int i = 0; i < compareLength; i++)
			{
				if(i + compareLength <= newName.Length)
				{
					if(newName[i] == newName[i + compareLength])
					{
						matches++;
					}
				}
				else
				{
					matches++;
				}
			}
			if(matches == compareLength)
			{
				for(int j = 0; j < compareLength; j++)
				{
					prefix = prefix + newName[j];
				}
				newName = prefix;
			}
		}
		// The cut comes after the halving, so "abcdefghijabcdefghij" (20 characters) is halved to
		// "abcdefghij" and then needs no cut.
		if(newName.Length > 10)
		{
			for(int k = 0; k < 10; k++)
			{
				shortName = shortName + newName[k];
			}
			newName = shortName;
		}
	}

	/// <summary>
	/// Returns true when the name is free, meaning no &lt;name&gt;.xml exists in
	/// Application.persistentDataPath; a taken name sets warning code 1 and checkLock.
	/// newPlayerName calls it only after blackList has passed.
	/// </summary>
	public virtual bool checkFileExist(string name)
	{
		string path = Application.persistentDataPath + "/" + name + ".xml";
		int nameFree;
		if(File.Exists(path))
		{
			warningsAnim = 1;
			checkLock = true;
			nameFree = 0;
		}
		else
		{
			nameFree = 1;
		}
		return nameFree != 0;
	}

	/// <summary>
	/// Writes starting PlayerPrefs values for currentName. Each key is a fixed prefix with the name
	/// appended, and the el keys also get currentHouse, so with name "abc" and house 0 the clock
	/// key is "elClockabc0". Level starts at 1, StudyCount at 1000, addMode at 1, both HouseName
	/// entries at "Locked", and the rest at 0. currentName must already be the new profile, or
	/// another profile's values are overwritten.
	/// </summary>
	public virtual void SaveFirstTime()
	{
		PlayerPrefs.SetInt("movie" + currentName,0);
		PlayerPrefs.SetString("HouseName2" + currentName,"Locked");
		PlayerPrefs.SetString("HouseName3" + currentName,"Locked");
		PlayerPrefs.SetInt("HouseHave" + currentName,0);
		PlayerPrefs.SetInt("LastHouse" + currentName,0);
		PlayerPrefs.SetInt("allPointsCount" + currentName,0);
		PlayerPrefs.SetInt("Level" + currentName,1);
		PlayerPrefs.SetInt("elClock" + currentName + currentHouse,0);
		PlayerPrefs.SetInt("elColumn" + currentName + currentHouse,0);
		PlayerPrefs.SetInt("elDoor" + currentName + currentHouse,0);
		PlayerPrefs.SetInt("elElements" + currentName + currentHouse,0);
		PlayerPrefs.SetInt("elFlowers" + currentName + currentHouse,0);
		PlayerPrefs.SetInt("elGround" + currentName + currentHouse,0);
		PlayerPrefs.SetInt("elLamps" + currentName + currentHouse,0);
		PlayerPrefs.SetInt("elRoof" + currentName + currentHouse,0);
		PlayerPrefs.SetInt("elStairs" + currentName + currentHouse,0);
		PlayerPrefs.SetInt("elSteps" + currentName + currentHouse,0);
		PlayerPrefs.SetInt("elWalls" + currentName + currentHouse,0);
		PlayerPrefs.SetInt("elWindow" + currentName + currentHouse,0);
		PlayerPrefs.SetInt("elWps" + currentName + currentHouse,0);
		PlayerPrefs.SetInt("elWpsGround" + currentName + currentHouse,0);
		PlayerPrefs.SetInt("FWpoints" + currentName,0);
		PlayerPrefs.SetInt("Acheve3Houses" + currentName,0);
		PlayerPrefs.SetInt("Acheve10levels" + currentName,0);
		PlayerPrefs.SetInt("Acheve50bombs" + currentName,0);
		PlayerPrefs.SetInt("AcheveClear" + currentName,0);
		PlayerPrefs.SetInt("AcheveClock" + currentName,0);
		PlayerPrefs.SetInt("AcheveCrystal" + currentName,0);
		PlayerPrefs.SetInt("AcheveFireworks" + currentName,0);
		PlayerPrefs.SetInt("AcheveHouse" + currentName,0);
		PlayerPrefs.SetInt("AcheveLamp" + currentName,0);
		PlayerPrefs.SetInt("AcheveMoney" + currentName,0);
		PlayerPrefs.SetInt("AcheveTree" + currentName,0);
		PlayerPrefs.SetInt("Acheve3HousesStats" + currentName,0);
		PlayerPrefs.SetInt("Acheve50bombsStats" + currentName,0);
		PlayerPrefs.SetInt("AcheveClearStats" + currentName,0);
		PlayerPrefs.SetInt("AcheveCrystalStats" + currentName,0);
		PlayerPrefs.SetInt("AcheveFireworksStats" + currentName,0);
		PlayerPrefs.SetInt("HiddenMode" + currentName,0);
		PlayerPrefs.SetInt("HiddenLast" + currentName,0);
		PlayerPrefs.SetInt("ImageBack" + currentName,0);
		PlayerPrefs.SetInt("GemLevel" + currentName,0);
		PlayerPrefs.SetInt("WantBuyTick" + currentName,0);
		PlayerPrefs.SetInt("addMode" + currentName,1);
		PlayerPrefs.SetInt("CrystalsHave" + currentName,0);
		PlayerPrefs.SetInt("CrystalsUsed" + currentName,0);
		PlayerPrefs.SetInt("StudyCount" + currentName,1000);
		PlayerPrefs.SetInt("StudyRoom" + currentName,0);
		PlayerPrefs.SetInt("MusicM3" + currentName,0);
		PlayerPrefs.SetInt("StudyBonus" + currentName,0);
		PlayerPrefs.SetInt("StudyCell" + currentName,0);
		PlayerPrefs.SetInt("TimeMode" + currentName,0);
		PlayerPrefs.SetInt("SecomdMode" + currentName,0);
		PlayerPrefs.SetInt("Bonus" + currentName,0);
		PlayerPrefs.SetInt("StudyFreeze" + currentName,0);
		PlayerPrefs.SetInt("Match3Mode" + currentName,0);
		PlayerPrefs.SetInt("Match3Mix" + currentName,0);
		PlayerPrefs.SetInt("FWbrights" + currentName,0);
		PlayerPrefs.SetInt("StudyBlocks" + currentName,0);
		PlayerPrefs.SetInt("StudyFallCr" + currentName,0);
	}

	/// <summary>
	/// Removes the same keys for currentName. The per-house element keys are removed for the house
	/// suffixes 0, 1 and 2, whatever currentHouse holds. currentName must name the profile being
	/// removed when this is called.
	/// </summary>
	public virtual void DeletePlayerData()
	{
		PlayerPrefs.DeleteKey("movie" + currentName);
		PlayerPrefs.DeleteKey("HouseName2" + currentName);
		PlayerPrefs.DeleteKey("HouseName3" + currentName);
		PlayerPrefs.DeleteKey("HouseHave" + currentName);
		PlayerPrefs.DeleteKey("LastHouse" + currentName);
		PlayerPrefs.DeleteKey("allPointsCount" + currentName);
		PlayerPrefs.DeleteKey("Level" + currentName);
		PlayerPrefs.DeleteKey("elClock" + currentName + "0");
		PlayerPrefs.DeleteKey("elColumn" + currentName + "0");
		PlayerPrefs.DeleteKey("elDoor" + currentName + "0");
		PlayerPrefs.DeleteKey("elElements" + currentName + "0");
		PlayerPrefs.DeleteKey("elFlowers" + currentName + "0");
		PlayerPrefs.DeleteKey("elGround" + currentName + "0");
		PlayerPrefs.DeleteKey("elLamps" + currentName + "0");
		PlayerPrefs.DeleteKey("elRoof" + currentName + "0");
		PlayerPrefs.DeleteKey("elStairs" + currentName + "0");
		PlayerPrefs.DeleteKey("elSteps" + currentName + "0");
		PlayerPrefs.DeleteKey("elWalls" + currentName + "0");
		PlayerPrefs.DeleteKey("elWindow" + currentName + "0");
		PlayerPrefs.DeleteKey("elWps" + currentName + "0");
		PlayerPrefs.DeleteKey("elWpsGround" + currentName + "0");
		PlayerPrefs.DeleteKey("elClock" + currentName + "1");
		PlayerPrefs.DeleteKey("elColumn" + currentName + "1");
		PlayerPrefs.DeleteKey("elDoor" + currentName + "1");
		PlayerPrefs.DeleteKey("elElements" + currentName + "1");
		PlayerPrefs.DeleteKey("elFlowers" + currentName + "1");
		PlayerPrefs.DeleteKey("elGround" + currentName + "1");
		PlayerPrefs.DeleteKey("elLamps" + currentName + "1");
		PlayerPrefs.DeleteKey("elRoof" + currentName + "1");
		PlayerPrefs.DeleteKey("elStairs" + currentName + "1");
		PlayerPrefs.DeleteKey("elSteps" + currentName + "1");
		PlayerPrefs.DeleteKey("elWalls" + currentName + "1");
		PlayerPrefs.DeleteKey("elWindow" + currentName + "1");
		PlayerPrefs.DeleteKey("elWps" + currentName + "1");
		PlayerPrefs.DeleteKey("elWpsGround" + currentName + "1");
		PlayerPrefs.DeleteKey("elClock" + currentName + "2");
		PlayerPrefs.DeleteKey("elColumn" + currentName + "2");
		PlayerPrefs.DeleteKey("elDoor" + currentName + "2");
		PlayerPrefs.DeleteKey("elElements" + currentName + "2");
		PlayerPrefs.DeleteKey("elFlowers" + currentName + "2");
		PlayerPrefs.DeleteKey("elGround" + currentName + "2");
		PlayerPrefs.DeleteKey("elLamps" + currentName + "2");
		PlayerPrefs.DeleteKey("elRoof" + currentName + "2");
		PlayerPrefs.DeleteKey("elStairs" + currentName + "2");
		PlayerPrefs.DeleteKey("elSteps" + currentName + "2");
		PlayerPrefs.DeleteKey("elWalls" + currentName + "2");
		PlayerPrefs.DeleteKey("elWindow" + currentName + "2");
		PlayerPrefs.DeleteKey("elWps" + currentName + "2");
		PlayerPrefs.DeleteKey("elWpsGround" + currentName + "2");
		PlayerPrefs.DeleteKey("FWpoints" + currentName);
		PlayerPrefs.DeleteKey("Acheve3Houses" + currentName);
		PlayerPrefs.DeleteKey("Acheve10levels" + currentName);
		PlayerPrefs.DeleteKey("Acheve50bombs" + currentName);
		PlayerPrefs.DeleteKey("AcheveClear" + currentName);
		PlayerPrefs.DeleteKey("AcheveClock" + currentName);
		PlayerPrefs.DeleteKey("AcheveCrystal" + currentName);
		PlayerPrefs.DeleteKey("AcheveFireworks" + currentName);
		PlayerPrefs.DeleteKey("AcheveHouse" + currentName);
		PlayerPrefs.DeleteKey("AcheveLamp" + currentName);
		PlayerPrefs.DeleteKey("AcheveMoney" + currentName);
		PlayerPrefs.DeleteKey("AcheveTree" + currentName);
		PlayerPrefs.DeleteKey("Acheve3HousesStats" + currentName);
		PlayerPrefs.DeleteKey("Acheve50bombsStats" + currentName);
		PlayerPrefs.DeleteKey("AcheveClearStats" + currentName);
		PlayerPrefs.DeleteKey("AcheveCrystalStats" + currentName);
		PlayerPrefs.DeleteKey("AcheveFireworksStats" + currentName);
		PlayerPrefs.DeleteKey("HiddenMode" + currentName);
		PlayerPrefs.DeleteKey("HiddenLast" + currentName);
		PlayerPrefs.DeleteKey("ImageBack" + currentName);
		PlayerPrefs.DeleteKey("GemLevel" + currentName);
		PlayerPrefs.DeleteKey("WantBuyTick" + currentName);
		PlayerPrefs.DeleteKey("addMode" + currentName);
		PlayerPrefs.DeleteKey("CrystalsHave" + currentName);
		PlayerPrefs.DeleteKey("CrystalsUsed" + currentName);
		PlayerPrefs.DeleteKey("StudyCount" + currentName);
		PlayerPrefs.DeleteKey("StudyRoom" + currentName);
		PlayerPrefs.DeleteKey("MusicM3" + currentName);
		PlayerPrefs.DeleteKey("StudyBonus" + currentName);
		PlayerPrefs.DeleteKey("StudyCell" + currentName);
		PlayerPrefs.DeleteKey("TimeMode" + currentName);
		PlayerPrefs.DeleteKey("SecomdMode" + currentName);
		PlayerPrefs.DeleteKey("Bonus" + currentName);
		PlayerPrefs.DeleteKey("StudyFreeze" + currentName);
		PlayerPrefs.DeleteKey("Match3Mode" + currentName);
		PlayerPrefs.DeleteKey("Match3Mix" + currentName);
		PlayerPrefs.DeleteKey("FWbrights" + currentName);
		PlayerPrefs.DeleteKey("StudyBlocks" + currentName);
		PlayerPrefs.DeleteKey("StudyFallCr" + currentName);
	}

	/// <summary>
	/// Copies slots 0 to 9 of saveGame.PlayerList10 into the ten row TextMeshes, so PlayerList10
	/// needs at least ten entries. It then mirrors the row texts into NameList: the first call
	/// pushes ten entries and later calls overwrite indexes 0 to 9, so NameList stays at ten
	/// entries however often this runs.
	/// </summary>
	public virtual void writeList()
	{
		textPlayer1.GetComponent<TextMesh>().text = (string)saveGame.PlayerList10[0];
		textPlayer2.GetComponent<TextMesh>().text = (string)saveGame.PlayerList10[1];
		textPlayer3.GetComponent<TextMesh>().text = (string)saveGame.PlayerList10[2];
		textPlayer4.GetComponent<TextMesh>().text = (string)saveGame.PlayerList10[3];
		textPlayer5.GetComponent<TextMesh>().text = (string)saveGame.PlayerList10[4];
		textPlayer6.GetComponent<TextMesh>().text = (string)saveGame.PlayerList10[5];
		textPlayer7.GetComponent<TextMesh>().text = (string)saveGame.PlayerList10[6];
		textPlayer8.GetComponent<TextMesh>().text = (string)saveGame.PlayerList10[7];
		textPlayer9.GetComponent<TextMesh>().text = (string)saveGame.PlayerList10[8];
		textPlayer10.GetComponent<TextMesh>().text = (string)saveGame.PlayerList10[9];
		if(firstLook)
		{
			NameList.Push(textPlayer1.GetComponent<TextMesh>().text);
			NameList.Push(textPlayer2.GetComponent<TextMesh>().text);
			NameList.Push(textPlayer3.GetComponent<TextMesh>().text);
			NameList.Push(textPlayer4.GetComponent<TextMesh>().text);
			NameList.Push(textPlayer5.GetComponent<TextMesh>().text);
			NameList.Push(textPlayer6.GetComponent<TextMesh>().text);
			NameList.Push(textPlayer7.GetComponent<TextMesh>().text);
			NameList.Push(textPlayer8.GetComponent<TextMesh>().text);
			NameList.Push(textPlayer9.GetComponent<TextMesh>().text);
			NameList.Push(textPlayer10.GetComponent<TextMesh>().text);
			firstLook = false;
		}
		else
		{
			if(firstLook == false)
			{
				NameList[0] = textPlayer1.GetComponent<TextMesh>().text;
				NameList[1] = textPlayer2.GetComponent<TextMesh>().text;
				NameList[2] = textPlayer3.GetComponent<TextMesh>().text;
				NameList[3] = textPlayer4.GetComponent<TextMesh>().text;
				NameList[4] = textPlayer5.GetComponent<TextMesh>().text;
				NameList[5] = textPlayer6.GetComponent<TextMesh>().text;
				NameList[6] = textPlayer7.GetComponent<TextMesh>().text;
				NameList[7] = textPlayer8.GetComponent<TextMesh>().text;
				NameList[8] = textPlayer9.GetComponent<TextMesh>().text;
				NameList[9] = textPlayer10.GetComponent<TextMesh>().text;
			}
		}
	}

	/// <summary>
	/// Sets nameActive to the 1-based row (1 to 10) holding currentName. nameActive is left
	/// unchanged when no row matches. Setting i to 20 ends the loop at the first match.
	/// </summary>
	public virtual void activeName()
	{
		int i = 0;
		while(i < 10)
		{
			// With currentName equal to "noName", the first empty row matches; for example, with
			// slots 0 to 2 filled, nameActive becomes 4.
			if(object.Equals(currentName, NameList[i]))
			{
				nameActive = i + 1;
				i = 20;
			}
			i++;
		}
	}

	/// <summary>
	/// Returns false at the first character of name found in the forbidden set, setting warning
	/// code 3 and checkLock; otherwise returns true. An empty name passes because the outer loop
	/// never runs. Example: "a.b" fails on '.' at index 1, while letters and spaces are never
	/// rejected here.
	/// </summary>
	public virtual bool blackList(string name)
	{
		string forbidden = ".,\\<>/?'|;:*&^%$#@`~+-[]{}";
		int length = name.Length;
		int i = 0;
		while(i < length)
		{
			int forbiddenLength = forbidden.Length;
			int j = 0;
			while(j < forbiddenLength)
			{
				if(name[i] == forbidden[j])
				{
					warningsAnim = 3;
					checkLock = true;
					return false;
				}
				j++;
			}
			i++;
		}
		return true;
	}

	/// <summary>
	/// Validates newName and, if it passes, stores it in the first empty slot of PlayerList10 and
	/// selects it. The duplicate and empty checks always run, and blackList and checkFileExist run
	/// only while nameOk is still true, so a rejected name never reaches the file check. It always
	/// ends with writeList, so the rows match the list whether or not a name was stored.
	/// </summary>
	public virtual void newPlayerName()
	{
		bool nameOk = true;
		int freeSlot = 0;
		lastSpace(newName);
		for(int i = 1; i < 11; i++)
		{
			// The first "noName" slot becomes freeSlot, and choiceLock stops later empty slots
			// from replacing it. With slots 0 and 1 filled, freeSlot is 3.
			if(object.Equals(saveGame.PlayerList10[i - 1], "noName") && choiceLock != true)
			{
				freeSlot = i;
				choiceLock = true;
			}
			// A name equal to any stored name, or to the literal "noName" that marks empty slots,
			// is rejected with warning code 1. The comparison is exact and case-sensitive, so
			// "Abc" passes when "abc" is stored.
			if(object.Equals(newName, saveGame.PlayerList10[i - 1]) || newName == "noName")
			{
				nameOk = false;
				checkLock = true;
				warningsAnim = 1;
			}
		}
		// The empty string and the placeholder are rejected with checkLock only, so no warning
		// text appears.
		if(newName == string.Empty || newName == "Enter Name")
		{
			nameOk = false;
			checkLock = true;
		}
		if(nameOk)
		{
			nameOk = blackList(newName);
		}
		if(nameOk)
		{
			nameOk = checkFileExist(newName);
		}
		// freeSlot stays 0 when the list is full. In that case even a valid name is not stored.
		if(nameOk && freeSlot != 0)
		{
			nameActive = freeSlot;
			// When slot 0 is still empty, freeSlot is 1 as well, and the new name becomes current
			// at once. The welcome text is queued only when the player window's local y is above
			// 250.
			if(object.Equals(saveGame.PlayerList10[0], "noName"))
			{
				nameActive = 1;
				currentName = newName;
				if(windowPlayers.localPosition.y > 250)
				{
					welcomeChange = true;
				}
			}
			saveGame.PlayerList10[freeSlot - 1] = newName;
			// The name window moves to world y 1111, away from the y 200 used to show it.
			Vector3 position = windowAll.transform.position;
			position.y = 1111;
			windowAll.transform.position = position;
			music_sounds_sm.numSoundSM = 10;
			windowName = false;
			selectName = newName;
			((IList)saveGame.PlayerOptions[1])[1] = newName;
			saveGame.lastData[1] = selectName;
			saveGame.mustSave = 1;
			// Clearing checkLock tells the OK release that the name was stored.
			checkLock = false;
		}
		writeList();
	}

	/// <summary>
	/// Opens the name window when PlayerList10 has an empty slot, resetting newName and locking the
	/// list buttons. With all ten slots filled, it only sets warning code 2. Setting i to 20 ends
	/// the scan at the first empty slot.
	/// </summary>
	public virtual void canCreateNewPlayer()
	{
		bool hasFreeSlot = false;
		for(int i = 1; i < 11; i++)
		{
			if(object.Equals(saveGame.PlayerList10[i - 1], "noName"))
			{
				hasFreeSlot = true;
				i = 20;
			}
		}
		if(hasFreeSlot)
		{
			Vector3 position = windowAll.transform.position;
			position.y = 200;
			windowAll.transform.position = position;
			music_sounds_sm.numSoundSM = 9;
			windowName = true;
			newName = "Enter Name";
			playerListLock = true;
		}
		else
		{
			if(!hasFreeSlot)
			{
				warningsAnim = 2;
			}
		}
	}

	/// <summary>
	/// Closes the gap left by a deletion. At each empty slot among the first nine, it shifts every
	/// later entry one place left and writes "noName" into slot 9. Example: A, noName, B, then
	/// empty slots becomes A, B, then empty slots. If slot 0 is still empty afterwards, firstPlay
	/// goes back to 0 so Update reopens the name window. It ends by refreshing the rows and setting
	/// mustSave.
	/// </summary>
	public virtual void moveList()
	{
		for(int i = 1; i < 10; i++)
		{
			if(object.Equals(saveGame.PlayerList10[i - 1], "noName"))
			{
				for(int j = i; j < 10; j++)
				{
					string name = (string)saveGame.PlayerList10[j];
					saveGame.PlayerList10[j - 1] = name;
					if(j + 1 == 10)
					{
						saveGame.PlayerList10[9] = "noName";
					}
				}
			}
		}
		if(object.Equals(saveGame.PlayerList10[0], "noName"))
		{
			firstPlay = 0;
		}
		writeList();
		saveGame.mustSave = 1;
	}

	/// <summary>
	/// Handles every button on the screen for one frame. Update starts a new copy each frame, and
	/// the code before the first yield runs inside that call; a copy that waits after a small OK or
	/// Cancel release finishes later while newer copies run. Hover, press and release are separate
	/// passes over the same hit boxes, and click links a press to its release.
	/// </summary>
	public virtual IEnumerator buttons()
	{
		// Hover pass, run only when no press is pending. Each box is the button's world x and y
		// plus or minus fixed half-sizes; for OK at x 100, x must lie strictly between 50 and 150.
		// A ray exactly on an edge matches neither the inside test nor the outside test, so the
		// texture keeps its last state.
		if(click != true)
		{
			if(ray1.origin.x > OK.transform.position.x - 50 && ray1.origin.x < OK.transform.position.x + 50 && ray1.origin.y > OK.transform.position.y - 25 && ray1.origin.y < OK.transform.position.y + 25)
			{
				OK.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_OK_active");
				// soundOnce holds the button now hovered, so the hover sound plays once per entry
				// rather than every frame; leaving the box resets it to 0.
				if(soundOnce != 1)
				{
					music_sounds_sm.numSoundSM = 1;
					soundOnce = 1;
				}
			}
			else
			{
				if(ray1.origin.x < OK.transform.position.x - 50 || ray1.origin.x > OK.transform.position.x + 50 || ray1.origin.y < OK.transform.position.y - 25 || ray1.origin.y > OK.transform.position.y + 25)
				{
					OK.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_OK");
					if(soundOnce == 1)
					{
						soundOnce = 0;
					}
				}
			}
			if(ray1.origin.x > delOk.transform.position.x - 50 && ray1.origin.x < delOk.transform.position.x + 50 && ray1.origin.y > delOk.transform.position.y - 25 && ray1.origin.y < delOk.transform.position.y + 25)
			{
				delOk.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_OK_active");
				if(soundOnce != 6)
				{
					music_sounds_sm.numSoundSM = 1;
					soundOnce = 6;
				}
			}
			else
			{
				if(ray1.origin.x < delOk.transform.position.x - 50 || ray1.origin.x > delOk.transform.position.x + 50 || ray1.origin.y < delOk.transform.position.y - 25 || ray1.origin.y > delOk.transform.position.y + 25)
				{
					delOk.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_OK");
					if(soundOnce == 6)
					{
						soundOnce = 0;
					}
				}
			}
			if(ray1.origin.x > delCancel.transform.position.x - 50 && ray1.origin.x < delCancel.transform.position.x + 50 && ray1.origin.y > delCancel.transform.position.y - 25 && ray1.origin.y < delCancel.transform.position.y + 25)
			{
				delCancel.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_Cancel_active");
				if(soundOnce != 7)
				{
					music_sounds_sm.numSoundSM = 1;
					soundOnce = 7;
				}
			}
			else
			{
				if(ray1.origin.x < delCancel.transform.position.x - 50 || ray1.origin.x > delCancel.transform.position.x + 50 || ray1.origin.y < delCancel.transform.position.y - 25 || ray1.origin.y > delCancel.transform.position.y + 25)
				{
					delCancel.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_Cancel");
					if(soundOnce == 7)
					{
						soundOnce = 0;
					}
				}
			}
			// The list buttons react only while neither the name window nor the delete window is
			// open.
			if(playerListLock != true)
			{
				if(ray1.origin.x > OKsmall.transform.position.x - 35 && ray1.origin.x < OKsmall.transform.position.x + 35 && ray1.origin.y > OKsmall.transform.position.y - 22 && ray1.origin.y < OKsmall.transform.position.y + 22)
				{
					OKsmall.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_small_OK_active");
					if(soundOnce != 2)
					{
						music_sounds_sm.numSoundSM = 1;
						soundOnce = 2;
					}
				}
				else
				{
					if(ray1.origin.x < OKsmall.transform.position.x - 35 || ray1.origin.x > OKsmall.transform.position.x + 35 || ray1.origin.y < OKsmall.transform.position.y - 22 || ray1.origin.y > OKsmall.transform.position.y + 22)
					{
						OKsmall.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_small_OK");
						if(soundOnce == 2)
						{
							soundOnce = 0;
						}
					}
				}
				if(ray1.origin.x > Cancel.transform.position.x - 35 && ray1.origin.x < Cancel.transform.position.x + 35 && ray1.origin.y > Cancel.transform.position.y - 22 && ray1.origin.y < Cancel.transform.position.y + 22)
				{
					Cancel.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_small_cancel_active");
					if(soundOnce != 3)
					{
						music_sounds_sm.numSoundSM = 1;
						soundOnce = 3;
					}
				}
				else
				{
					if(ray1.origin.x < Cancel.transform.position.x - 35 || ray1.origin.x > Cancel.transform.position.x + 35 || ray1.origin.y < Cancel.transform.position.y - 22 || ray1.origin.y > Cancel.transform.position.y + 22)
					{
						Cancel.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_small_cancel");
						if(soundOnce == 3)
						{
							soundOnce = 0;
						}
					}
				}
				if(ray1.origin.x > plus.transform.position.x - 26 && ray1.origin.x < plus.transform.position.x + 26 && ray1.origin.y > plus.transform.position.y - 20 && ray1.origin.y < plus.transform.position.y + 20)
				{
					plus.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_small_plus_active");
					if(soundOnce != 4)
					{
						music_sounds_sm.numSoundSM = 1;
						soundOnce = 4;
					}
				}
				else
				{
					if(ray1.origin.x < plus.transform.position.x - 26 || ray1.origin.x > plus.transform.position.x + 26 || ray1.origin.y < plus.transform.position.y - 20 || ray1.origin.y > plus.transform.position.y + 20)
					{
						plus.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_small_plus");
						if(soundOnce == 4)
						{
							soundOnce = 0;
						}
					}
				}
				if(ray1.origin.x > minus.transform.position.x - 26 && ray1.origin.x < minus.transform.position.x + 26 && ray1.origin.y > minus.transform.position.y - 20 && ray1.origin.y < minus.transform.position.y + 20)
				{
					minus.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_small_minus_active");
					if(soundOnce != 5)
					{
						music_sounds_sm.numSoundSM = 1;
						soundOnce = 5;
					}
				}
				else
				{
					if(ray1.origin.x < minus.transform.position.x - 26 || ray1.origin.x > minus.transform.position.x + 26 || ray1.origin.y < minus.transform.position.y - 20 || ray1.origin.y > minus.transform.position.y + 20)
					{
						minus.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_small_minus");
						if(soundOnce == 5)
						{
							soundOnce = 0;
						}
					}
				}
			}
		}
		// Press pass: the button under the ray shows its pressed texture and sets click. The four
		// list buttons are chained with else-if, so one press picks at most one of them.
		if(Input.GetMouseButtonDown(0))
		{
			if(ray1.origin.x > OK.transform.position.x - 50 && ray1.origin.x < OK.transform.position.x + 50 && ray1.origin.y > OK.transform.position.y - 25 && ray1.origin.y < OK.transform.position.y + 25)
			{
				OK.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_OK_pressed");
				click = true;
				music_sounds_sm.numSoundSM = 2;
			}
			if(ray1.origin.x > delOk.transform.position.x - 50 && ray1.origin.x < delOk.transform.position.x + 50 && ray1.origin.y > delOk.transform.position.y - 25 && ray1.origin.y < delOk.transform.position.y + 25)
			{
				delOk.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_OK_pressed");
				click = true;
				music_sounds_sm.numSoundSM = 2;
			}
			if(ray1.origin.x > delCancel.transform.position.x - 50 && ray1.origin.x < delCancel.transform.position.x + 50 && ray1.origin.y > delCancel.transform.position.y - 25 && ray1.origin.y < delCancel.transform.position.y + 25)
			{
				delCancel.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_Cancel_pressed");
				click = true;
				music_sounds_sm.numSoundSM = 2;
			}
			if(playerListLock != true)
			{
				if(ray1.origin.x > OKsmall.transform.position.x - 35 && ray1.origin.x < OKsmall.transform.position.x + 35 && ray1.origin.y > OKsmall.transform.position.y - 22 && ray1.origin.y < OKsmall.transform.position.y + 22)
				{
					OKsmall.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_small_OK_pressed");
					click = true;
					music_sounds_sm.numSoundSM = 2;
				}
				else if(ray1.origin.x > Cancel.transform.position.x - 35 && ray1.origin.x < Cancel.transform.position.x + 35 && ray1.origin.y > Cancel.transform.position.y - 22 && ray1.origin.y < Cancel.transform.position.y + 22)
				{
					Cancel.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_small_cancel_pressed");
					click = true;
					music_sounds_sm.numSoundSM = 2;
				}
				else if(ray1.origin.x > plus.transform.position.x - 26 && ray1.origin.x < plus.transform.position.x + 26 && ray1.origin.y > plus.transform.position.y - 20 && ray1.origin.y < plus.transform.position.y + 20)
				{
					plus.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_small_plus_pressed");
					click = true;
					music_sounds_sm.numSoundSM = 2;
				}
				else
				{
					if(ray1.origin.x > minus.transform.position.x - 26 && ray1.origin.x < minus.transform.position.x + 26 && ray1.origin.y > minus.transform.position.y - 20 && ray1.origin.y < minus.transform.position.y + 20)
					{
						minus.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_small_minus_pressed");
						click = true;
						music_sounds_sm.numSoundSM = 2;
					}
				}
			}
			// The box around clickText is wider to the right (-120 to +130) and taller above (-20
			// to +55). It opens the player list only when optionsLock is clear and then sets
			// optionsLock itself. It also highlights the current profile through activeName and
			// zeroes several counters held by other classes.
			if(ray1.origin.x > clickText.transform.position.x - 120 && ray1.origin.x < clickText.transform.position.x + 130 && ray1.origin.y > clickText.transform.position.y - 20 && ray1.origin.y < clickText.transform.position.y + 55 && !window_options.optionsLock)
			{
				window_options.optionsLock = true;
				windowPlayers.animation.Play("win_players_down");
				music_sounds_sm.numSoundSM = 5;
				activeName();
				selectName = EnterYourName.currentName;
				menu_element_globals.elementsPointer = 0;
				match3.bonusLightningCount = 0;
				match3.bonusSwapCount = 0;
				match3.bonusBreakCount = 0;
				match3.C10levels = 0;
				h_fireworks_window.BrightHouseFXtime = 0;
			}
		}
		// Release pass: actions fire here, tested against the ray at release time, so only the
		// release position decides which action runs.
		if(Input.GetMouseButtonUp(0))
		{
			if(ray1.origin.x > OK.transform.position.x - 50 && ray1.origin.x < OK.transform.position.x + 50 && ray1.origin.y > OK.transform.position.y - 25 && ray1.origin.y < OK.transform.position.y + 25)
			{
				// Any warning still showing is cleared before the new attempt, so its timer
				// restarts from 0.
				if(warningsAnim > 0)
				{
					warningsAnim = 0;
					warningsTime = 0;
					textWarnings.GetComponent<TextMesh>().text = string.Empty;
					textWarnings2.GetComponent<TextMesh>().text = string.Empty;
				}
				newPlayerName();
				choiceLock = false;
				// If checkLock is still false, newPlayerName stored the name; mustSave is then set
				// to 3 and the list buttons are unlocked.
				if(checkLock != true)
				{
					saveGame.mustSave = 3;
					playerListLock = false;
				}
				// On the first-run window, firstPlay moves from 1 to 2. optionsLock is released
				// only if the player window's local y is above 250.
				if(firstPlay == 1)
				{
					if(windowPlayers.localPosition.y > 250)
					{
						window_options.optionsLock = false;
					}
					firstPlay = 2;
				}
			}
			if(ray1.origin.x > delOk.transform.position.x - 50 && ray1.origin.x < delOk.transform.position.x + 50 && ray1.origin.y > delOk.transform.position.y - 25 && ray1.origin.y < delOk.transform.position.y + 25)
			{
				// Delete confirmed. selectName is copied into saveGame.deleteList before it is
				// overwritten, and slot nameActive - 1 is cleared before nameActive is zeroed.
				// Swapping either pair would record "noName" or index slot -1. moveList then
				// closes the gap.
				Vector3 position = windowDelete.transform.position;
				position.y = 999;
				windowDelete.transform.position = position;
				playerListLock = false;
				saveGame.deleteList = new Array(1,selectName);
				selectName = "noName";
				saveGame.PlayerList10[nameActive - 1] = "noName";
				nameActive = 0;
				EnterYourName.currentName = "noName";
				moveList();
				saveGame.lastData[1] = "noName";
				saveGame.mustSave = 1;
			}
			if(ray1.origin.x > delCancel.transform.position.x - 50 && ray1.origin.x < delCancel.transform.position.x + 50 && ray1.origin.y > delCancel.transform.position.y - 25 && ray1.origin.y < delCancel.transform.position.y + 25)
			{
				// Cancel only hides the delete window and unlocks the list.
				Vector3 position = windowDelete.transform.position;
				position.y = 999;
				windowDelete.transform.position = position;
				playerListLock = false;
			}
			if(playerListLock != true)
			{
				if(ray1.origin.x > OKsmall.transform.position.x - 35 && ray1.origin.x < OKsmall.transform.position.x + 35 && ray1.origin.y > OKsmall.transform.position.y - 22 && ray1.origin.y < OKsmall.transform.position.y + 22)
				{
					// If an empty row is selected, nothing changes. Otherwise the row becomes
					// current, is written to lastData[1] and PlayerOptions[1][1], and mustLoad is
					// set along with mustSave.
					if(selectName != "noName")
					{
						EnterYourName.currentName = selectName;
						windowPlayers.animation.Play("win_players_up");
						music_sounds_sm.numSoundSM = 6;
						saveGame.lastData[1] = EnterYourName.currentName;
						((IList)saveGame.PlayerOptions[1])[1] = EnterYourName.currentName;
						saveGame.mustSave = 1;
						saveGame.mustLoad = 1;
						welcomeChange = true;
						// optionsLock is released 0.2 seconds after the list starts closing. click
						// stays true until then, so newer copies of this coroutine skip hover
						// updates in the meantime.
						yield return new WaitForSeconds(0.2f);
						window_options.optionsLock = false;
					}
				}
				else
				{
					if(ray1.origin.x > Cancel.transform.position.x - 35 && ray1.origin.x < Cancel.transform.position.x + 35 && ray1.origin.y > Cancel.transform.position.y - 22 && ray1.origin.y < Cancel.transform.position.y + 22)
					{
						// Cancel acts only when a profile is current. activeName moves the
						// highlight back to that profile after any browsing of other rows.
						if(EnterYourName.currentName != "noName")
						{
							windowPlayers.animation.Play("win_players_up");
							music_sounds_sm.numSoundSM = 6;
							saveGame.lastData[1] = EnterYourName.currentName;
							saveGame.mustSave = 1;
							activeName();
							yield return new WaitForSeconds(0.1f);
							window_options.optionsLock = false;
						}
					}
					else
					{
						if(ray1.origin.x > plus.transform.position.x - 26 && ray1.origin.x < plus.transform.position.x + 26 && ray1.origin.y > plus.transform.position.y - 20 && ray1.origin.y < plus.transform.position.y + 20)
						{
							plus.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_small_plus");
							canCreateNewPlayer();
							// Setting nameActive to 0 drops the row selection, which
							// textActiveGlow shows once the list unlocks.
							nameActive = 0;
						}
						else
						{
							// minus needs a selected row, since the delete confirmation clears
							// slot nameActive - 1.
							if(ray1.origin.x > minus.transform.position.x - 26 && ray1.origin.x < minus.transform.position.x + 26 && ray1.origin.y > minus.transform.position.y - 20 && ray1.origin.y < minus.transform.position.y + 20 && nameActive != 0)
							{
								Vector3 position = windowDelete.transform.position;
								position.y = 200;
								windowDelete.transform.position = position;
								music_sounds_sm.numSoundSM = 9;
								playerListLock = true;
							}
						}
					}
				}
			}
			// This runs after any wait above and ends the press for this copy of the coroutine.
			click = false;
		}
		yield return null;
	}

	/// <summary>
	/// On a press, selects the first row whose box contains the ray: x within 50 of the row's world
	/// x, and y from the row's y up to 27 above it. It stores that row's text, which may be
	/// "noName", in selectName and the row's 1-based index in nameActive. It does not check
	/// playerListLock.
	/// </summary>
	public virtual void playerListClick()
	{
		if(Input.GetMouseButtonDown(0))
		{
			if(ray1.origin.x > textPlayer1.transform.position.x - 50 && ray1.origin.x < textPlayer1.transform.position.x + 50 && ray1.origin.y > textPlayer1.transform.position.y - 0 && ray1.origin.y < textPlayer1.transform.position.y + 27)
			{
				selectName = textPlayer1.GetComponent<TextMesh>().text;
				nameActive = 1;
			}
			else
			{
				if(ray1.origin.x > textPlayer2.transform.position.x - 50 && ray1.origin.x < textPlayer2.transform.position.x + 50 && ray1.origin.y > textPlayer2.transform.position.y - 0 && ray1.origin.y < textPlayer2.transform.position.y + 27)
				{
					selectName = textPlayer2.GetComponent<TextMesh>().text;
					nameActive = 2;
				}
				else
				{
					if(ray1.origin.x > textPlayer3.transform.position.x - 50 && ray1.origin.x < textPlayer3.transform.position.x + 50 && ray1.origin.y > textPlayer3.transform.position.y - 0 && ray1.origin.y < textPlayer3.transform.position.y + 27)
					{
						selectName = textPlayer3.GetComponent<TextMesh>().text;
						nameActive = 3;
					}
					else
					{
						if(ray1.origin.x > textPlayer4.transform.position.x - 50 && ray1.origin.x < textPlayer4.transform.position.x + 50 && ray1.origin.y > textPlayer4.transform.position.y - 0 && ray1.origin.y < textPlayer4.transform.position.y + 27)
						{
							selectName = textPlayer4.GetComponent<TextMesh>().text;
							nameActive = 4;
						}
						else
						{
							if(ray1.origin.x > textPlayer5.transform.position.x - 50 && ray1.origin.x < textPlayer5.transform.position.x + 50 && ray1.origin.y > textPlayer5.transform.position.y - 0 && ray1.origin.y < textPlayer5.transform.position.y + 27)
							{
								selectName = textPlayer5.GetComponent<TextMesh>().text;
								nameActive = 5;
							}
							else
							{
								if(ray1.origin.x > textPlayer6.transform.position.x - 50 && ray1.origin.x < textPlayer6.transform.position.x + 50 && ray1.origin.y > textPlayer6.transform.position.y - 0 && ray1.origin.y < textPlayer6.transform.position.y + 27)
								{
									selectName = textPlayer6.GetComponent<TextMesh>().text;
									nameActive = 6;
								}
								else
								{
									if(ray1.origin.x > textPlayer7.transform.position.x - 50 && ray1.origin.x < textPlayer7.transform.position.x + 50 && ray1.origin.y > textPlayer7.transform.position.y - 0 && ray1.origin.y < textPlayer7.transform.position.y + 27)
									{
										selectName = textPlayer7.GetComponent<TextMesh>().text;
										nameActive = 7;
									}
									else
									{
										if(ray1.origin.x > textPlayer8.transform.position.x - 50 && ray1.origin.x < textPlayer8.transform.position.x + 50 && ray1.origin.y > textPlayer8.transform.position.y - 0 && ray1.origin.y < textPlayer8.transform.position.y + 27)
										{
											selectName = textPlayer8.GetComponent<TextMesh>().text;
											nameActive = 8;
										}
										else
										{
											if(ray1.origin.x > textPlayer9.transform.position.x - 50 && ray1.origin.x < textPlayer9.transform.position.x + 50 && ray1.origin.y > textPlayer9.transform.position.y - 0 && ray1.origin.y < textPlayer9.transform.position.y + 27)
											{
												selectName = textPlayer9.GetComponent<TextMesh>().text;
												nameActive = 9;
											}
											else
											{
												if(ray1.origin.x > textPlayer10.transform.position.x - 50 && ray1.origin.x < textPlayer10.transform.position.x + 50 && ray1.origin.y > textPlayer10.transform.position.y - 0 && ray1.origin.y < textPlayer10.transform.position.y + 27)
												{
													selectName = textPlayer10.GetComponent<TextMesh>().text;
													nameActive = 10;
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

	/// <summary>
	/// Moves the highlight to the selected row's local y, 120 - nameActive * 27: row 1 gives 93,
	/// row 3 gives 39, and 0 gives 120. Its local z is 15 when no row or an empty row is selected,
	/// and -15 for a real name. Nothing moves while playerListLock is set.
	/// </summary>
	public virtual void textActiveGlow()
	{
		if(playerListLock != true)
		{
			Vector3 rowPosition = activeText.transform.localPosition;
			rowPosition.y = 120 - nameActive * 27;
			activeText.transform.localPosition = rowPosition;
			if(nameActive == 0 || nameActive > 0 && selectName == "noName")
			{
				Vector3 position = activeText.transform.localPosition;
				position.z = 15;
				activeText.transform.localPosition = position;
			}
			else
			{
				if(nameActive > 0 && selectName != "noName")
				{
					Vector3 position = activeText.transform.localPosition;
					position.z = -15;
					activeText.transform.localPosition = position;
				}
			}
		}
	}

	/// <summary>
	/// Sets each row's local z from its text: 10 for "noName" rows and -10 for named rows, so empty
	/// and filled slots sit on opposite sides of z 0.
	/// </summary>
	public virtual void nameHide()
	{
		if(textPlayer1.GetComponent<TextMesh>().text == "noName")
		{
			Vector3 position = textPlayer1.transform.localPosition;
			position.z = 10;
			textPlayer1.transform.localPosition = position;
		}
		else
		{
			Vector3 position = textPlayer1.transform.localPosition;
			position.z = -10;
			textPlayer1.transform.localPosition = position;
		}
		if(textPlayer2.GetComponent<TextMesh>().text == "noName")
		{
			Vector3 position = textPlayer2.transform.localPosition;
			position.z = 10;
			textPlayer2.transform.localPosition = position;
		}
		else
		{
			Vector3 position = textPlayer2.transform.localPosition;
			position.z = -10;
			textPlayer2.transform.localPosition = position;
		}
		if(textPlayer3.GetComponent<TextMesh>().text == "noName")
		{
			Vector3 position = textPlayer3.transform.localPosition;
			position.z = 10;
			textPlayer3.transform.localPosition = position;
		}
		else
		{
			Vector3 position = textPlayer3.transform.localPosition;
			position.z = -10;
			textPlayer3.transform.localPosition = position;
		}
		if(textPlayer4.GetComponent<TextMesh>().text == "noName")
		{
			Vector3 position = textPlayer4.transform.localPosition;
			position.z = 10;
			textPlayer4.transform.localPosition = position;
		}
		else
		{
			Vector3 position = textPlayer4.transform.localPosition;
			position.z = -10;
			textPlayer4.transform.localPosition = position;
		}
		if(textPlayer5.GetComponent<TextMesh>().text == "noName")
		{
			Vector3 position = textPlayer5.transform.localPosition;
			position.z = 10;
			textPlayer5.transform.localPosition = position;
		}
		else
		{
			Vector3 position = textPlayer5.transform.localPosition;
			position.z = -10;
			textPlayer5.transform.localPosition = position;
		}
		if(textPlayer6.GetComponent<TextMesh>().text == "noName")
		{
			Vector3 position = textPlayer6.transform.localPosition;
			position.z = 10;
			textPlayer6.transform.localPosition = position;
		}
		else
		{
			Vector3 position = textPlayer6.transform.localPosition;
			position.z = -10;
			textPlayer6.transform.localPosition = position;
		}
		if(textPlayer7.GetComponent<TextMesh>().text == "noName")
		{
			Vector3 position = textPlayer7.transform.localPosition;
			position.z = 10;
			textPlayer7.transform.localPosition = position;
		}
		else
		{
			Vector3 position = textPlayer7.transform.localPosition;
			position.z = -10;
			textPlayer7.transform.localPosition = position;
		}
		if(textPlayer8.GetComponent<TextMesh>().text == "noName")
		{
			Vector3 position = textPlayer8.transform.localPosition;
			position.z = 10;
			textPlayer8.transform.localPosition = position;
		}
		else
		{
			Vector3 position = textPlayer8.transform.localPosition;
			position.z = -10;
			textPlayer8.transform.localPosition = position;
		}
		if(textPlayer9.GetComponent<TextMesh>().text == "noName")
		{
			Vector3 position = textPlayer9.transform.localPosition;
			position.z = 10;
			textPlayer9.transform.localPosition = position;
		}
		else
		{
			Vector3 position = textPlayer9.transform.localPosition;
			position.z = -10;
			textPlayer9.transform.localPosition = position;
		}
		if(textPlayer10.GetComponent<TextMesh>().text == "noName")
		{
			Vector3 position = textPlayer10.transform.localPosition;
			position.z = 10;
			textPlayer10.transform.localPosition = position;
		}
		else
		{
			Vector3 position = textPlayer10.transform.localPosition;
			position.z = -10;
			textPlayer10.transform.localPosition = position;
		}
	}

	/// <summary>
	/// For the first 1.2 seconds after the level loads, optionsLock stays on. After that,
	/// firstStart and firstPlayerList latch by 1.3 seconds so their one-time branches cannot
	/// fire later.
	/// </summary>
	public virtual void Update()
	{
		// The ray is rebuilt here, before playerListClick and buttons read it further down.
		ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);
		lengthtime += Time.deltaTime;
		// Keeps the options locked for the first 1.2 seconds. After that, a selected profile with
		// slot 0 filled releases the lock once.
		if(Time.timeSinceLevelLoad < 1.2f)
		{
			window_options.optionsLock = true;
		}
		else if(Time.timeSinceLevelLoad > 1.2f && !object.Equals(saveGame.PlayerList10[0], "noName") && !object.Equals(saveGame.lastData[1], "noName") && firstStart == 0)
		{
			window_options.optionsLock = false;
			firstStart = 1;
		}
		else
		{
			if(Time.timeSinceLevelLoad > 1.3f && firstStart == 0)
			{
				firstStart = 1;
			}
		}
		// With slot 0 empty, the name window opens once and options stay locked. firstPlay set to
		// 1 stops it reopening until moveList resets it.
		if(Time.timeSinceLevelLoad > 1.2f && object.Equals(saveGame.PlayerList10[0], "noName") && firstPlay == 0)
		{
			Vector3 position = windowAll.transform.position;
			position.y = 200;
			windowAll.transform.position = position;
			music_sounds_sm.numSoundSM = 9;
			windowName = true;
			firstPlay = 1;
			window_options.optionsLock = true;
		}
		// With slot 0 filled but no selected profile, the player list drops once so that a profile
		// can be chosen.
		if(Time.timeSinceLevelLoad > 1.2f && !object.Equals(saveGame.PlayerList10[0], "noName") && object.Equals(saveGame.lastData[1], "noName") && firstPlayerList == 0)
		{
			windowPlayers.animation.Play("win_players_down");
			music_sounds_sm.numSoundSM = 5;
			window_options.optionsLock = true;
			firstPlayerList = 1;
		}
		else
		{
			if(Time.timeSinceLevelLoad > 1.3f && firstPlayerList == 0)
			{
				firstPlayerList = 1;
			}
		}
		// Welcome text changes requested by newPlayerName or the small OK are applied here on the
		// next Update.
		if(welcomeChange)
		{
			welcomeText.GetComponent<TextMesh>().text = "Welcome, " + currentName;
			newName = "Enter Name";
			welcomeChange = false;
		}
		// Warning timeline: for the first 2 seconds the text is set in RGBA (1, 0.25, 0, 1) every
		// frame, between 2 and 2.2 seconds the fade animation is played, and after 3 seconds the
		// code and timer reset. Codes 1 and 3 use the name-window line, and code 2 uses the
		// player-list line.
		if(warningsAnim > 0)
		{
			warningsTime += Time.deltaTime;
			if(warningsAnim == 1 && warningsTime < 2)
			{
				textWarnings.renderer.material.SetVector("_Color",new Vector4(1,0.25f,0,1));
				textWarnings.GetComponent<TextMesh>().text = "This name already exists.";
			}
			else
			{
				if(warningsAnim == 2 && warningsTime < 2)
				{
					textWarnings2.renderer.material.SetVector("_Color",new Vector4(1,0.25f,0,1));
					textWarnings2.GetComponent<TextMesh>().text = "Please delete one of the profiles to create a new one.";
				}
				else
				{
					if(warningsAnim == 3 && warningsTime < 2)
					{
						textWarnings.renderer.material.SetVector("_Color",new Vector4(1,0.25f,0,1));
						textWarnings.GetComponent<TextMesh>().text = "You can not use this name.";
					}
				}
			}
			if(warningsTime > 2 && warningsTime < 2.2f)
			{
				if(warningsAnim == 1 || warningsAnim == 3)
				{
					textWarnings.animation.Play("text_fadeOut");
				}
				else
				{
					if(warningsAnim == 2)
					{
						textWarnings2.animation.Play("text_fadeOut");
					}
				}
			}
			else
			{
				if(warningsTime > 3)
				{
					warningsAnim = 0;
					warningsTime = 0;
				}
			}
		}
		// Per-frame order is row selection, then buttons, then the highlight, so a row clicked
		// this frame is highlighted in the same frame.
		playerListClick();
		StartCoroutine(buttons());
		textActiveGlow();
		// Row visibility is updated only while the player window's world y is below 360.
		if(windowPlayers.transform.position.y < 360)
		{
			nameHide();
		}
	}

}
