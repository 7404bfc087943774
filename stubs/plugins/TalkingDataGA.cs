// Stands in for the TalkingData analytics / channel SDK (TalkingDataGA): this host has no SDK, so the
// calls do nothing and report nothing.
public static class TalkingDataGA
{
	// Asks the channel SDK to close the app.
	public static void DoSDKCallQuit()
	{
	}

	// Asks the SDK whether TapTap is installed (its answer comes back through the SDK, not here).
	public static void IsTapTapInstalled()
	{
	}

	public static void DoCallAD(string param)
	{
	}
}
