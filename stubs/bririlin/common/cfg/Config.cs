// Stands in for the maker's bririlin Config (bririlin.common.cfg): the build's settings. The debug
// switches are off unless named in the environment variable GAME_DEBUG (comma-separated, e.g.
// "PRINT,DEBUG"): PRINT (log output), DEBUG (debug menus and views), DEBUG_CMD, DEBUG_FAST, DEBUG_SLOW,
// FPS_UNLIMITED, SHOW_DEBUG.
using System;

namespace bririlin.common.cfg
{
	public static class Config
	{
		// Kind of app: 0 i-appli (docomo), 1 S!appli (softbank), 2 Android, 3 Android (other store).
		public const int APPLI_TYPE = 2;

		// The maker's product number of this game (its real number is not in the repository).
		public const int PID = 0;

		public const bool TRIAL_VERSION = false;

		// Boot asks the server to register the app every so many starts.
		public const bool REGIST_ENABLE = true;

		public const bool PTW = false;

		// The maker's game server (Lib.SetHost): the setting GAME_SERVER_HOST, default this machine.
		public static readonly string HOST = Environment.GetEnvironmentVariable("GAME_SERVER_HOST") ?? "localhost";

		// The maker's support server (SpForm), on the same host (GameServer answers it).
		public static readonly string URL_SP = "https://" + HOST + "/sp/gm" + PID + ".php?pid=" + PID;

		public const string BASE64_PUBLIC_KEY = "";

		public static readonly int LANGUAGE = bririlin.unity.util.Language.Get();

		public static bool PRINT = Switch("PRINT");
		public static bool DEBUG = Switch("DEBUG");
		public static bool DEBUG_CMD = Switch("DEBUG_CMD");
		public static bool DEBUG_FAST = Switch("DEBUG_FAST");
		public static bool DEBUG_SLOW = Switch("DEBUG_SLOW");
		public static bool FPS_UNLIMITED = Switch("FPS_UNLIMITED");
		public static bool SHOW_DEBUG = Switch("SHOW_DEBUG");

		private static bool Switch(string name)
		{
			string list = Environment.GetEnvironmentVariable("GAME_DEBUG");
			return list != null && Array.IndexOf(list.Split(','), name) >= 0;
		}
	}
}
