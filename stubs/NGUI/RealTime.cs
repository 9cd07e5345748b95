// Stand-in for NGUI: RealTime, with the game's own addition toastText (an Android toast: no device here).
public static class RealTime
{
	public static void toastText(string text) { }
}
