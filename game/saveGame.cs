/*
 * Keeps game settings, a ten-name player list and each player's progress in static tables of
 * name/value rows, and mirrors them into XML files under the persistent data path. Awake loads the
 * options file and takes the last player's name, which also names that player's file. Other code
 * asks for work by setting mustSave, mustLoad or deleteList, and Update performs it on the next
 * frame and clears the request. The readers take XML attributes by position, not by name, so the
 * write and load methods must keep the same row order and attribute order.
 */
using System;
using System.Xml;
using System.IO;
using UnityEngine;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public class saveGame : MonoBehaviour {
	
	/// <summary>
	/// Row 0 is not a setting: its first entry names the options file, and the write and load loops
	/// start at row 1. Music, sound and hints must stay at rows 1 to 3, because LoadOptionsXml
	/// hands those indices to window_options.
	/// </summary>
	[System.NonSerialized]
	public static Array optionsList = new Array(new object[]{new Array(new object[]{"PlayerOptions", "options"}), new Array(new object[]{"music", 50}), new Array(new object[]{"sound", 70}), new Array(new object[]{"hints", 1}), new Array(new object[]{"fullScreen", 1}), new Array(new object[]{"cursor", 1})});
	
	[System.NonSerialized]
	public static Array PlayerList10 = new Array();
	[System.NonSerialized]
	public static Array PlayerOptions = new Array(new object[]{new Array(new object[]{"player", "player"}), new Array(new object[]{"name", "noName"}), new Array(new object[]{"house2", "Need Name"}), new Array(new object[]{"house3", "Need Name"}), new Array(new object[]{"movie", 0}), new Array(new object[]{"lastHouse", 0}), new Array(new object[]{"houseHave", 0}), new Array(new object[]{"allPoints", 0}), new Array(new object[]{"level", 0}), new Array(new object[]{"fwPoints", 0}), new Array(new object[]{"fwBrights", 0}), new Array(new object[]{"hiddenMode", 0}), new Array(new object[]{"hiddenLast", 99}), new Array(new object[]{"imageBack", 1}), new Array(new object[]{"gemLevel", 0}), new Array(new object[]{"wantBuyTick", 0}), new Array(new object[]{"addMode", 0}), new Array(new object[]{"crystalHave", 0}), new Array(new object[]{"crystalUsed", 0}), new Array(new object[]{"musicM3", 1}), new Array(new object[]{"timeMode", 0}), new Array(new object[]{"secondMode", 0}), new Array(new object[]{"match3Mode", 0}), new Array(new object[]{"Match3Mix", 0}), new Array(new object[]{"Bonus", 0}), new Array(new object[]{"studyCount", 1000}), new Array(new object[]{"studyRoom", 0}), new Array(new object[]{"studyBonus", 0}), new Array(new object[]{"studyCell", 0}), new Array(new object[]{"studyFreeze", 0}), new Array(new object[]{"studyBlocks", 0}), new Array(new object[]{"studyFallCr", 0}), new Array(new object[]{"survey", 2700})});
	[System.NonSerialized]
	public static Array shopOptions = new Array(new object[]{new Array(new object[]{"clock", 0, 0, 0}), new Array(new object[]{"column", 0, 0, 0}), new Array(new object[]{"door", 0, 0, 0}), new Array(new object[]{"elements", 0, 0, 0}), new Array(new object[]{"flowers", 0, 0, 0}), new Array(new object[]{"ground", 0, 0, 0}), new Array(new object[]{"lamp", 0, 0, 0}), new Array(new object[]{"roof", 0, 0, 0}), new Array(new object[]{"stairs", 0, 0, 0}), new Array(new object[]{"steps", 0, 0, 0}), new Array(new object[]{"walls", 0, 0, 0}), new Array(new object[]{"window", 0, 0, 0}), new Array(new object[]{"wps", 0, 0, 0}), new Array(new object[]{"wpsGround", 0, 0, 0})});
	[System.NonSerialized]
	public static Array achOptions = new Array(new object[]{new Array(new object[]{"houses3", 0}), new Array(new object[]{"levels10", 0}), new Array(new object[]{"bombs50", 0}), new Array(new object[]{"clear", 0}), new Array(new object[]{"clock", 0}), new Array(new object[]{"crystal", 0}), new Array(new object[]{"fireworks", 0}), new Array(new object[]{"house", 0}), new Array(new object[]{"lamp", 0}), new Array(new object[]{"money", 0}), new Array(new object[]{"tree", 0}), new Array(new object[]{"houses3Stats", 0}), new Array(new object[]{"bombs50Stats", 0}), new Array(new object[]{"clearStats", 0}), new Array(new object[]{"crystalStats", 0}), new Array(new object[]{"fwStats", 0})});
	[System.NonSerialized]
	public static Array lastData = new Array(new object[]{"lastPlayer", "noName"});
	[System.NonSerialized]
	public static int mustSave;
	[System.NonSerialized]
	public static int mustLoad;
	//state 0 - no save
	//state 1 - save options
	//state 2 - save player

	private Array PlayerOptionsDefault = new Array(new object[]{new Array(new object[]{"player", "player"}), new Array(new object[]{"name", "noName"}), new Array(new object[]{"house2", "Need Name"}), new Array(new object[]{"house3", "Need Name"}), new Array(new object[]{"movie", 0}), new Array(new object[]{"lastHouse", 0}), new Array(new object[]{"houseHave", 0}), new Array(new object[]{"allPoints", 0}), new Array(new object[]{"level", 0}), new Array(new object[]{"fwPoints", 0}), new Array(new object[]{"fwBrights", 0}), new Array(new object[]{"hiddenMode", 0}), new Array(new object[]{"hiddenLast", 99}), new Array(new object[]{"imageBack", 1}), new Array(new object[]{"gemLevel", 0}), new Array(new object[]{"wantBuyTick", 0}), new Array(new object[]{"addMode", 0}), new Array(new object[]{"crystalHave", 0}), new Array(new object[]{"crystalUsed", 0}), new Array(new object[]{"musicM3", 1}), new Array(new object[]{"timeMode", 0}), new Array(new object[]{"secondMode", 0}), new Array(new object[]{"match3Mode", 0}), new Array(new object[]{"Match3Mix", 0}), new Array(new object[]{"Bonus", 0}), new Array(new object[]{"studyCount", 1000}), new Array(new object[]{"studyRoom", 0}), new Array(new object[]{"studyBonus", 0}), new Array(new object[]{"studyCell", 0}), new Array(new object[]{"studyFreeze", 0}), new Array(new object[]{"studyBlocks", 0}), new Array(new object[]{"studyFallCr", 0}), new Array(new object[]{"survey", 2700})});
	
	/// <summary>
	/// The default tables are cloned by copyTable when mustSave is 3. The only entry ever changed
	/// in them is the name in PlayerOptionsDefault.
	/// </summary>
	private Array shopOptionsDefault = new Array(new object[]{new Array(new object[]{"clock", 0, 0, 0}), new Array(new object[]{"column", 0, 0, 0}), new Array(new object[]{"door", 0, 0, 0}), new Array(new object[]{"elements", 0, 0, 0}), new Array(new object[]{"flowers", 0, 0, 0}), new Array(new object[]{"ground", 0, 0, 0}), new Array(new object[]{"lamp", 0, 0, 0}), new Array(new object[]{"roof", 0, 0, 0}), new Array(new object[]{"stairs", 0, 0, 0}), new Array(new object[]{"steps", 0, 0, 0}), new Array(new object[]{"walls", 0, 0, 0}), new Array(new object[]{"window", 0, 0, 0}), new Array(new object[]{"wps", 0, 0, 0}), new Array(new object[]{"wpsGround", 0, 0, 0})});
	
	private Array achOptionsDefault = new Array(new object[]{new Array(new object[]{"houses3", 0}), new Array(new object[]{"levels10", 0}), new Array(new object[]{"bombs50", 0}), new Array(new object[]{"clear", 0}), new Array(new object[]{"clock", 0}), new Array(new object[]{"crystal", 0}), new Array(new object[]{"fireworks", 0}), new Array(new object[]{"house", 0}), new Array(new object[]{"lamp", 0}), new Array(new object[]{"money", 0}), new Array(new object[]{"tree", 0}), new Array(new object[]{"houses3Stats", 0}), new Array(new object[]{"bombs50Stats", 0}), new Array(new object[]{"clearStats", 0}), new Array(new object[]{"crystalStats", 0}), new Array(new object[]{"fwStats", 0})});
	
	/// <summary>
	/// Keeping this object alive across scene loads lets Update keep serving requests in every
	/// scene. Options load first because they fill lastData, whose value becomes the player name
	/// used by every player file path.
	/// </summary>
	public virtual void Awake () {
		DontDestroyOnLoad(transform.gameObject);
		
		LoadOptionsXml();
		
		((Array)PlayerOptions[1])[1] = lastData[1];
		
	}
	
	
	/// <summary>
	/// Rebuilds the options file on each call. An existing file's root is reused but emptied by
	/// RemoveAll, so old elements and attributes do not linger. It writes options, then player0 to
	/// player9, then last, the order LoadOptionsXml expects.
	/// </summary>
	public virtual void WriteOptionsXml() {
		string path = Application.persistentDataPath + "/"+((Array)optionsList[0])[0]+".xml";
		
		
		XmlDocument xmlDocument = new XmlDocument();
		// No external entities or DTDs are resolved while the file is loaded.
		xmlDocument.XmlResolver = null;

		XmlNode root = null;

		XmlElement main;
		XmlElement players;
		XmlElement last;
		
		if (File.Exists(path))
		{
			xmlDocument.Load(path);
			root = xmlDocument.DocumentElement;
		}
		else
		{
			root = xmlDocument.CreateElement("PlayerOptions");
			xmlDocument.AppendChild(root);
		}
		
		root.RemoveAll();
	  
		main = xmlDocument.CreateElement("options");
		
		XmlAttribute myAttribute;
		
		for (int i = 1; i < optionsList.length; i++){
		
			myAttribute = xmlDocument.CreateAttribute(((Array)optionsList[i])[0].ToString());
			myAttribute.Value = ((Array)optionsList[i])[1].ToString();
			main.SetAttributeNode(myAttribute);
		
		}
		
		root.AppendChild(main);
		
		players = xmlDocument.CreateElement("players");
		
		for (int i = 0; i < 10; i ++){
			
			string playerName;
			
				myAttribute = xmlDocument.CreateAttribute("player"+i);
				
			// An empty list is replaced on the first pass by ten "noName" entries, so the
			// remaining passes and the saved file see ten names.
			if (PlayerList10.length > 0){
				playerName = (string)PlayerList10[i];
			} else {
				playerName = "noName";
				PlayerList10 = new Array(new object[]{"noName","noName","noName","noName","noName","noName","noName","noName","noName","noName"});
			}
			
				myAttribute.Value = playerName;
				players.SetAttributeNode(myAttribute);
		}
		
		root.AppendChild(players);
		
		last = xmlDocument.CreateElement("last");
		
		// The attribute is named by lastData[0], but LoadOptionsXml reads it back by position.
		myAttribute = xmlDocument.CreateAttribute((string)lastData[0]);
		myAttribute.Value = lastData[1].ToString();
		last.SetAttributeNode(myAttribute);
		
		root.AppendChild(last);
		
		xmlDocument.Save(path);
	}
	
	
	public virtual void WritePlayerXml() {
		// The file is named after the player name in row 1. For example, a name of noName writes
		// noName.xml in the persistent data path.
		string path = Application.persistentDataPath + "/"+((Array)PlayerOptions[1])[1]+".xml";
		
		
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.XmlResolver = null;

		XmlNode root = null;
		
		XmlElement main;
		XmlElement shop;
		XmlElement achievements;
		
		// A negative survey value is raised to 0 because loading parses each numeric field with
		// Convert.ToUInt32, which throws on a negative number.
		if (Convert.ToInt64(((Array)PlayerOptions[32])[1]) < 0) ((Array)PlayerOptions[32])[1]=0;
		
		if (File.Exists(path))
		{
			xmlDocument.Load(path);
			root = xmlDocument.DocumentElement;
		}
		else
		{
			root = xmlDocument.CreateElement("data");
			xmlDocument.AppendChild(root);
		}
		
		root.RemoveAll();
		
		main = xmlDocument.CreateElement("main");
		
		XmlAttribute myAttribute;
		
		// Starts at row 2. The player tag and the name are not stored, since the name already
		// names the file.
		for (int i = 2; i < PlayerOptions.length; i++){
				
				myAttribute = xmlDocument.CreateAttribute(((Array)PlayerOptions[i])[0].ToString());
				myAttribute.Value = ((Array)PlayerOptions[i])[1].ToString();
				main.SetAttributeNode(myAttribute);
					
		}
		
		
		root.AppendChild(main);
		
		
		shop = xmlDocument.CreateElement("shop");
		
		
		// Columns are written one at a time, with all 14 items for column 1 first. So shop
		// attribute k belongs to item k mod 14 and column k / 14 + 1; for example, k = 15 is
		// column2. LoadPlayerXml relies on this layout.
		for (int j = 1; j < 4; j ++){
			for (int i = 0; i < shopOptions.length; i++){
				string attributeName;
				attributeName = ((Array)shopOptions[i])[0].ToString() + j;
				myAttribute = xmlDocument.CreateAttribute(attributeName);
				myAttribute.Value = ((Array)shopOptions[i])[j].ToString();
				shop.SetAttributeNode(myAttribute);
				
			}
		}
		
		root.AppendChild(shop);
		
		achievements = xmlDocument.CreateElement("ach");
		
		for (int i = 0; i < achOptions.length; i++){
			
			myAttribute = xmlDocument.CreateAttribute(((Array)achOptions[i])[0].ToString());
			myAttribute.Value = ((Array)achOptions[i])[1].ToString();
			achievements.SetAttributeNode(myAttribute);

		}
		
		root.AppendChild(achievements);
		
		xmlDocument.Save(path);
	}
	
	
	/// <summary>
	/// Does nothing when the player's file is missing, which leaves the current tables as they are.
	/// Every value is matched to its row by attribute position.
	/// </summary>
	public virtual void LoadPlayerXml() {
		string path = Application.persistentDataPath + "/"+((Array)PlayerOptions[1])[1]+".xml";
		
		
		if (File.Exists(path))
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(path);
			XmlNode root = xmlDocument.SelectSingleNode("data");
			
			XmlNode nody = root.SelectSingleNode("main");
			XmlAttributeCollection lista = nody.Attributes;
			
			string value;
			
			for (int i = 2; i < PlayerOptions.length; i++){ //from 2 - because name is skip
			
					value = lista[i-2].Value;
				// Rows 2 and 3 hold house names and stay strings. Every other field is parsed as
				// an unsigned 32-bit number, so loaded numbers are uint while the defaults are
				// int.
				if (i < 4){
					((Array)PlayerOptions[i])[1] = Convert.ToString(value);
				} else {
					((Array)PlayerOptions[i])[1] = Convert.ToUInt32(value);
				}
				
			}
			// The house chosen last (row 5) is the current house again.
			EnterYourName.currentHouse = Convert.ToInt32(((Array)PlayerOptions[5])[1]);
			
			nody = root.SelectSingleNode("shop");
			lista = nody.Attributes;
			
			for (int j = 1; j < 4; j ++){
				for (int i = 0; i < shopOptions.length; i++){
					// Example: with 14 items, clock's column 2 (i = 0, j = 2) is at index 14,
					// matching the write order.
					int index = i+(j-1)*shopOptions.length;
					value = lista[index].Value;
					((Array)shopOptions[i])[j] = Convert.ToUInt32(value);
				}
			}
							
			nody = root.SelectSingleNode("ach");
			lista = nody.Attributes;
			
			for (int i = 0; i < achOptions.length; i++){
				
				value = lista[i].Value;
				((Array)achOptions[i])[1] = Convert.ToUInt32(value);
					
			}

		}
		
	}
	
	
	/// <summary>
	/// Reads the options file if it exists. Otherwise it writes one from the current values, which
	/// also fills PlayerList10 with "noName" entries. Either way, it then pushes music, sound and
	/// hints into window_options.
	/// </summary>
	public virtual void LoadOptionsXml() {
		string path = Application.persistentDataPath + "/"+((Array)optionsList[0])[0]+".xml";
		
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.XmlResolver = null;
		
		if (File.Exists(path))
		{
			xmlDocument.Load(path);
			XmlNode root = xmlDocument.SelectSingleNode("PlayerOptions");
			
			XmlNode nody = root.SelectSingleNode("options");
			XmlAttributeCollection lista = nody.Attributes;
			
			string value;
			
			for (int i = 1; i < optionsList.length; i++){ //from 1 - because name is skip
			
					// Attribute i-1 belongs to row i, because row 0 has no attribute.
					value = lista[i-1].Value;
				
					((Array)optionsList[i])[1] = Convert.ToUInt32(value);
				
			}
			
			nody = root.SelectSingleNode("players");
			lista = nody.Attributes;
			
			for (int i = 0; i < 10; i ++){
					
				value = lista[i].Value;
				
				string playerName = Convert.ToString(value);
				
				// Names are appended with Push, so the list grows by ten on each call that finds
				// the file.
				PlayerList10.Push(playerName);
					
			}
			
			nody = root.SelectSingleNode("last");
			lista = nody.Attributes;
				
			value = lista[0].Value;
				
			// The first attribute of last becomes the last player's name, whatever that attribute
			// is called.
			lastData[1] = value;

		} else {
			
			WriteOptionsXml();
		
		}
		
		window_options.optionsMusic = Convert.ToInt32(((Array)optionsList[1])[1]);
		window_options.optionsSound = Convert.ToInt32(((Array)optionsList[2])[1]);
		window_options.optionsHints = Convert.ToInt32(((Array)optionsList[3])[1]);
		
	}	
	
	// A copy of a table whose rows are copied too.
	Array copyTable (Array table) {
		
		Array copy = new Array();
		foreach (Array row in table) copy.Push(new Array(new System.Collections.ArrayList(row).ToArray()));
		return copy;
		
	}
	
	/// <summary>
	/// Deletes the file at the given path exactly as passed. Unlike the deleteList request handled
	/// in Update, no folder or extension is added.
	/// </summary>
	public virtual void deleteFile (string file) {
		
		System.IO.File.Delete(file);
		
	}
	
	/// <summary>
	/// Slot 0 is a flag and slot 1 a player name. Setting the flag to 1 makes Update delete that
	/// player's file on the next frame and clear the flag.
	/// </summary>
	[System.NonSerialized]
	public static Array deleteList = new Array(new object[]{0,"noName"});
	
	/// <summary>
	/// Serves the requests posted in the static flags in a fixed order: save, then load, then
	/// delete. When a save and a load are posted together, both run in the same frame, with the
	/// save first.
	/// </summary>
	public virtual void Update () {
		if (mustSave > 0){ 	
		
			// Request 4 skips this step and writes only the player file.
			if (mustSave == 1 || mustSave == 2 || mustSave == 3) WriteOptionsXml();
			
			// For 3, the current name is copied into the default table before cloning. The reset
			// player keeps its name, so WritePlayerXml overwrites that same player's file with
			// starting values.
			if (mustSave == 2){
				WritePlayerXml();
			} else if (mustSave == 3){ 
				
				((Array)PlayerOptionsDefault[1])[1] = ((Array)PlayerOptions[1])[1];
				// The player tables get copies of the defaults, so that later play leaves the
				// defaults as they are.
				PlayerOptions = copyTable(PlayerOptionsDefault);
				shopOptions = copyTable(shopOptionsDefault);
				achOptions = copyTable(achOptionsDefault);
				
				WritePlayerXml();
				
			} else if (mustSave == 4){
				
				WritePlayerXml();
				
			}
			
			// Any value above 0 is cleared here, even one with no matching case.
			mustSave = 0;
		}
		
		if (mustLoad == 1){ 	
			
			LoadPlayerXml();
			
			mustLoad = 0;
		}	
		
		// Example: {1, "noName"} deletes noName.xml from the persistent data path and sets the
		// flag back to 0.
		if (Convert.ToInt32(deleteList[0]) == 1){
			string path = Application.persistentDataPath + "/"+deleteList[1]+".xml";
			
			System.IO.File.Delete(path);
			
			deleteList[0] = 0;
		
		}
	}
}
