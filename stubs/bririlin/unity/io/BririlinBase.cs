// Stands in for the maker's bririlin BririlinBase (bririlin.unity.io): the base of the online service,
// holding the player's service state (see BririlinService).
namespace bririlin.unity.io
{
	public abstract class BririlinBase
	{
		public static BririlinBase GetInstance()
		{
			return BririlinService.GetInstance();
		}

		// Writes the service state to its file.
		public abstract void Save();

		// The game's own data saved with the service state (its friend data registers here).
		public static event System.Action OnSaveAll;

		public void SaveAll()
		{
			Save();
			if (OnSaveAll != null)
			{
				OnSaveAll();
			}
		}
	}
}
