/*
 * Holds slash-separated UI hierarchy paths as assignable static strings; every path except
 * EnterNamePath starts under BackGround.
 */
using UnityEngine;

public static class UIReName
{
	public static string PlayerNamePath = "BackGround/Profile/Name";
	public static string PlayerLvPath = "BackGround/Profile/Lv/LvVal";
	public static string PlayerStatePath = "BackGround/MyStats";
	public static string PlayButtonPath = "BackGround/Play";
	public static string ShowStatsButtonPath = "BackGround/ShowStats";
	public static string EnterNamePath = "EnterName";
	
}
