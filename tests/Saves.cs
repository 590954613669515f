using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>Test data: the save files of a player "Ann" as the game writes them (attributes in the
/// game's order), with the given rows of PlayerOptions changed.</summary>
public static class Saves
{
	static readonly string[] rows = { "house2=Need Name", "house3=Need Name", "movie=1", "lastHouse=0", "houseHave=0", "allPoints=5000", "level=0", "fwPoints=0", "fwBrights=0", "hiddenMode=0", "hiddenLast=99", "imageBack=1", "gemLevel=0", "wantBuyTick=0", "addMode=0", "crystalHave=0", "crystalUsed=0", "musicM3=1", "timeMode=0", "secondMode=0", "match3Mode=0", "Match3Mix=0", "Bonus=0", "studyCount=1000", "studyRoom=0", "studyBonus=0", "studyCell=0", "studyFreeze=0", "studyBlocks=0", "studyFallCr=0", "survey=2700" };
	static readonly string[] shop = { "clock", "column", "door", "elements", "flowers", "ground", "lamp", "roof", "stairs", "steps", "walls", "window", "wps", "wpsGround" };
	static readonly string[] ach = { "houses3", "levels10", "bombs50", "clear", "clock", "crystal", "fireworks", "house", "lamp", "money", "tree", "houses3Stats", "bombs50Stats", "clearStats", "crystalStats", "fwStats" };

	/// <summary>Writes PlayerOptions.xml (Ann the only and last player) and Ann.xml; a row is
	/// given by its PlayerOptions index (2 to 32).</summary>
	public static void Write (Host host, Dictionary<int, object> changed = null)
	{
		Directory.CreateDirectory (host.SaveFolder);
		File.WriteAllText (Path.Combine (host.SaveFolder, "PlayerOptions.xml"), "<PlayerOptions><options music=\"50\" sound=\"70\" hints=\"1\" fullScreen=\"1\" cursor=\"1\" /><players "
			+ string.Join (" ", Enumerable.Range (0, 10).Select (i => "player" + i + "=\"" + (i == 0 ? "Ann" : "noName") + "\"")) + " /><last lastPlayer=\"Ann\" /></PlayerOptions>");
		var main = rows.Select ((r, i) => r.Split ('=')[0] + "=\"" + (changed != null && changed.ContainsKey (i + 2) ? changed[i + 2] : r.Split ('=')[1]) + "\"");
		File.WriteAllText (Path.Combine (host.SaveFolder, "Ann.xml"), "<data><main " + string.Join (" ", main) + " /><shop "
			+ string.Join (" ", from j in Enumerable.Range (1, 3) from s in shop select s + j + "=\"0\"") + " /><ach " + string.Join (" ", ach.Select (a => a + "=\"0\"")) + " /></data>");
	}

	public static string Player (Host host) { return File.ReadAllText (Path.Combine (host.SaveFolder, "Ann.xml")); }

	/// <summary>From the loading screen to the house (the story seen), as the player gets there.</summary>
	public const string ToHouse = "wait 10; click 0 0; wait 5; click sm_start_buton; wait 5";
}
