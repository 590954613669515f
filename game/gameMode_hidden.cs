/// <summary>
/// The hidden-object mode's shared state: its stage (0 = off) and how many objects are left to find.
/// </summary>
public class gameMode_hidden
{
	public static int gameModeHidden;
	public static int objCount;
}
