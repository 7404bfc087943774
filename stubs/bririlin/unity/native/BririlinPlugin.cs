// Stands in for the maker's bririlin native plug-in (bririlin.unity.native): this host has no Android
// plug-in, so each call answers as an absent plug-in does (0, null, false).
namespace bririlin.unity.native
{
	public static class BririlinPlugin
	{
		// The Android SDK level; 0 here, there being no Android.
		public static int GetSDK()
		{
			return 0;
		}

		// A block kept in the Android preferences; there are none here.
		public static byte[] GetPreference(string key)
		{
			return null;
		}

		public static bool IsWeakDrawDevice()
		{
			return false;
		}
	}
}
