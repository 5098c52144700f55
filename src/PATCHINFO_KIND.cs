/// <summary>
/// Three named values numbered from zero: INGAME 0, STORE 1, MAINMENU 2.
/// </summary>
public enum PATCHINFO_KIND{

	INGAME = 0,
	STORE,
	MAINMENU
}
