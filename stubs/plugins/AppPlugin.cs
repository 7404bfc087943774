// Stands in for the app's native plug-in (AppPlugin): this host has no native side, so starting and
// finishing it does nothing.
public static class AppPlugin
{
	public static void Init(int language, bool print, string base64PublicKey)
	{
	}

	public static void Finish()
	{
	}
}
