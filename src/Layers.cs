/// <summary>
/// Integer layer values used as bitmasks: each value from Ground up is a single bit, and Objects
/// and TutorialMissTap combine several with bitwise OR, so one test matches any of them.
/// ArrangementMask is 1 &lt;&lt; 23 = 8388608, the bit for ArrangementIndex, and UI is 1 &lt;&lt;
/// 5; ArrangementIndex itself is an index, not a mask.
/// </summary>
public class Layers {

	public const int ArrangementIndex = 23;

	public const int UI = 32;

	public const int Ground    = 256;
	public const int Garbage   = 512;
	public const int Buildings = 1024;
	public const int Seedbeds  = 2048;
	public const int Animals   = 4096;
	public const int Drop      = 8192;
	public const int RaRose    = 16384;
	public const int Rose      = 32768;
	public const int RaWand    = 65536;
	public const int PrinceHouseThorn = 131072;
	public const int Icon      = 262144;
	public const int Fox       = 524288;
	public const int Decor     = 1048576;
	public const int FakeObjects = 2097152;
	public const int Planet    = 4194304;
	public const int ArrangementMask = 8388608;

	public const int Objects   =
		Buildings       |
		Seedbeds        |
		Animals         |
		Rose            |
		Fox             |
		Decor           |
		FakeObjects     |
		ArrangementMask;

	public const int TutorialMissTap =
		Garbage         |
		Buildings       |
		Seedbeds        |
		Animals         |
		Drop            |
		RaRose          |
		Rose            |
		RaWand          |
		PrinceHouseThorn |
		Fox             |
		Decor           |
		ArrangementMask;
}
