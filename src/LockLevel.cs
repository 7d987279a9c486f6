/// <summary>
/// How many worlds there are, and how many levels each has. Goal and Goal2 build the scene names
/// "LevelW.L" from these.
/// </summary>
public class LockLevel
{
	public static int worlds = 2;
	public static int levels = 4;
}
