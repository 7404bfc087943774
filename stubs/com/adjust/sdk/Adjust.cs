// Stands in for the Adjust attribution SDK (com.adjust.sdk), which BootForm imports; nothing is sent
// from this host and the game calls none of it.
namespace com.adjust.sdk
{
	public static class Adjust
	{
	}
}
