using UnityEngine;

/// <summary>
/// Map state that the menus and levels set as they go: the map counter and the interstitial flag.
/// </summary>
public static class AddMap {

	public static int count;
	public static bool flaginterstitial;
}
