/*
 * Formats numbers as grouped display strings and computes experience per level; the int extension
 * reuses the float money formatter.
 */
using UnityEngine;

public class TsTools : MonoBehaviour {

	public static string MoneyStr (float val, bool? showDecimal = null) {
		if (val == 0)
			return " 0,00";
		if (showDecimal == true)
			return string.Format("{0:n}", val);
		else
		return string.Format("{0:#,#}", val);
	}

	public static string NumberStr (float val) {
		if (val == 0)
			return "0,00";
		else
		return string.Format("{0:#,#}", val);
	}

	public static int XpToLevelUp(int lvl){
		// Level 3 needs 1000 + 2 * 200 = 1400.
		return 1000 + (lvl - 1) * 200;
	}
    
}

public static class TsToolsExtensions {

	public static string MoneyStr (this int val) {
		return TsTools.MoneyStr(val);
	}
}
