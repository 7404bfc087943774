// Stands in for the publisher's third-party platform SDK (ThirdPartyPlatform), which tells the game the
// store channel it was shipped through. This host is shipped through no channel, so the id is empty.
public static class ThirdPartyPlatform
{
	public static string ChannelId
	{
		get { return ""; }
	}
}
