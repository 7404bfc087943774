// Stands in for the publisher SDK's starter (Starter), which on Unity puts the SDK's global script
// (CSJ2.Globals) into the scene once at start. Here it makes the one Globals instance.
public static class Starter
{
	public static void CreateGlobalScript()
	{
		_ = CSJ2.Singleton<CSJ2.Globals>.Instance;
	}
}
