// Stands in for the publisher's CSJ2 SDK: its global script (Globals), reached through Singleton<Globals>,
// holds the game data manager with the player's account (ActorData). This host signs in to no publisher
// account, so the player id stays 0.
namespace CSJ2
{
	public class Singleton<T> where T : new()
	{
		private static T instance_;

		public static T Instance
		{
			get
			{
				if (instance_ == null)
				{
					instance_ = new T();
				}
				return instance_;
			}
		}
	}

	public class Globals
	{
		public GameDataManager MGameDataManager { get; } = new GameDataManager();
	}

	public class GameDataManager
	{
		public ActorData MActorData { get; } = new ActorData();
	}

	public class ActorData
	{
		public long PlayerID { get; }
	}
}
