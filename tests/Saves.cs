using System;
using System.IO;
using System.Linq;

/// <summary>Test data: the save files of a player "Ann" who has seen the story and the house's
/// first hints, as the game writes them (attributes in the game's order).</summary>
public static class Saves
{
	const string options = "music=50 sound=70 hints=1 fullScreen=1 cursor=1";
	const string main = "house2=Need_Name house3=Need_Name movie=1 lastHouse=0 houseHave=0 allPoints=5000 level=0 fwPoints=0 fwBrights=0 hiddenMode=0 hiddenLast=99 imageBack=1 gemLevel=0 wantBuyTick=0 addMode=0 crystalHave=0 crystalUsed=0 musicM3=1 timeMode=0 secondMode=0 match3Mode=0 Match3Mix=0 Bonus=0 studyCount=1111 studyRoom=0 studyBonus=0 studyCell=0 studyFreeze=0 studyBlocks=0 studyFallCr=0 survey=2700";
	const string ach = "houses3=0 levels10=0 bombs50=0 clear=0 clock=0 crystal=0 fireworks=0 house=0 lamp=0 money=0 tree=0 houses3Stats=0 bombs50Stats=0 clearStats=0 crystalStats=0 fwStats=0";
	static readonly string shop = string.Join (" ", from j in Enumerable.Range (1, 3) from s in new[] { "clock", "column", "door", "elements", "flowers", "ground", "lamp", "roof", "stairs", "steps", "walls", "window", "wps", "wpsGround" } select s + j + "=0");

	/// <summary>From the loading screen through Start into the house.</summary>
	public const string ToHouse = "wait 10; click 0 0; wait 5; click sm_start_buton; wait 5";

	/// <summary>Writes PlayerOptions.xml (Ann the only and last player) and Ann.xml; changes such
	/// as "movie=0 clock1=2 cursor=0" (the last of a name counts) replace values of the options, the player's rows, the shop
	/// slots or the achievements, found by name.</summary>
	public static void Write (Host host, string changes = "")
	{
		var values = changes.Split (' ', StringSplitOptions.RemoveEmptyEntries).Select (c => c.Split ('=')).GroupBy (c => c[0]).ToDictionary (g => g.Key, g => g.Last ()[1]);
		Func<string, string> attributes = list => string.Join (" ", list.Split (' ').Select (a => a.Split ('=')).Select (a => a[0] + "=\"" + (values.ContainsKey (a[0]) ? values[a[0]] : a[1].Replace ('_', ' ')) + "\""));
		Directory.CreateDirectory (host.SaveFolder);
		File.WriteAllText (Path.Combine (host.SaveFolder, "PlayerOptions.xml"), "<PlayerOptions><options " + attributes (options) + " /><players player0=\"Ann\""
			+ string.Concat (Enumerable.Range (1, 9).Select (i => " player" + i + "=\"noName\"")) + " /><last lastPlayer=\"Ann\" /></PlayerOptions>");
		File.WriteAllText (Path.Combine (host.SaveFolder, "Ann.xml"), "<data><main " + attributes (main) + " /><shop " + attributes (shop) + " /><ach " + attributes (ach) + " /></data>");
	}

	/// <summary>What the game saved for Ann.</summary>
	public static string Player (Host host) { return File.ReadAllText (Path.Combine (host.SaveFolder, "Ann.xml")); }
}
